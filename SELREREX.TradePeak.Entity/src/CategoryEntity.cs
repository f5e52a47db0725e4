/*
 * Plain data holder pairing a category id and name with an exchange place.
 */
using System;
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class CategoryEntity
    {
        public String CategoryID { get; set; }

        public String Category { get; set; }

        public CppBllWrapper.ExchangePlace Exch { get; set; }

    }
}
