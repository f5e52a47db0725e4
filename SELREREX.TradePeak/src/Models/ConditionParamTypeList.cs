/*
 * Supplies two ConditionParamType options, DownLimitPriceUpperOffset followed by
 * DownLimitPriceLowerOffset, as a new array built on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 条件参数类型
    /// </summary>
    public class ConditionParamTypeList
    {

  
        public static Array GetConditionTypeOffset()
        {
            List<ConditionParamType> pi = new List<ConditionParamType>()
            {
                ConditionParamType.DownLimitPriceUpperOffset,
                ConditionParamType.DownLimitPriceLowerOffset,
            };
            return pi.ToArray();
        }

   
    }
}
