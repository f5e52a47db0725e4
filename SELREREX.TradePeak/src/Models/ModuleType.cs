/*
 * Pairs a module title with an image string as a mutable record; the parameterless constructor
 * leaves both null, and the one-argument constructor sets only the title.
 */
using SELREREX.TradePeak.Common;
namespace SELREREX.TradePeak.Models
{
    public class ModuleType
    {
        private string moduleTitle;
        private string moduleImage;
        public ModuleType() { }

        public ModuleType(string moduleTitle) 
        {
            this.moduleTitle = moduleTitle;

        }

        public string ModuleTitle
        {
            get
            {
                return moduleTitle;
            }
            set
            {
                moduleTitle = value;
            }
        }

        public string ModuleImage
        {
            get
            {
                return moduleImage;
            }
            set
            {
                moduleImage = value;
            }
        }
    }
}
