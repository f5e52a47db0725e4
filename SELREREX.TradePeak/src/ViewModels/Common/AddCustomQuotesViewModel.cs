/*
 * Backs the dialog that creates a new custom quote list or renames an existing one. Passing an
 * item puts the dialog in edit mode on that same object. Passing null builds a new item with a
 * fresh GUID and a default title numbered by the list's size. Confirming rejects an empty title or
 * a title already used by another item, appends the item only when it is new, sets IsChanged and
 * closes with true. Cancelling closes with false.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Common;

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace SELREREX.TradePeak.ViewModels.Common
{
    public class AddCustomQuotesViewModel : ViewModelCore
    {
        #region 变量
        private CustomQuoteItem currentCqi;
        private RelayCommand addCustomQuoteItemCmd;
        private RelayCommand cancelWindowCmd;
        /// <summary>
        /// 是否添加新的行情列表
        /// </summary>
        private bool isAdd = true;
        private ObservableCollection<CustomQuoteItem> cqiList;
        private bool isChanged;

        /// <summary>
        /// 当前自选行情
        /// </summary>
        public CustomQuoteItem CurrentCqi
        {
            get { return currentCqi; }
            set { currentCqi = value; }
        }

        public RelayCommand AddCustomQuoteItemCmd
        {
            get
            {

                if (addCustomQuoteItemCmd == null)
                {
                    addCustomQuoteItemCmd = new RelayCommand(this.AddCustomQuoteItemExcute);
                }
                return addCustomQuoteItemCmd;
            }
        }
        public RelayCommand CancelWindowCmd
        {
            get
            {

                if (cancelWindowCmd == null)
                {
                    // A false dialog result tells the caller nothing was confirmed; the list and
                    // IsChanged are left as they were.
                    cancelWindowCmd = new RelayCommand(() => { OnClosingRequest(new DialogEventArgs(false)); });
                }
                return cancelWindowCmd;
            }
        }

        public ObservableCollection<CustomQuoteItem> CqiList
        {
            get { return cqiList; }
            set { cqiList = value; }
        }

        /// <summary>
        /// 判断是否有新增的自选行情如果有则重新加载数据
        /// </summary>
        public bool IsChanged
        {
            get { return isChanged; }
            set { isChanged = value; }
        }

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddCustomQuotesViewModel(CustomQuoteItem cqi, ObservableCollection<CustomQuoteItem> list,
            object isChanged)
        {
            if (cqi != null)
            {
                this.isAdd = false;
                // In edit mode the caller's own object is bound, so title edits are written
                // straight onto the item already in the list.
                CurrentCqi = cqi;
            }
            else
            {
               
                //初始化自选行情
                string title = string.Empty;
                if (list != null && list.Count > 0)
                {
                    // For example, a list holding 3 items gives the default title "自选行情3"; a null
                    // or empty list gives the bare "自选行情".
                    title = string.Format("自选行情{0}", list.Count);

                }
                else
                {
                    title = "自选行情";
                }
                this.CurrentCqi = new CustomQuoteItem { ID = System.Guid.NewGuid().ToString(), Title = title };
                isAdd = true;
            }
            // The caller's collection is kept by reference, so the Add in AddCustomQuoteItemExcute
            // changes the caller's list directly.
            this.CqiList = list;
        }

        private void AddCustomQuoteItemExcute()
        {
            // Items with the same ID are excluded, so an edited item can keep its own title. The
            // string comparison is exact and case-sensitive.
            bool isExist = CqiList.Any(it => it.Title == CurrentCqi.Title && it.ID != CurrentCqi.ID);
            if ((this.CurrentCqi != null) && string.IsNullOrEmpty(this.CurrentCqi.Title))
            {
                ClientMessage.ShowMessage("请填写自选行情名称!");
                return;
            }

            if (isExist)
            {
                ClientMessage.ShowMessage("已存在相同名称的自选行情，请重新命名!");
                return;
            }

            // An edited item is already in the list, so only a new item is appended.
            if (this.isAdd)
            {
                this.CqiList.Add(CurrentCqi);
            }

            // Callers read IsChanged after the dialog closes to decide whether to reload their
            // quote data.
            this.IsChanged = true;
            OnClosingRequest(new DialogEventArgs(true));
        }
    }
}
