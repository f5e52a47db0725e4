using System;

namespace SELREREX.TradePeak.Common.DynamicColumns
{
    /// <summary>
    /// 表格动态列参数信息
    /// </summary>
    public struct ColumnParameters
    {
        /// <summary>
        /// 表格标签名称（表头）
        /// </summary>
        public string ColumnHeaderText { get; set; }

        /// <summary>
        /// 数据对象类型
        /// </summary>
        public Type EntityType { get; set; }

        /// <summary>
        /// 表格字段属性（数据对象的某一字段）
        /// </summary>
        public string PropertyName { get; set; }

    }
}
