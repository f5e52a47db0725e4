/*
 * Stores general preferences with defaults set in the constructor, and turns the stored panel
 * transparency into an opacity fraction.
 */
using SELREREX.TradePeak.Common;

namespace SELREREX.TradePeak.Models
{
    public class GeneralSettings
    {
        public GeneralSettings()
        {
            IsPowerStart = false;

            SysLanguage = Language.Chinese;
            StatusBarIsVisible = true;
            RightButtonPoPanelOpacity = 10;
            LockDockUI = false;
        }

        /// <summary>
        /// 是否开启和锁定
        /// </summary>
        public bool? IsPowerStart { get; set; }

        /// <summary>
        /// 系统语言显示（个人版和商业版无此功能）
        /// </summary>
        public Language SysLanguage { get; set; }

        /// <summary>
        /// 成交回报面板
        /// </summary>
        public bool StatusBarIsVisible { get; set; }

        /// <summary>
        /// 快捷面板透明度
        /// </summary>
        public int RightButtonPoPanelOpacity { get; set; }
        /// <summary>
        /// Treats RightButtonPoPanelOpacity as a transparency percentage: opacity is 100 minus it,
        /// floored at 30, then divided by 100. Example: the default 10 gives 90 and returns 0.9; 85
        /// gives 15, which is raised to 30, and returns 0.3. A negative input such as -20 gives 120
        /// and returns 1.2, since only a lower floor is applied.
        /// </summary>
        public double GetRightButtonPoPanelOpacity()
        {
            double rightButtonPoPanelOpacity = 100 - this.RightButtonPoPanelOpacity;
            if (rightButtonPoPanelOpacity < 30)
            {
                rightButtonPoPanelOpacity = 30;
            }
            return rightButtonPoPanelOpacity / 100;
        }


        public FontFamilyName SysFont { get; set; }

        public bool LockDockUI { get; set; }
    }
}
