/*
 * Supplies the six PlaceOrderRuleType options EXT, GFD, FAK, FOK, GTC and GTD, in that order, as a
 * new array built on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Models
{
    public class PlaceOrderRuleTypeList
    {
        public static Array GetValues()
        {
            List<PlaceOrderRuleType> pirc = new List<PlaceOrderRuleType>()
            {
                PlaceOrderRuleType.EXT,
                PlaceOrderRuleType.GFD,
                PlaceOrderRuleType.FAK,
                PlaceOrderRuleType.FOK,
                PlaceOrderRuleType.GTC,
                PlaceOrderRuleType.GTD,
            };
            return pirc.ToArray();
        }
    }
}
