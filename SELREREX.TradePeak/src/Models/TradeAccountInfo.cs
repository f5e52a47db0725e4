/*
 * Bindable bundle of a trade user, its account and a capital entity. Each setter replaces the
 * reference and raises a notice under the property's name, so bound views refresh when a whole
 * entity is swapped. Changing members inside an entity already assigned raises nothing from this
 * class.
 */
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
    public class TradeAccountInfo : ObservableEntity
    {
        private TradeUserEntity tradeUserEntity;

        public TradeUserEntity TradeUserEntity
        {
            get { return tradeUserEntity; }
            set
            {
                tradeUserEntity = value;
                this.RaisePropertyChanged("TradeUserEntity");
            }
        }

        private TradeAccountEntity tradeAccountEntity;

        public TradeAccountEntity TradeAccountEntity
        {
            get { return tradeAccountEntity; }
            set
            {
                tradeAccountEntity = value;
                this.RaisePropertyChanged("TradeAccountEntity");
            }
        }

        private CapitalEntity capitalEntity;

        public CapitalEntity CapitalEntity
        {
            get { return capitalEntity; }
            set
            {
                capitalEntity = value;
                this.RaisePropertyChanged("CapitalEntity");
            }
        }
    }
}
