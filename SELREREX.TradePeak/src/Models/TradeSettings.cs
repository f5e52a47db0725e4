/*
 * Holds trade window preferences: the order prompt flag, three popup confirmation flags, keyboard
 * order settings, and two separate order presets, one for placing orders and one for covering
 * them. The constructor turns the order prompt off, turns the three popups on, and sets both
 * presets to OpponentPrice with zero offset.
 */
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 记录交易设置
    /// </summary>
    public class TradeSettings
    {
        public TradeSettings()
        {
            // 交易窗口设置
            this.IsShowOrderPmt = false;
            //是否弹出代持仓资金提示
            this.IsPopProxyCfm = true;
            //是否弹割仓资金提示
            this.IsPopFireCfm = true;
            //下单确认对话框
            this.IsShowConfirmOrder = true;
            // The preset fields are created by their initializers before the constructor body
            // runs, so these lines configure live objects and give an explicit price type instead
            // of the enum default.
            placeOrderSettings.PlaceOrderPriceType = PlaceOrderPriceType.OpponentPrice;
            placeOrderSettings.Offset = 0;
            coverOrderSettings.PlaceOrderPriceType = PlaceOrderPriceType.OpponentPrice;
            coverOrderSettings.Offset = 0;
        }

        // 交易窗口设置
        public bool IsShowOrderPmt
        {
            get;
            set;
        }

        //是否弹代持仓资金提示
        public bool IsPopProxyCfm
        {
            get;
            set;
        }

        //是否弹割仓资金提示
        public bool IsPopFireCfm
        {
            get;
            set;
        }

        //下单确认对话框
        public bool IsShowConfirmOrder
        {
            get;
            set;
        }

        /// <summary>
        /// 键盘下单设置
        /// </summary>
        private KeyBoardSettings keyBoardSettings = new KeyBoardSettings();

        public KeyBoardSettings KeyBoardSettings
        {
            get
            {
                return keyBoardSettings;
            }
            set
            {
                keyBoardSettings = value;
            }
        }

        /// <summary>
        /// Preset for placing orders. The setter stores any value it is given, null included.
        /// </summary>
        private PlaceOrderSettings placeOrderSettings = new PlaceOrderSettings();

        public PlaceOrderSettings PlaceOrderSettings
        {
            get
            {
                return placeOrderSettings;
            }
            set
            {
                placeOrderSettings = value;
            }
        }

        /// <summary>
        /// A separate instance from placeOrderSettings, so editing one preset leaves the other
        /// unchanged unless a caller assigns the same object to both.
        /// </summary>
        private PlaceOrderSettings coverOrderSettings = new PlaceOrderSettings();

        public PlaceOrderSettings CoverOrderSettings
        {
            get
            {
                return coverOrderSettings;
            }
            set
            {
                coverOrderSettings = value;
            }
        }
    }
}
