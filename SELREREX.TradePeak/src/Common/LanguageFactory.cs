using System.Linq;
using SELREREX.TradePeak.Properties;
using System.Globalization;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// 多语言帮助类
    /// </summary>
    public sealed class LanguageFactory
    {
        /// <summary>
        /// 获取及初始化语言
        /// </summary>
        public static void GetCulture(string name)
        {

            // A null or empty name falls back to the saved Settings culture. CreateSpecificCulture
            // turns a neutral name such as "en" into a specific culture, and an unknown name
            // throws.
            CultureInfo cultureInfo;
            /*初始化语言为用户配置的本地语言*/
            if (string.IsNullOrEmpty(name))
                cultureInfo = CultureInfo.CreateSpecificCulture(Settings.Default.Culture);
            else
                cultureInfo = CultureInfo.CreateSpecificCulture(name);

            // Only the calling thread is changed, so threads that already exist keep their own
            // culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;
            System.Threading.Thread.CurrentThread.CurrentUICulture = cultureInfo;

            //CurrentCulture changes the culture in which your application run.
            //CurrentUICulture changes the resx files from which your text will be found.
        }
    }
}
