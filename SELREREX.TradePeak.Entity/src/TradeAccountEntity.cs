/*
 * Wraps one trade account ID with a checked flag, a group flag and an editable comment for account
 * lists. CommentReadOnly drives IsEnabled as its inverse, and Clone copies only the account and
 * part of the state.
 */
using CppBllWrapper;
using System;

namespace SELREREX.TradePeak.Entity
{
    /// <summary>
    /// 交易账户entity
    /// </summary>
    public class TradeAccountEntity : ObservableEntity, ICloneable
    {
        #region 数据成员
        /// <summary>
        /// 交易账户
        /// </summary>
        TradeAccountID tradeAccount;
        /// <summary>
        /// 是否选中
        /// </summary>
        bool isChecked;
        /// <summary>
        /// 主账号是否选中(用于批量交易账户管理页面中子账户同时选中或取消)
        /// </summary>
        bool isSingle;
        string comment;
        bool isEnable;//注释框是否可用(应用于批量交易账户管理页面中子账户在主账户选中或取消情况下注释框控制)
        #endregion
        #region 构造函数
        public TradeAccountEntity(TradeAccountID tradeAccount)
        {
            this.tradeAccount = tradeAccount;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 成员交易账户
        /// </summary>
        public TradeAccountID TradeAccount
        {
            get { return tradeAccount; }
            set { tradeAccount = value; RaisePropertyChanged("TradeAccount");
        }
        }
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set 
            { 
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        public bool IsSingle
        {
            get { return isSingle; }
            set {
                isSingle = value;
                RaisePropertyChanged("IsSingle");
            }
        }

        public object Clone()
        {
            // The copy gets TradeAccount, IsChecked and the raw comment field. IsSingle and
            // IsEnabled fall back to false and CommentReadOnly to true. Assigning comment directly
            // raises no notification.
            TradeAccountEntity tradeAccountEntity = new TradeAccountEntity(TradeAccount) {
                IsChecked=isChecked,comment= comment
            };
            return tradeAccountEntity;
        }

        public string Comment {
            get {
                // A null comment reads as the placeholder text, so callers cannot tell an unset
                // comment from one set to that text.
                if(comment!=null)
                   return comment;
               return "添加注释";
            }
            set { comment = value;RaisePropertyChanged("Comment"); }
        }

        public bool IsEnabled
        {
            get { return isEnable; }
            set { isEnable = value;RaisePropertyChanged("IsEnabled"); }
        }

        /// <summary>
        /// Starts true while isEnable starts false, matching the inverse rule that the
        /// CommentReadOnly setter keeps.
        /// </summary>
        public bool commentReadOnly=true;
        public bool CommentReadOnly
        {
            get { return commentReadOnly; }
            set {
                commentReadOnly = value;
                // Going through IsEnabled raises its notification too. Setting IsEnabled directly
                // elsewhere leaves the two out of step.
                IsEnabled = !commentReadOnly;
                RaisePropertyChanged("CommentReadOnly");
            }
        }
        #endregion
    }
}
