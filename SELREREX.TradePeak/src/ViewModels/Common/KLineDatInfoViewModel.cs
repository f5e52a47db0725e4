/*
 * Holds one K-line record with its tick type and K-line type for display binding, raising a
 * property change whenever any of the three is set. The constructor fills all three through their
 * setters, so bindings see the values from the first notification on.
 */
using CppBllWrapper;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Common
{
	/// <summary>
	/// K线变显示视图模型类
	/// </summary>
    public class KLineDatInfoViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// K线数据
        /// </summary>
        private KLine kLine = new KLine();
        /// <summary>
        /// K线的Tick类型
        /// </summary>
        private string tickType;
        /// <summary>
        /// K线类型
        /// </summary>
        private string kLineType;
        /// <summary>
        /// 窗体视图接口
        /// </summary>
        private IWindowView windowView;
        /// <summary>
        /// K线的Tick类型
        /// </summary>
        public string TickType
        {
            get
            {
                return tickType;
            }
            set
            {
                tickType = value;
                // The notification name must match the property name exactly, or bound views will
                // not refresh.
                RaisePropertyChanged("TickType");
            }
        }
        /// <summary>
        /// K线类型
        /// </summary>
        public string KLineType
        {
            get
            {
                return kLineType;
            }
            set
            {
                kLineType = value;
                RaisePropertyChanged("KLineType");
            }
        }
        /// <summary>
        /// K线数据
        /// </summary>
        public KLine KLine
        {
            get
            {
                return kLine;
            }
            set
            {
                kLine = value;
                RaisePropertyChanged("KLine");
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="windowView"></param>
        /// <param name="kLine"></param>
        /// <param name="tickType"></param>
        /// <param name="KLineType"></param>
        public KLineDatInfoViewModel(IWindowView windowView, KLine kLine, string tickType, string KLineType)
        {	
			this.windowView = windowView;
			// Assigning through the properties rather than the fields raises a change notification
			// for each value during construction.
			this.TickType = tickType;
			this.KLineType = KLineType;
            // Replaces the empty KLine made by the field initializer with the caller's instance,
            // which is stored as given.
            this.KLine = kLine;           
        }

        /// <summary>
        /// Adds no clean-up of its own; the stored values are left in place.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
