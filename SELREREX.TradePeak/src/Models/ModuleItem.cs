/*
 * Describes a UI module: its class, title, icon, preview image, size, display style and an
 * object[] of parameters, all in a form XmlSerializer can handle. Clone copies the descriptive
 * fields but shares the Parameters array. Equals compares ModuleClass, ModuleTitle and the
 * parameters element by element, while GetHashCode uses ModuleClass alone, so equal items always
 * share a hash.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// Lets XmlSerializer handle the CodeID, exchange and category values stored in the object[]
    /// Parameters.
    /// </summary>
    [XmlInclude(typeof(CppBllWrapper.CodeID))]
    [XmlInclude(typeof(CppBllWrapper.ExchangePlace))]
    [XmlInclude(typeof(SELREREX.TradePeak.Entity.CategoryEntity))]
    public class ModuleItem :ICloneable
    {
        /// <summary>
        /// By default the control name is empty and the size is 400 by 300; other members start as
        /// null, false or the enum default.
        /// </summary>
        public ModuleItem()
        {
            ModuleControlName = string.Empty;
            ModuleSize = new Size(400, 300);
        }

        public ModuleType ModuleType { get; set; }

        /// <summary>
        /// 模块类名
        /// </summary>
        public string ModuleClass { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public object[] Parameters { get; set; }

        public string ModuleTitle { get; set; }
       
        public string ModuleIcon { get; set; }

        /// <summary>
        /// 模块的预览缩略图路径
        /// </summary>
        public string ModuleImage { get; set; }

        public Size ModuleSize { get; set; }

        /// <summary>
        /// 是否是用户自定义添加的模块
        /// </summary>
        public bool IsUserCustom { get; set; }

        /// <summary>
        /// 是否使用可以移动的界面样式
        /// </summary>
        public bool IsShowAsDocument { get; set; }

        /// <summary>
        /// 模块界面名称
        /// </summary>
        public string ModuleControlName { get; set; }

        public object Clone()
        {
            // Parameters refers to the same array in both objects. ModuleIcon, IsUserCustom and
            // IsShowAsDocument are left unset in the clone, and ModuleControlName keeps the
            // constructor's empty string.
            var o = new ModuleItem
            {
                ModuleType = this.ModuleType,
                ModuleClass = this.ModuleClass,
                Parameters = this.Parameters,
                ModuleTitle = this.ModuleTitle,
                ModuleImage = this.ModuleImage,
                ModuleSize = this.ModuleSize,
            };

            return o;
        }

        /// <summary>
        /// ModuleType, ModuleIcon, ModuleImage, ModuleSize, ModuleControlName and the two flags
        /// take no part in equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ModuleItem newObj = obj as ModuleItem;
            if (newObj == null)
            {
                return false;
            }

            if (newObj.ModuleClass != this.ModuleClass)
            {
                return false;
            }

            if (newObj.ModuleTitle != this.ModuleTitle)
            {
                return false;
            }

            // Once class and title match, two null parameter arrays make the items equal, while
            // one null array against a non-null one never does.
            if (newObj.Parameters == null && this.Parameters == null)
            {
                return true;
 
            }
            else if (newObj.Parameters == null && this.Parameters != null)

            {
                return false;
            }
            else if (newObj.Parameters != null && this.Parameters == null)
            {
                return false;
            }
            else if (newObj.Parameters.Length != this.Parameters.Length)
            {
                return false;
            }

            for (int i = 0; i < newObj.Parameters.Length; i++)
            {
                // A slot that is null in both items counts as equal and is skipped.
                if (newObj.Parameters[i] != null || this.Parameters[i] != null)
                {
                    if (newObj.Parameters[i] == null && this.Parameters[i] != null)
                    {
                        return false;
                    }
                    else if (newObj.Parameters[i] != null && this.Parameters[i] == null)
                    {
                        return false;
                    }

                    // If either side is an enum, both are unboxed as int, so an enum member with
                    // value 2 equals a boxed int 2. The unboxing throws InvalidCastException when
                    // either side is neither an int nor an enum with an int underlying type.
                    var isEnum1 = newObj.Parameters[i].GetType().IsEnum;
                    var isEnum2 = this.Parameters[i].GetType().IsEnum;
                    if (isEnum1 || isEnum2)
                    {
                        if ((int)newObj.Parameters[i] != (int)this.Parameters[i])
                        {
                            return false;
                        }
                    }
                    else
                    {
                        var isString1 = newObj.Parameters[i].GetType() == typeof(string);
                        var isString2 = this.Parameters[i].GetType() == typeof(string);
                        // If either side is a string, the two texts are compared, so the string
                        // "5" equals the int 5.
                        if (isString1 || isString2)
                        {
                            if (newObj.Parameters[i].ToString() != this.Parameters[i].ToString())
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // All other types rely on their own Equals, which is reference
                            // equality unless the type overrides it.
                            if (!newObj.Parameters[i].Equals(this.Parameters[i]))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Only ModuleClass, which Equals also compares: titles are renamed while the item
            // is listed, and the hash must not change then.
            return ModuleClass == null ? 0 : ModuleClass.GetHashCode();
        }
    }


}
