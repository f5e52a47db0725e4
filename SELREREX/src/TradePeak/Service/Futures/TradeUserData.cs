/*
 * Reads the trade-user list from DataManager.Instance.TradeCenterClr on every request and wraps
 * each TradeUser in a TradeUserEntity. It also raises TradeUserDataChanged when a login changes
 * status. Nothing is kept between reads, so each read reflects the list returned at that moment.
 * The second namespace defines DataCollectionChangedAction, whose alias members collapse onto two
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using SELREREX.TradePeak.Entity;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Service.Futures
{
    public class TradeUserData
    {
        /// <summary>
        /// Raised by ChangeTradeUserStatus with the affected login id in the args.
        /// </summary>
        public event EventHandler<TradeUserDataArgs> TradeUserDataChanged;


        private List<TradeUserEntity> tradeUserEntityList;
        /// <summary>
        /// Each read queries the native side again and overwrites the backing field, so two reads
        /// make two calls and may return different lists.
        /// </summary>
        public List<TradeUserEntity> TradeUserEntityList
        {
            get
            {
                tradeUserEntityList = GetTradeUserEntityList(); ;
                return tradeUserEntityList;
            }
        }
        /// <summary>
        /// 获取交易账户列表
        /// </summary>
        /// <returns></returns>
        private static List<TradeUserEntity> GetTradeUserEntityList()
        {
            List<TradeUserEntity> list = new List<TradeUserEntity>();

            List<TradeUser> tradeUserList;
            CallResult ret = DataManager.Instance.TradeCenterClr.GetTradeAccountList(out tradeUserList);
            // On failure the error is shown and an empty list is returned; on success a null or
            // empty result also yields an empty list, so callers never get null.
            if (ret.Succcess)
            {
                if (tradeUserList != null && tradeUserList.Count > 0)
                {
                    list = tradeUserList.Select((item) => { return new TradeUserEntity(item); }).ToList();
                }
            }
            else
            {
                ClientMessage.ShowMessage(string.Format("获取交易账户列表出错：{0}", ret.errMsg));
            }
            return list;
        }

        /// <summary>
        /// 交易用户状态变更
        /// </summary>
        /// <param name="interLoginId"></param>
        /// <param name="status"></param>
        public void ChangeTradeUserStatus(InterLoginId interLoginId, bool status)
        {
            // Raising only when a handler is attached avoids a NullReferenceException on an event
            // with no subscribers.
            if (this.TradeUserDataChanged != null)
            {
                this.TradeUserDataChanged(this, new TradeUserDataArgs() { InterLoginId = interLoginId });
            }
        }

        /// <summary>
        ///  根据账户索引取得交易账户详细
        /// </summary>
        /// <param name="accountIndex"></param>
        /// <returns></returns>
        public static TradeUserEntity GetTradeUser(InterLoginId accountIndex)
        {
            // Fetches the full list again and returns the first entity whose accountIndex equals
            // the given id, or null when none matches or the fetch failed.
            return GetTradeUserEntityList().FirstOrDefault((tradeUserEntity) =>
            {
                return tradeUserEntity.TradeUser.accountIndex.Equals(accountIndex);
            });
        }
    }

}

namespace SELREREX.TradePeak.Service
{
    /// <summary>
    /// Add and Update share AddOrUpdate's value 0, and Del shares Remove's value 1, so a comparison
    /// or switch cannot tell Add from Update.
    /// </summary>
    public enum DataCollectionChangedAction
    {
        AddOrUpdate,
        Remove,
        Add = AddOrUpdate,
        Update = AddOrUpdate,
        Del = Remove
    }
}
