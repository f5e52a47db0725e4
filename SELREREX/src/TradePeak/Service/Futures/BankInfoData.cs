/*
 * Keeps an in-memory list of bound bank accounts, built from account-registration records and
 * later given their bank card details, and reports each change through events. Every method locks
 * the list itself and raises its event while still holding that lock, so handlers run inside it.
 * AddBankInfoEntity has to run before AddBankCard, or the card finds no entry to attach to.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using System;
using System.Collections.Generic;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 绑定银行数据管理单元
    /// </summary>
    public class BankInfoData
    {
        /// <summary>
        /// 绑定银行数据改变事件
        /// </summary>
        public event EventHandler<BankInfoDataArgs> BankInfoDataChanged;

        /// <summary>
        /// 当用户删除时，触发
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> BankInfoDataDeleted;

        /// <summary>
        /// 绑定银行信息列表
        /// </summary>
        public List<BankInfoEntity> BankInfoEntityList
        {
            // Returns the same list instance the methods below change; the lock covers only
            // reading the reference, not what the caller does with it afterwards.
            get
            {
                lock (bankInfoEntityList)
                {
                    return bankInfoEntityList;
                }
            }
        }

        /// <summary>
        /// 绑定银行信息列表
        /// </summary>
        private List<BankInfoEntity> bankInfoEntityList = new List<BankInfoEntity>();

        /// <summary>
        /// 添加单条绑定银行信息
        /// </summary>
        /// <param name="bankInfoEntity">查询到的绑定银行单条信息</param>
        public void AddBankInfoEntity(AccountregisterFieldClr bankInfoEntity)
        {
            lock (bankInfoEntityList)
            {
                int exist = 0;
                BankInfoEntity BankInfoEntity = new BankInfoEntity();
                BankInfoEntity.BankInfo = bankInfoEntity;
                for (int i = 0; i < bankInfoEntityList.Count; i++)
                {
                    // An entry counts as a duplicate only when BankID, BrokerBranchID and
                    // BankAccount all match; a second record for the same bank, branch and account
                    // leaves the count unchanged.
                    if (bankInfoEntityList[i].BankInfo.BankID.Equals(bankInfoEntity.BankID) && bankInfoEntityList[i].BankInfo.BrokerBranchID.Equals(bankInfoEntity.BrokerBranchID) && bankInfoEntityList[i].BankInfo.BankAccount.Equals(bankInfoEntity.BankAccount))
                    {
                        exist = 1;
                    }
                }

                if (exist == 0)
                {
                    bankInfoEntityList.Add(BankInfoEntity);
                }

                // The event fires even when the record was a duplicate, and then carries the new
                // wrapper, which was not stored.
                if (BankInfoDataChanged != null)
                {
                    BankInfoDataChanged(this, new BankInfoDataArgs() { BankInfoEntity = BankInfoEntity, BankInfoEntityList = bankInfoEntityList });
                }
            }
        }

        /// <summary>
        /// 添加单条绑定银行卡信息
        /// </summary>
        /// <param name="bankCard">查询到的绑定银行卡单条信息</param>
        public void AddBankCard(BankCardClr bankCard)
        {
            lock (bankInfoEntityList)
            {
                BankInfoEntity BankInfoEntity = new BankInfoEntity();
                for (int i = 0; i < bankInfoEntityList.Count; i++)
                {
                    // Cards are matched on BankID and bank branch, and every matching entry
                    // receives the card; the last match becomes the reported entity.
                    if (bankInfoEntityList[i].BankInfo.BankID.Equals(bankCard.BankID) && BankInfoEntityList[i].BankInfo.BankBranchID.Equals(bankCard.BankBrchID))
                    {
                        bankInfoEntityList[i].BankCard = bankCard;
                        BankInfoEntity = bankInfoEntityList[i];
                    }
                }

                // With no match, the event still fires, carrying a fresh empty BankInfoEntity.
                if (BankInfoDataChanged != null)
                {
                    BankInfoDataChanged(this, new BankInfoDataArgs() { BankInfoEntity = BankInfoEntity, BankInfoEntityList = bankInfoEntityList });
                }
            }
        }

        /// <summary>
        /// 清除绑定银行信息
        /// </summary>
        /// <param name="loginId"></param>
        public void DeleteMonitorItemByUserId(InterLoginId loginId)
        {
            lock (bankInfoEntityList)
            {
                for (int i = 0; i < bankInfoEntityList.Count; i++)
                {
                    if (bankInfoEntityList[i].BankInfo.AccountID.Equals(loginId))
                    {
                        // Decrementing i after RemoveAt stops the next element, which shifts into
                        // slot i, from being skipped.
                        bankInfoEntityList.RemoveAt(i--);
                    }
                }

                // Raised once per call, even when nothing was removed.
                if (BankInfoDataDeleted != null)
                {
                    BankInfoDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });
                }
            }
        }
    }
}
