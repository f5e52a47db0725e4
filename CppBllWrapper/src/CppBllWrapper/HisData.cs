/*
 * Three value types for historical market data: a price bar, a time-and-sales point, and a single
 * deal tagged by DealListType. Because they are structs, each assignment copies them. Changing an
 * element held in a List means reading it, editing the copy and storing it back.
 */
using System;

namespace CppBllWrapper
{
    public struct KLine
    {
        public DateTime time { get; set; }
        public Int64 vol { get; set; }	// changed int --> Int64
        public Int64 openint { get; set; }	// changed int --> Int64
        public double close { get; set; }
        public double open { get; set; }
        public double high { get; set; }
        public double low { get; set; }
    }

    public struct TimeSale
    {
        public DateTime time { get; set; }
        public double price { get; set; }
        public double avgPrice { get; set; }
        public double volume { get; set; }
        public double openInt { get; set; }
        public double openIntChg { get; set; }
    }

    public struct DealList
    {
        public DateTime time { get; set; }
        public DealListType insideout { get; set; }
        public double price { get; set; }
        public double volume { get; set; }
        public double openInt { get; set; }
        public double openIntChg { get; set; }
    }

}
