using CppBllWrapper;
using System;

namespace SELREREX.TradePeak.Entity
{
    /// <summary>
    /// 交易账号entity
    /// </summary>
    public class TradeUserEntity : ObservableEntity, ICloneable
    {
        #region 数据成员
        /// <summary>
        /// 成员交易账号
        /// </summary>
        TradeUser tradeUser;
        /// <summary>
        /// 是否勾选
        /// </summary>
        bool isChecked;
        /// <summary>
        /// 密码
        /// </summary>
        string password;
        /// <summary>
        /// 备注
        /// </summary>
        string info;
        /// <summary>
        /// 本账户倍数
        /// </summary>
        int multipleForUser;
        #endregion
        #region 构造函数
        /// <summary>
        /// Creates an empty TradeUser so the entity never starts with a null account.
        /// </summary>
        public TradeUserEntity()
            : this(new TradeUser())
        { }

        public TradeUserEntity(TradeUser tradeUser)
        {
            this.tradeUser = tradeUser;
        }
        #endregion
        #region 属性
        public TradeUser TradeUser
        {
            get { return tradeUser; }
            set { tradeUser = value; RaisePropertyChanged("TradeUser"); }
        }
        public bool IsChecked
        {
            get { return isChecked; }
            // Unlike the other setters, this one raises no change notification, so bound views do
            // not refresh when it changes.
            set
            {
                isChecked = value;
            }
        }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password
        {
            get { return password; }
            set { password = value; RaisePropertyChanged("Password"); }
        }

        /// <summary>
        /// 原型方法浅表复制
        /// </summary>
        /// <returns>浅表副本</returns>
        public object Clone()
        {
            // The copy shares the same TradeUser instance and carries IsChecked, Password,
            // Info and MultipleForUser.
            return new TradeUserEntity(TradeUser) { IsChecked = isChecked, Password = password, Info = info, MultipleForUser = multipleForUser };
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Info
        {
            get { return info;}
            // Raises no change notification, so views bound to Info will not update.
            set {
                info = value;
            }
        }
        /// <summary>
        /// 账户倍数
        /// </summary>
        public int MultipleForUser
        {
            get { return multipleForUser; }
            set
            {
                multipleForUser = value;
                RaisePropertyChanged("MultipleForUser");
            }
        }
        #endregion
    }
}
