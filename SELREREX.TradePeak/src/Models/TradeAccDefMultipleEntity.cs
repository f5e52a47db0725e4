/*
 * Links a trade channel, a user and an account with a multiple value in one mutable record. The
 * three entity references start null until callers assign them, and each setter accepts any value
 * without checks.
 */
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
    public class TradeAccDefMultipleEntity
    {
        private TradeChannelEntity tradeChannelEntity;
        private TradeUserEntity tradeUserEntity;
        private TradeAccountEntity tradeAccountEntity;

        public TradeChannelEntity TradeChannelEntity
        {
            get
            {
                return tradeChannelEntity;
            }
            set
            {
                tradeChannelEntity = value;
            }
        }


        public TradeUserEntity TradeUserEntity
        {
            get
            {
                return tradeUserEntity;
            }
            set
            {
                tradeUserEntity = value;
            }
        }

       
        public TradeAccountEntity TradeAccountEntity
        {
            get
            {
                return tradeAccountEntity;
            }
            set
            {
                tradeAccountEntity = value;
            }
        }

        /// <summary>
        /// Starts at 1.0 rather than the double default of 0, so a record whose multiple is never
        /// set reports one. The setter accepts any double, zero and negatives included.
        /// </summary>
        private double multipleValue = 1.0;

        public double MultipleValue
        {
            get
            {
                return multipleValue;
            }
            set
            {
                multipleValue = value;
            }
        }

    }
}
