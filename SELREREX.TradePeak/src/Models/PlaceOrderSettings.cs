/*
 * Holds one order preset: a price type and a signed integer price adjustment. Both sit behind
 * plain get/set properties with no checks. A new instance starts at the enum's default value and
 * an offset of zero.
 */
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 一件下单设置对象
    /// </summary>
    public class  PlaceOrderSettings
    {
        /// <summary>
        /// 下单类型
        /// </summary>
        private PlaceOrderPriceType placeOrderPriceType;
        /// <summary>
        /// 价格调整
        /// </summary>
        private int offset;


        public PlaceOrderPriceType PlaceOrderPriceType
        {
            get
            {
                return placeOrderPriceType;
            }
            set
            {
                placeOrderPriceType = value;
            }
        }

        public int Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }

    }
}
