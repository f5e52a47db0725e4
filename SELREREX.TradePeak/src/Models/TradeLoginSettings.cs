/*
 * Records login choices: whether the account selection is ready, the list of checked trade users,
 * and whether to save the password.
 */
using System.Collections.Generic;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 登录交易相关设置
    /// </summary>
    public class TradeLoginSettings
    {
        public TradeLoginSettings()
        {
            CheckedList = new List<TradeUserEntity>();
        }

        /// <summary>
        /// 交易账户选择后，准备进入交易系统即为True，这时当界面显示交易账户列表时，要把CheckedList中显示和CheckedList一致
        /// 避免在设置界面中修改选择的账户而进入系统的账户，即实际进入系统的账户不一定是设置界面显示的账户
        /// </summary>
        public bool CheckedReady { get; set; }

        /// <summary>
        /// A public field rather than a property, so callers can modify or replace the list
        /// directly; it starts as an empty list, not null.
        /// </summary>
        public List<TradeUserEntity> CheckedList = new List<TradeUserEntity>();

        public bool IsSavePwd { get; set; }

    }
}
