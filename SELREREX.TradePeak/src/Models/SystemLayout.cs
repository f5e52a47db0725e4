/*
 * Holds the main window layout as a list of ModuleType entries. The getter creates an empty list
 * on first access, so it never returns null, and with no setter, callers change the list in place.
 */
using System.Collections.Generic;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 系统界面布局设置
    /// </summary>
   public class SystemLayout
    {
       private List<ModuleType> mainWindowLayout;
       public List<ModuleType> MainWindowLayout
       {
           get
           {
               if (this.mainWindowLayout == null)
                   this.mainWindowLayout = new List<ModuleType>();
               return mainWindowLayout;
           }
       }    
    }
}
