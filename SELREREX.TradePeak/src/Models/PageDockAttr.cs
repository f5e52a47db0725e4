/*
 * Describes one docked page by class name, index, title and two flags, plus a list of module
 * items. A new page is marked as first-loaded and closeable. The module list is created with the
 * object and has no setter, so callers change its contents in place.
 */
using System;
using System.Collections.Generic;

namespace SELREREX.TradePeak.Models
{
    public class PageDockAttr
    {
        private List<ModuleItem> moduleItems = new List<ModuleItem>();

        public PageDockAttr() {
            IsFirstLoad = true;
            IsCloseable = true; 
        }

        public String PageClassName
        {
            get;
            set;
        }

        public int PageIndex
        {
            get;
            set;
        }

        public String PageTitle
        {
            get;
            set;
        }


        public bool IsFirstLoad
        {
            get;
            set;
        }

        public bool IsCloseable
        {
            get;
            set;
        }

       


        public List<ModuleItem> ModuleItems
        {
            get
            {
                return moduleItems;
            }
        }

      
    }
}
