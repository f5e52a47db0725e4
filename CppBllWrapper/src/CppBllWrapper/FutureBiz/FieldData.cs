/*
 * Plain data holders for bank-futures transfers: a bank card entry, an account registration record
 * and the full parameter set of one transfer request, with no logic of their own.
 */
namespace CppBllWrapper.FutureBiz
{
    #region 银期转账字典

    // 银行卡账号
    public class BankCardClr
    {
        public string BankID { get; set; }

        /// <summary>
        /// Spelled BankBrchID here, while the other two classes use BankBranchID, so code copying
        /// values between them must map each spelling by hand.
        /// </summary>
        public string BankBrchID { get; set; }

        public string BankName { get; set; }
    }

    // 账户注册
    public class AccountregisterFieldClr
    {
        public string BankID { get; set; }

        public string BankBranchID { get; set; }

        public string BankAccount { get; set; }

        public string BrokerID { get; set; }

        public string BrokerBranchID { get; set; }

        public string AccountID { get; set; }

        public string CurrencyID { get; set; }
    }

    // 转账参数
    public class TransferFieldClr
    {
        public string TradeCode { get; set; }

        public string BankID { get; set; }

        public string BankBranchID { get; set; }

        public string BrokerID { get; set; }

        public string BrokerBranchID { get; set; }

        public string BankAccount { get; set; }

        public string BankPassWord { get; set; }

        public string AccountID { get; set; }

        public string Password { get; set; }

        public string UserID { get; set; }

        public string CurrencyID { get; set; }

        /// <summary>
        /// TradeAmount is the only numeric field; every other transfer value, including identifiers
        /// and passwords, is held as text.
        /// </summary>
        public double TradeAmount { get; set; }
    }

    #endregion //银期转账字典
}
