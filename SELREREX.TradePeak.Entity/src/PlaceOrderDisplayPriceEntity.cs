/*
 * Holds the buy, sell and trigger prices of an order form both as numbers and as display strings.
 * Setting a numeric price writes its text twin through string.Format, and that text setter raises
 * the change notification. The numeric properties raise no notification of their own, and setting
 * a text property never updates the number.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class PlaceOrderDisplayPriceEntity : ObservableEntity
    {
        /// <summary>
        /// The text stays null until the matching numeric price is set.
        /// </summary>
        private string buyPriceText;
        public string BuyPriceText 
        {
            get { return buyPriceText; }
            set
            {
                this.buyPriceText = value;
                this.RaisePropertyChanged("BuyPriceText");
            }
        }

        private string sellPriceText;
        public string SellPriceText
        {
            get { return sellPriceText; }
            set
            {
                this.sellPriceText = value;
                this.RaisePropertyChanged("SellPriceText");
            }
        }

        private string triggerBuyPriceText;
        public string TriggerBuyPriceText
        {
            get { return triggerBuyPriceText; }
            set
            {
                this.triggerBuyPriceText = value;
                this.RaisePropertyChanged("TriggerBuyPriceText");
            }
        }

        private string triggerSellPriceText;
        public string TriggerSellPriceText
        {
            get { return triggerSellPriceText; }
            set
            {
                this.triggerSellPriceText = value;
                this.RaisePropertyChanged("TriggerSellPriceText");
            }
        }

        private double buyPrice;
        public double BuyPrice
        {
            get 
            { 
                return buyPrice; 
            }
            set
            {
                buyPrice = value;
                // Formats with the current culture, so 3500.5 becomes "3500.5" where the decimal
                // separator is a period and "3500,5" where it is a comma. Assigning the same value
                // again still raises BuyPriceText.
                BuyPriceText = string.Format("{0}", buyPrice);
            }
        }

        private double sellPrice;
        public double SellPrice
        {
            get
            {
                return sellPrice;
            }
            set
            {
                sellPrice = value;
                SellPriceText = string.Format("{0}", sellPrice);
            }
        }

        private double triggerBuyPrice;
        public double TriggerBuyPrice
        {
            get
            {
                return triggerBuyPrice;
            }
            set
            {
                // PlaceOrderEntity.TriggerPrice reads this value for buy orders and the sell twin
                // below for every other direction.
                triggerBuyPrice = value;

                TriggerBuyPriceText = string.Format("{0}", triggerBuyPrice);
            }
        }

        private double triggerSellPrice;
        public double TriggerSellPrice
        {
            get
            {
                return triggerSellPrice;
            }
            set
            {
                triggerSellPrice = value;

                TriggerSellPriceText = string.Format("{0}", triggerSellPrice);
            }
        }
    }
}
