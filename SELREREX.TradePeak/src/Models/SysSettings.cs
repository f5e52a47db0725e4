/*
 * Combines the base settings and the appearance settings into one object. The constructor creates
 * both sections, and the plain get/set properties let callers replace either one without any
 * notification.
 */
namespace SELREREX.TradePeak.Models
{
    public class SysSettings
    {
        private BaseSettings sysBaseSettings;

        private FacadeSettings sysFacadeSettings;

      

        public SysSettings()
        {
            sysBaseSettings = new BaseSettings();
            SysFacadeSettings = new  FacadeSettings();
        }

        /// <summary>
        /// 基本设置
        /// </summary>
        public BaseSettings SysBaseSettings
        {
            get
            {
                return sysBaseSettings;
            }
            set
            {
                sysBaseSettings = value;
            }
        }

        /// <summary>
        /// 界面设置
        /// </summary>
        public FacadeSettings SysFacadeSettings
        {
            get
            {
                return sysFacadeSettings;
            }
            set
            {
                sysFacadeSettings = value;
            }
        }
    }
}
