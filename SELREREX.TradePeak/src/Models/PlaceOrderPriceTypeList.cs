/*
 * Supplies the PlaceOrderPriceType choices for several price dropdowns, and each method builds a
 * new array with its members in display order. GetValues returns UpperLimitPrice through
 * LowerLimitPrice, five members in all. GetPoPriceTypes returns five members ending in
 * MarketPrice, and GetTriggerPoPriceTypes returns the same four before it without MarketPrice.
 * GetModeTriggerPriceTypes returns only AppointPrice and LastPrice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 下单界面下拉菜单价格类型
    /// </summary>
    public class PlaceOrderPriceTypeList
    {
        public static Array GetValues()
        {
            // A fresh list and array are built on each call, so a caller that changes its array
            // does not affect other callers.
            List<PlaceOrderPriceType> pi = new List<PlaceOrderPriceType>() 
            {
                PlaceOrderPriceType.UpperLimitPrice,
                PlaceOrderPriceType.BidOnePrice,
                PlaceOrderPriceType.LastPrice,
                PlaceOrderPriceType.AskOnePrice,
                PlaceOrderPriceType.LowerLimitPrice,             
            };
            return pi.ToArray();
        }

        /// <summary>
        /// 返回PO价格类型.
        /// </summary>
        /// <returns>返回Array</returns>
        public static Array GetPoPriceTypes()
        {
            List<PlaceOrderPriceType> pi = new List<PlaceOrderPriceType>() 
            {
                PlaceOrderPriceType.AppointPrice,
                PlaceOrderPriceType.OpponentPrice,
                PlaceOrderPriceType.RestingPrice,
                PlaceOrderPriceType.LastPrice,
                PlaceOrderPriceType.MarketPrice
            };

            return pi.ToArray();
        }

        public static Array GetTriggerPoPriceTypes()
        {
            List<PlaceOrderPriceType> pi = new List<PlaceOrderPriceType>() 
            {
                PlaceOrderPriceType.AppointPrice,
                PlaceOrderPriceType.OpponentPrice,
                PlaceOrderPriceType.RestingPrice,
                PlaceOrderPriceType.LastPrice,
            };

            return pi.ToArray();
        }

        /// <summary>
        /// 模式触发价格类型
        /// </summary>
        public static Array GetModeTriggerPriceTypes()
        {
            List<PlaceOrderPriceType> pi = new List<PlaceOrderPriceType>() 
            {
                
                PlaceOrderPriceType.AppointPrice,           
                PlaceOrderPriceType.LastPrice,
            };
            return pi.ToArray();
        }


      
    }
}
