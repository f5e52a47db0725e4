namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 键盘下单设置
    /// </summary>
    public class KeyBoardSettings
    {
        /// <summary>
        /// 一键下单
        /// </summary>
        public bool UseOneKeyPlaceOrder { get; set; }
    }
}
