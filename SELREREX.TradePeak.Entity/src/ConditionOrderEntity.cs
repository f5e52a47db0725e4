/*
 * Pairs a condition order with the trade user it belongs to, raising a change notification when
 * either is replaced. Constants holds two assembly-name strings for lookups by name.
 */
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class ConditionOrderEntity : ObservableEntity
    {
        /// <summary>
        /// The trade user stays null until TradeUser is assigned.
        /// </summary>
        public ConditionOrderEntity(ConditionOrder cdOrder)
        {
            this.cdOrder = cdOrder;
        }

        private ConditionOrder cdOrder;
        public ConditionOrder CdOrder
        {
            get { return cdOrder; }
            set
            {
                cdOrder = value;
                RaisePropertyChanged("CdOrder");
            }
        }

        private TradeUserEntity tradeUser;
        public TradeUserEntity TradeUser
        {
            get { return this.tradeUser; }
            set
            {
                this.tradeUser = value;
                this.RaisePropertyChanged("TradeUser");
            }
        }
    }

    public class Constants
    {
        public const string CppBllWrapperAssemblyName = "CppBllWrapper";
        public const string TradePeakEntityAssemblyName = "SELREREX.TradePeak.Entity";
    }
}
