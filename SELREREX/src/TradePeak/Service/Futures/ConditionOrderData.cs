/*
 * Keeps condition orders in a locked in-memory list keyed by order number, tags each with its
 * trade user from DataCenter, and signals changes through events. AddConditionOrder inserts or
 * replaces, while DeleteConditionOrderByUserId removes all orders of one login; both raise their
 * event while holding the lock.
 */
using CppBllWrapper;
using System;
using System.Collections.Generic;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 条件单管理单元
    /// </summary>
    public class ConditionOrderData
    {
        /// <summary>
        /// 条件单列表
        /// </summary>
        private List<ConditionOrderEntity> conditionOrderList = new List<ConditionOrderEntity>();

        /// <summary>
        /// 条件单修改事件
        /// </summary>
        public event EventHandler<ConditionOrderDataArgs> ConditionOrderDataChanged;
        /// <summary>
        /// 条件单删除事件
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> ConditionOrderDataDeleted;

        /// <summary>
        /// 条件单列表
        /// </summary>
        public List<ConditionOrderEntity> ConditionOrderList
        {
            // Returns the live list instance, the same one AddConditionOrder changes.
            get
            {
                lock (conditionOrderList)
                {
                    return conditionOrderList;
                }
            }
        }

        /// <summary>
        /// 添加条件单
        /// </summary>
        /// <param name="conditionOrder"></param>
        public void AddConditionOrder(ConditionOrder conditionOrder)
        {
            lock (conditionOrderList)
            {
                bool exist = false;
                ConditionOrderEntity coEntity = new ConditionOrderEntity(conditionOrder);
                // The trade user is looked up from the placing account's userId before matching,
                // and DeleteConditionOrderByUserId later filters on this value.
                coEntity.TradeUser = DataCenter.GetTradeUser(conditionOrder.placeOrder.tradeAcc.userId);

                for (int i = 0; i < ConditionOrderList.Count; i++)
                {
                    // An existing order with the same orderNo is replaced by the new wrapper, so
                    // an update keeps its list position; order 7 sent twice leaves one entry
                    // holding the second version.
                    if (ConditionOrderList[i].CdOrder.orderNo == conditionOrder.orderNo)
                    {
                        ConditionOrderList[i] = coEntity;
                        exist = true;
                    }
                }

                if (!exist)
                {
                    ConditionOrderList.Add(coEntity);
                }

                if (ConditionOrderDataChanged != null)
                {
                    ConditionOrderDataChanged(this, new ConditionOrderDataArgs() { CoEntity = coEntity, CoEntityList = ConditionOrderList });
                }
            }
        }
        /// <summary>
        /// 删除登录账户下的所有条件单
        /// </summary>
        public void DeleteConditionOrderByUserId(InterLoginId loginId)
        {
            lock (conditionOrderList)
            {
                for (int i = 0; i < ConditionOrderList.Count; i++)
                {
                    // Matches on the accountIndex of the stored trade user; i-- after RemoveAt
                    // keeps the shifted next element from being skipped.
                    if (ConditionOrderList[i].TradeUser.TradeUser.accountIndex.Equals(loginId))
                    {
                        ConditionOrderList.RemoveAt(i--);
                    }
                }

                if (ConditionOrderDataDeleted != null)
                {
                    ConditionOrderDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });
                }
            }
        }
    }
}
