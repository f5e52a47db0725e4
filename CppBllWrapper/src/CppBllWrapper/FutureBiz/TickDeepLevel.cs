/*
 * Snapshot of one contract's quote at a moment: previous-session reference prices, price limits,
 * the day's range, volumes, open interest and several bid and ask levels in bidAsks. Times
 * (updateTime, time) are kept as strings, not parsed values, so consumers must parse them
 * themselves.
 */
namespace CppBllWrapper.FutureBiz
{
    public class TickDeepLevel
    {
        /// <summary>
        /// Identifies the contract; unlike ContractProperty, this class defines no equality on it.
        /// </summary>
        public CodeID codeId { get; set; }

        public string status { get; set; }

        public string updateTime { get; set; }

        public string futureType { get; set; }

        public double preSettlePrice { get; set; }

        public double preClosePrice { get; set; }

        public double preOpenInt { get; set; }

        public double open { get; set; }

        public double todayClose { get; set; }

        public double settlePrice { get; set; }

        public double upperLimit { get; set; }

        public double lowerLimit { get; set; }

        public double high { get; set; }

        public double low { get; set; }

        public double CommitteeThan { get; set; }

        public double CommitteeSent { get; set; }

        public double TodayEntryVol { get; set; }

        public double TodayExitVol { get; set; }

        public double OpenIntChg { get; set; }

        public double InsideVol { get; set; }

        public double OutSideVol { get; set; }

        public string time { get; set; }

        public double last { get; set; }

        /// <summary>
        /// Volumes and open interest are stored as double, like the prices, so any whole lot count
        /// must be rounded or cast where an integer is required.
        /// </summary>
        public double totalVol { get; set; }

        public double tickVol { get; set; }

        public double openInt { get; set; }

        public double avgPrice { get; set; }

        public double turnOver { get; set; }

        public double tickChg { get; set; }

        // 深度行情5档
        public BidAsk[] bidAsks { get; set; }
        /// <summary>
        /// 今日最高价
        /// </summary>
        public double todayHigh { get; set; }

        /// <summary>
        /// 今日最低价
        /// </summary>
        public double todaylow { get; set; }
    }
}
