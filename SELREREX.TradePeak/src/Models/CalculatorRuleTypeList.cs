/*
 * Supplies the CalculatorRuleType options for a selection list, Week followed by Day, as a new
 * array on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SELREREX.TradePeak.Entity;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Models
{
   public class CalculatorRuleTypeList
    {
        public static Array GetValues()
        {
            List<CalculatorRuleType> pirc = new List<CalculatorRuleType>()
            {
                CalculatorRuleType.Week,
                CalculatorRuleType.Day,               
            };
            return pirc.ToArray();
        }
    }
}
