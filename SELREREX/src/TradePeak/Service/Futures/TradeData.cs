/*
 * Holds the trade list and keeps it in step with incoming trades. Each added trade replaces the
 * entry that Identical matches, or is appended. Removals take out one entry or every trade of a
 * login. Adds and single removals raise TradeDataChanged with the changed entries and the whole
 * list, while removal by login raises TradeDataDeleted. All work, including raising events,
 * happens under the lock on the list.
 */
using System;
using System.Collections.Generic;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 成交管理单元
    /// </summary>
    public class TradeData
    {
        List<TradeEntity> tradeEntityList = new List<TradeEntity>();

        /// <summary>
        /// 成交列表
        /// </summary>
        public List<TradeEntity> TradeEntityList
        {
            // The lock covers only the read of the reference; the live list is returned, so later
            // changes show through it.
            get
            {
                lock (tradeEntityList)
                {
                    return tradeEntityList;
                }
            }
        }

        /// <summary>
        /// 成交改变事件
        /// </summary>
        public event EventHandler<TradeDataArgs> TradeDataChanged;

        /// <summary>
        /// 某账户全部删除
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> TradeDataDeleted;

        /// <summary>
        /// 添加成交，同一成交被替换
        /// </summary>
        public void AddTade(Trade trade)
        {
            // A single trade takes the batch path, giving one event whose changed list has one
            // entry.
            AddTadeBatch(new List<Trade>() { trade });
        }

        /// <summary>
        /// 批量添加成交，只发一次改变事件
        /// </summary>
        public void AddTadeBatch(List<Trade> tradeList)
        {
            lock (tradeEntityList)
            {
                List<TradeEntity> changed = new List<TradeEntity>();
                foreach (Trade trade in tradeList)
                {
                    // A new entity is built for every trade, whether it replaces an entry or not.
                    TradeEntity entity = new TradeEntity(trade);
                    // Identical decides which entry is the same trade; a match is replaced at its
                    // index so its row keeps its place, and anything else goes to the end.
                    int index = tradeEntityList.FindIndex(it => it.Trade.Identical(trade));
                    if (index >= 0)
                    {
                        tradeEntityList[index] = entity;
                    }
                    else
                    {
                        tradeEntityList.Add(entity);
                    }
                    changed.Add(entity);
                }
                // One event per call, even for an empty batch, with AddOrUpdate covering both new
                // and replaced trades.
                OnChanged(DataCollectionChangedAction.AddOrUpdate, changed);
            }
        }

        /// <summary>
        /// 删除成交
        /// </summary>
        public void DeleteTrade(Trade trade)
        {
            lock (tradeEntityList)
            {
                // A trade that is not in the list is ignored, with no event.
                int index = tradeEntityList.FindIndex(it => it.Trade.Identical(trade));
                if (index >= 0)
                {
                    TradeEntity entity = tradeEntityList[index];
                    tradeEntityList.RemoveAt(index);
                    // Wrapped in a one-entry list so removals use the same event arguments as
                    // batches.
                    OnChanged(DataCollectionChangedAction.Remove, new List<TradeEntity>() { entity });
                }
            }
        }

        /// <summary>
        /// 删除登录账户下的所有成交
        /// </summary>
        public void DeleteTradeByUserId(InterLoginId loginId)
        {
            lock (tradeEntityList)
            {
                // Matches the login of each trade's account; TradeDataDeleted carries only the
                // login and is raised even when nothing matched.
                tradeEntityList.RemoveAll(it => it.Trade.tradeAcc.userId.Equals(loginId));
                if (TradeDataDeleted != null)
                {
                    TradeDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });
                }
            }
        }

        /// <summary>
        /// Runs with the list's lock held, so handlers run on the caller's thread before other
        /// updates can proceed.
        /// </summary>
        private void OnChanged(DataCollectionChangedAction action, List<TradeEntity> changed)
        {
            if (TradeDataChanged != null)
            {
                TradeDataChanged(this, new TradeDataArgs() { Action = action, ChangedTEList = changed, TradeEntityList = tradeEntityList });
            }
        }
    }
}
