namespace CppBllWrapper.FutureBiz
{   
    /// <summary>
    /// One level of market depth: price and volume on the bid and ask sides.
    /// </summary>
    public class BidAsk
    {
        /// <summary>
        /// 买价
        /// </summary>
        public double bid { get; set; }
        /// <summary>
        /// 买量
        /// </summary>
        public double bidVol { get; set; }
        /// <summary>
        /// 卖价
        /// </summary>
        public double ask { get; set; }
        /// <summary>
        /// 卖量
        /// </summary>
        public double askVol { get; set; }
    }
}
