/*
 * Wraps an account-registration record and a bank card record as bindable properties, raising a
 * change notification when either object is replaced. AddUpBankInfo writes another record's values
 * into the held record, and Clone builds a separate record with the same field values.
 */
using System;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class BankInfoEntity : ObservableEntity, ICloneable
    {
        public BankInfoEntity()
        {
        }

        /// <summary>
        /// The field initializer runs first, so this constructor replaces the default record with
        /// the one passed in.
        /// </summary>
        public BankInfoEntity(AccountregisterFieldClr bankInfo)
        {
            this.bankInfo = bankInfo;
        }

        private AccountregisterFieldClr bankInfo = new AccountregisterFieldClr();
        public AccountregisterFieldClr BankInfo
        {
            get { return this.bankInfo; }
            set
            {
                this.bankInfo = value;
                this.RaisePropertyChanged("BankInfo");
            }
        }

        private BankCardClr bankCard = new BankCardClr();
        public BankCardClr BankCard
        {
            get { return this.bankCard; }
            set
            {
                this.bankCard = value;
                this.RaisePropertyChanged("BankCard");
            }
        }

        /// <summary>
        /// Copies seven fields into the existing record instead of swapping the reference, so
        /// anything already holding BankInfo sees the new values. No change notification is raised,
        /// and values are overwritten, not summed.
        /// </summary>
        public void AddUpBankInfo(AccountregisterFieldClr bankInfo)
        {
            this.bankInfo.AccountID = bankInfo.AccountID;
            this.bankInfo.BankAccount = bankInfo.BankAccount;
            this.bankInfo.BankBranchID = bankInfo.BankBranchID;
            this.bankInfo.BankID = bankInfo.BankID;
            this.bankInfo.BrokerBranchID = bankInfo.BrokerBranchID;
            this.bankInfo.BrokerID = bankInfo.BrokerID;
            this.bankInfo.CurrencyID = bankInfo.CurrencyID;
        }

        /// <summary>
        /// Returns an entity whose BankInfo is a new record holding the same seven values. The
        /// clone's BankCard is the fresh default from its field initializer.
        /// </summary>
        public object Clone()
        {
            return new BankInfoEntity()
            {
                BankInfo = new AccountregisterFieldClr()
            {
                AccountID = this.bankInfo.AccountID,
                BankAccount = this.bankInfo.BankAccount,
                BankBranchID = this.bankInfo.BankBranchID,
                BankID = this.bankInfo.BankID,
                BrokerBranchID = this.bankInfo.BrokerBranchID,
                BrokerID = this.bankInfo.BrokerID,
                CurrencyID = this.bankInfo.CurrencyID,
            }
            };
        }
    }
}
