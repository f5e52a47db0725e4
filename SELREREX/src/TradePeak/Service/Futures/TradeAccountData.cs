/*
 * Keeps the trade account list, one entry per account as judged by Equals. Each entry carries the
 * comment saved for it in TradeAccountConfig. Adds replace or append, and deletes remove one
 * account or every account of a login. Every change raises TradeAccountDataChanged with the single
 * entity and the whole list while the list's lock is held. Unlike the order, trade and position
 * stores, removal by login reports each account on its own and has no separate deleted event.
 */
using System;
using System.Collections.Generic;
using CppBllWrapper;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 交易账户管理单元
    /// </summary>
    public class TradeAccountData
    {
        List<TradeAccountEntity> tradeAccountList = new List<TradeAccountEntity>();

        /// <summary>
        /// 交易账户列表
        /// </summary>
        public List<TradeAccountEntity> TradeAccountList
        {
            get
            {
                lock (tradeAccountList)
                {
                    return tradeAccountList;
                }
            }
        }

        /// <summary>
        /// 交易账户改变事件
        /// </summary>
        public event EventHandler<TradeAccountArgs> TradeAccountDataChanged;

        /// <summary>
        /// 添加交易账户，已有的账户被替换
        /// </summary>
        public void AddTradeAccount(TradeAccountID tradeAccount)
        {
            // The comment the account list saved for this account.
            string comment = DataManager.Instance.TradeAccountConfig.GetTradeAccountComment(tradeAccount);
            // The comment is looked up before the lock is taken, so the config lookup does not run
            // while the list is held.
            lock (tradeAccountList)
            {
                TradeAccountEntity entity = new TradeAccountEntity(tradeAccount) { Comment = comment };
                // Accounts match by Equals on the id; a re-added account gets a new entity, so its
                // comment is read from config again on each add.
                int index = tradeAccountList.FindIndex(it => it.TradeAccount.Equals(tradeAccount));
                if (index >= 0)
                {
                    tradeAccountList[index] = entity;
                }
                else
                {
                    tradeAccountList.Add(entity);
                }
                // New and replaced accounts both go out as AddOrUpdate.
                OnChanged(DataCollectionChangedAction.AddOrUpdate, entity);
            }
        }

        /// <summary>
        /// 删除交易账户
        /// </summary>
        public void DeleteTradeAccount(TradeAccountID tradeAccount)
        {
            lock (tradeAccountList)
            {
                // Nothing is raised when the account is not listed.
                int index = tradeAccountList.FindIndex(it => it.TradeAccount.Equals(tradeAccount));
                if (index >= 0)
                {
                    TradeAccountEntity entity = tradeAccountList[index];
                    tradeAccountList.RemoveAt(index);
                    OnChanged(DataCollectionChangedAction.Remove, entity);
                }
            }
        }

        /// <summary>
        /// 删除登录账户下的所有交易账户，每个账户各发一次删除事件
        /// </summary>
        public void DeleteTradeAccountByUserId(InterLoginId loginId)
        {
            lock (tradeAccountList)
            {
                // Walks by index and removes in place, so each removed account can be reported
                // with its entity.
                for (int i = 0; i < tradeAccountList.Count; i++)
                {
                    if (tradeAccountList[i].TradeAccount.userId.Equals(loginId))
                    {
                        TradeAccountEntity entity = tradeAccountList[i];
                        // Stepping back after RemoveAt makes the loop look next at the entry that
                        // moved into the freed slot. For example, with A and B on login 1 and C on
                        // login 2, removing login 1 takes out A at slot 0; B moves to slot 0 and
                        // is removed next, and C stays.
                        tradeAccountList.RemoveAt(i--);
                        // One Remove event per account, raised inside the loop with the lock held;
                        // no event is raised when no account matches.
                        OnChanged(DataCollectionChangedAction.Remove, entity);
                    }
                }
            }
        }

        /// <summary>
        /// The list in the arguments is the live list, which already lacks the entries removed so
        /// far.
        /// </summary>
        private void OnChanged(DataCollectionChangedAction action, TradeAccountEntity entity)
        {
            if (TradeAccountDataChanged != null)
            {
                TradeAccountDataChanged(this, new TradeAccountArgs() { Action = action, TradeAccountEntity = entity, TradeAccountList = tradeAccountList });
            }
        }
    }
}
