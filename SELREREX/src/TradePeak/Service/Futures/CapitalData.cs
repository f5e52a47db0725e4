/*
 * Holds the latest capital snapshot for each trading account in a locked in-memory list and
 * announces changes through events. AddCapital replaces or appends by trade account, DelCapital
 * removes by trade account, DelCapitalByUser clears every account of one login, and
 * GetCapitalEntity looks one up. Each method takes the list's lock and raises its event inside it,
 * so handlers run while the lock is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 资金管理单元
    /// </summary>
    public class CapitalData
    {
        List<CapitalEntity> capitalList = new List<CapitalEntity>();

        /// <summary>
        /// 资金信息列表
        /// </summary>
        public List<CapitalEntity> CapitalList
        {
            // Hands out the live list; callers that iterate it outside this class are not covered
            // by the lock.
            get
            {
                lock (capitalList)
                {
                    return capitalList;
                }
            }
        }

        /// <summary>
        /// 资金信息改变事件
        /// </summary>
        public event EventHandler<CapitalDataArgs> CapitalDataChanged;

        /// <summary>
        /// 某账户全部删除
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> CapitalDataDeleted;

        /// <summary>
        /// 获取资金信息
        /// </summary>
        /// <param name="tradeAccount">交易账户</param>
        /// <returns></returns>
        public CapitalEntity GetCapitalEntity(TradeAccountID tradeAccount)
        {
            lock (capitalList)
            {
                // Returns null when no entry has an equal trade account.
                return CapitalList.FirstOrDefault(it => it.Capital.tradeAcccount.Equals(tradeAccount));
            }
        }

        /// <summary>
        /// 添加资金信息
        /// </summary>
        /// <param name="capital">资金信息</param>
        public void AddCapital(Capital capital)
        {
            lock (capitalList)
            {
                bool exist = false;
                // The wrapper is built first so the same object is both stored and reported in the
                // event.
                CapitalEntity capitalEntity = new CapitalEntity(capital);

                for (int i = 0; i < CapitalList.Count; i++)
                {
                    // Matching is by trade account, and a match is replaced whole rather than
                    // merged, so the newest snapshot wins and the list position is kept.
                    if (CapitalList[i].Capital.tradeAcccount.Equals(capital.tradeAcccount))
                    {
                        CapitalList[i] = capitalEntity;
                        exist = true;
                    }
                }

                if (!exist)
                {
                    CapitalList.Add(capitalEntity);
                }

                if (CapitalDataChanged != null)
                {
                    // Action is not set in these args.
                    CapitalDataChanged(this, new CapitalDataArgs() { CapitalEntityList = CapitalList, CapitalEntity = capitalEntity });
                }
            }
        }

        /// <summary>
        /// 删除资金信息
        /// </summary>
        public void DelCapital(Capital capital)
        {
            lock (capitalList)
            {
                // Stays null if no account matches, and the event then reports a null
                // CapitalEntity.
                CapitalEntity capitalEntity = null;
                for (int i = 0; i < CapitalList.Count; i++)
                {
                    if (CapitalList[i].Capital.tradeAcccount.Equals(capital.tradeAcccount))
                    {
                        capitalEntity = CapitalList[i];
                        CapitalList.Remove(capitalEntity);
                    }
                }

                if (CapitalDataChanged != null)
                {
                    CapitalDataChanged(this, new CapitalDataArgs() { CapitalEntityList = CapitalList, CapitalEntity = capitalEntity });
                }
            }
        }

        /// <summary>
        /// 某方案全部删除
        /// </summary>
        public void DelCapitalByUser(InterLoginId accountIndex)
        {
            lock (capitalList)
            {
                CapitalEntity capitalEntity = null;
                for (int i = 0; i < CapitalList.Count; i++)
                {
                    // Matches on the userId inside the trade account, so one login can remove
                    // several accounts; i-- re-checks the slot the next element shifts into.
                    if (CapitalList[i].Capital.tradeAcccount.userId.Equals(accountIndex))
                    {
                        capitalEntity = CapitalList[i];
                        CapitalList.Remove(capitalEntity);
                        i--;
                    }
                }

                // Raised once per call, whether or not anything was removed.
                if (CapitalDataDeleted != null)
                {
                    CapitalDataDeleted(this, new TradeUserIndexArgs() { LogUserId = accountIndex });
                }
            }
        }
    }
}
