/*
 * Holds one account's capital figures together with a free-text comment and a selection flag.
 * AddUpCapital adds another capital's figures into the held one field by field, so repeated calls
 * build a running total. Clone produces a separate set of figures, a new trade account id and the
 * same flag.
 */
using System;

namespace SELREREX.TradePeak.Entity
{
    public class CapitalEntity : ICloneable
    {
        /// <summary>
        /// Leaves Capital null, so assign it before calling AddUpCapital or Clone, which both read
        /// through it.
        /// </summary>
        public CapitalEntity()
        {
        }

        public CapitalEntity(CppBllWrapper.Capital capital)
        {
            this.capital = capital;
        }

        private CppBllWrapper.Capital capital;
        public CppBllWrapper.Capital Capital
        {
            get { return this.capital; }
            set { this.capital = value; }
        }

        private string comment;
        public string Comment
        {
            // A null comment reads back as an empty string, so callers can use the value without a
            // null check.
            get { return this.comment ?? ""; }
            set { this.comment = value; }
        }

        public bool IsChecked { get; set; }

        /// <summary>
        /// Adds each of fourteen numeric fields of the argument into Capital in place and leaves
        /// the trade account untouched. For example, a balance of 1000 plus an incoming balance of
        /// 250 leaves 1000 + 250 = 1250. Both Capital and the argument must be non-null.
        /// </summary>
        public void AddUpCapital(CppBllWrapper.Capital addUpCapital)
        {
            this.Capital.preBalance += addUpCapital.preBalance;
            this.Capital.balance += addUpCapital.balance;
            this.Capital.availbaleTrade += addUpCapital.availbaleTrade;
            this.Capital.avalbaleWithdraw += addUpCapital.avalbaleWithdraw;
            this.Capital.margin += addUpCapital.margin;
            this.Capital.deposite += addUpCapital.deposite;
            this.Capital.withdraw += addUpCapital.withdraw;
            this.Capital.fee += addUpCapital.fee;
            this.Capital.positionProfit += addUpCapital.positionProfit;
            this.Capital.netLever += addUpCapital.netLever;
            this.Capital.totalLever += addUpCapital.totalLever;
            this.Capital.netMarketValue += addUpCapital.netMarketValue;
            this.Capital.totalMarketValue += addUpCapital.totalMarketValue;
            this.Capital.preCloseBalance += addUpCapital.preCloseBalance;
        }

        /// <summary>
        /// Builds a new Capital with the same figures and a new TradeAccountID from the user and
        /// trade ids, so a later AddUpCapital on one entity leaves the other unchanged. Comment is
        /// not carried over.
        /// </summary>
        public object Clone()
        {
            return new CapitalEntity()
            {
                Capital = new CppBllWrapper.Capital()
                {
                    availbaleTrade = this.Capital.availbaleTrade,
                    avalbaleWithdraw = this.Capital.avalbaleWithdraw,
                    balance = this.Capital.balance,
                    deposite = this.Capital.deposite,
                    fee = this.Capital.fee,
                    margin = this.Capital.margin,
                    positionProfit = this.Capital.positionProfit,
                    preBalance = this.Capital.preBalance,
                    withdraw = this.Capital.withdraw,
                    tradeAcccount = new CppBllWrapper.TradeAccountID(this.Capital.tradeAcccount.userId, this.Capital.tradeAcccount.tradeId),
                    netLever = this.Capital.netLever,
                    totalLever = this.Capital.totalLever,
                    netMarketValue = this.Capital.netMarketValue,
                    totalMarketValue = this.Capital.totalMarketValue,
                    preCloseBalance = this.Capital.preCloseBalance,
                },
                IsChecked = this.IsChecked,
            };
        }
    }
}
