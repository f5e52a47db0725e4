/*
 * Builds and holds an order request for a place-order form, along with its display prices, an
 * optional rule, a trigger offset and flags. TriggerPrice and IsBestPrice are derived from PO and
 * the display-price entity, so the setters of those two also raise the derived names. Clone
 * rebuilds the request object graph field by field and shares the display-price entity.
 */
using System;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class PlaceOrderEntity : ObservableEntity,ICloneable
    {
        private CppBllWrapper.FutureBiz.PlaceOrder po;
        private PlaceOrderDisplayPriceEntity placeOrderDisplayPrice;
        private CppBllWrapper.FutureBiz.PlaceOrderRule poRule;
        private int triggerOffset;
        private double triggerPrice;
        private bool useAssistant;
        private bool isChecked = true;

        public PlaceOrderEntity()
        {
            // Creates the nested trade account, order detail and code id up front, with aim type
            // Argument1, so PO.tradeAcc and PO.detail can be written through directly. Clone
            // depends on this.
            po = new CppBllWrapper.FutureBiz.PlaceOrder() { tradeAcc = new TradeAccountID(), detail = new PlaceOrderData() { codeId = new CodeID(), aimType = AimType.Argument1 } };
            placeOrderDisplayPrice = new PlaceOrderDisplayPriceEntity();
        }

        /// <summary>
        /// Takes the request as given. IsBestPrice, TriggerPrice and Clone read PO.detail, so it
        /// must be non-null.
        /// </summary>
        public PlaceOrderEntity(PlaceOrder po)
        {
            this.po = po;
            placeOrderDisplayPrice = new PlaceOrderDisplayPriceEntity();
        }

        public CppBllWrapper.FutureBiz.PlaceOrder PO
        {
            get { return po; }
            set
            {
                po = value;
                RaisePropertyChanged("PO");
                RaisePropertyChanged("TriggerPrice");
                RaisePropertyChanged("IsBestPrice");
            }
        }

        /// <summary>
        /// True only for the BestPriceMarket price type.
        /// </summary>
        public bool IsBestPrice
        {
            get
            {
                return PO.detail.orderPriceType == OrderPriceType.BestPriceMarket;
            }
        }

        public PlaceOrderDisplayPriceEntity PlaceOrderDisplayPrice
        {
            get { return placeOrderDisplayPrice; }
            set
            {
                placeOrderDisplayPrice = value;
                RaisePropertyChanged("PlaceOrderDisplayPrice");
                RaisePropertyChanged("TriggerPrice");
            }
        }

        public CppBllWrapper.FutureBiz.PlaceOrderRule PoRule
        {
            get { return poRule; }
            set
            {
                poRule = value;
                RaisePropertyChanged("PoRule");
            }
        }

        public int TriggerOffset
        {
            get
            {
                return triggerOffset;
            }
            set
            {
                triggerOffset = value;
                RaisePropertyChanged("TriggerOffset");
            }
        }

        /// <summary>
        /// Buy orders use TriggerBuyPrice and every other direction uses TriggerSellPrice. Changing
        /// a price inside the display entity raises no TriggerPrice notification here; only
        /// replacing PO or PlaceOrderDisplayPrice does.
        /// </summary>
        public double TriggerPrice
        {
            get 
            {
                if (po.detail.direct != Direct.Buy)
                    return placeOrderDisplayPrice.TriggerSellPrice;
                else
                    return placeOrderDisplayPrice.TriggerBuyPrice;
            }
        }

        public bool UseAssistant
        {
            get { return useAssistant; }
            set
            {
                useAssistant = value;
                RaisePropertyChanged("UseAssistant");
            }
        }

        /// <summary>
        /// Starts true, and its setter raises no notification.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        /// <summary>
        /// Copies the request fields into the fresh graph built by the parameterless constructor.
        /// PoRule, UseAssistant and IsChecked keep their defaults. Both entities point at the same
        /// PlaceOrderDisplayPriceEntity, so editing a price on one shows on the other.
        /// </summary>
        public object Clone()
        {
            PlaceOrderEntity entity = new PlaceOrderEntity();
            entity.PO.clientOrderFlag = PO.clientOrderFlag;
            entity.PO.quantity = PO.quantity;
            entity.PO.tradeAcc.userId = PO.tradeAcc.userId;
            entity.PO.tradeAcc.tradeId = PO.tradeAcc.tradeId;
            entity.PO.detail.aimType = PO.detail.aimType;
            entity.PO.detail.codeId = PO.detail.codeId;
            entity.PO.detail.direct = PO.detail.direct;
            entity.PO.detail.offset = PO.detail.offset;
            entity.PO.detail.orderPriceType = PO.detail.orderPriceType;
            entity.PO.detail.price = PO.detail.price;
            entity.PO.detail.psType = PO.detail.psType;
            entity.PO.detail.orderSource = PO.detail.orderSource;

            entity.TriggerOffset = TriggerOffset;
            entity.PlaceOrderDisplayPrice = PlaceOrderDisplayPrice;

            return entity;
        }
    }

}
