/*
 * Backs a module picker that groups every available module by type and announces the one the user
 * picks. LoadModules builds the catalog: fixed quote, chart, order and group modules, plus one
 * cloned entry per custom quote list in SysGlobals.CustomQuoteList. ModuleItemList and
 * ModuleTypeList fill lazily. Setting SelectedModuleType replaces ModuleItemList with a filtered
 * copy of a freshly loaded catalog, so after a type is chosen the item list holds only that type's
 * modules. Choosing an item broadcasts it through the MVVM Light messenger, and RefreshModuleList
 * rebuilds everything after custom quotes change.
 */
using CppBllWrapper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;

using System.Collections.Generic;

namespace SELREREX.TradePeak.ViewModels.Common
{
    ///<summary>
    /// 选择 分组
    ///</summary>
    public class ModuleBoxViewModel : ViewModelCore
    {
        #region 成员变量
        /// <summary>
        /// Built on first read and reused, so every binding shares one command instance.
        /// </summary>
        private RelayCommand<ModuleItem> selectedCurrentModuleCmd;

        private List<ModuleItem> moduleItemList = null;
        private List<ModuleType> moduleTypeList = null;
        private ModuleType selectedModuleType;
        private ModuleItem selectedModuleItem;
        #endregion

        #region 绑定属性
        /// <summary>
        /// 模块项选中命令
        /// </summary>
        public RelayCommand<ModuleItem> SelectedCurrentModuleCmd
        {
            get
            {
                if (null == selectedCurrentModuleCmd)
                {
                    selectedCurrentModuleCmd = new RelayCommand<ModuleItem>(SelectedCurrentModuleCmdExecute);
                }

                return selectedCurrentModuleCmd;
            }
        }
        /// <summary>
        /// 模块项列表
        /// </summary>
        public List<ModuleItem> ModuleItemList
        {
            get
            {
                if (moduleItemList == null)
                {
                    // Until a type is selected, this holds the full unfiltered catalog.
                    moduleItemList = this.LoadModules();
                }
                return moduleItemList;
            }
            set
            {
                moduleItemList = value;
                RaisePropertyChanged("ModuleItemList");
            }
        }
        /// <summary>
        /// 模块类型列表
        /// </summary>
        public List<ModuleType> ModuleTypeList
        {
            get
            {
                if (moduleTypeList == null)
                {
                    // Reading ModuleItemList here fills the moduleItemList field, which the next
                    // line checks. Setting SelectedModuleType then swaps in the list for the first
                    // item's type, so the first read of this property also filters the item list.
                    moduleTypeList = CommonHelper.GetModuleTypeList(ModuleItemList);
                    if (moduleItemList.Count > 0)
                    {
                        SelectedModuleType = moduleItemList[0].ModuleType;
                    }
                }
                return moduleTypeList;
            }
            set
            {
                moduleTypeList = value;
                RaisePropertyChanged("ModuleTypeList");
            }
        }

        /// <summary>
        /// 选中模块的类型
        /// </summary>
        public ModuleType SelectedModuleType
        {
            get
            {
                return selectedModuleType;
            }
            set
            {
                this.selectedModuleType = value;
                RaisePropertyChanged("SelectedModuleType");
                // The filter always starts from a new LoadModules result rather than the current
                // list, so picking a second type does not filter an already filtered list.
                ModuleItemList = CommonHelper.SelectedModuleItems(this.selectedModuleType, this.LoadModules());
            }
        }

        /// <summary>
        /// 选中的模块项
        /// </summary>
        public ModuleItem SelectedModuleItem
        {
            get { return this.selectedModuleItem; }
            set
            {
                this.selectedModuleItem = value;
                RaisePropertyChanged("SelectedModuleItem");
            }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Does nothing; the lists are built lazily the first time a binding reads them.
        /// </summary>
        public ModuleBoxViewModel()
        { 

        }
        #endregion

        #region 各种查询方法
        /// <summary>
        /// 载入所有模块
        /// </summary>
        /// <returns></returns>
        private List<ModuleItem> LoadModules()
        {
            List<ModuleItem> moduleItemList = new List<ModuleItem>();

            //行情管理
            moduleItemList.Add(ModuleItemConstant.QuoteZJS);
            moduleItemList.Add(ModuleItemConstant.QuoteSQS);
            moduleItemList.Add(ModuleItemConstant.QuoteDSS);
            moduleItemList.Add(ModuleItemConstant.QuoteZSS);
            moduleItemList.Add(ModuleItemConstant.QuoteSJS);
            moduleItemList.Add(ModuleItemConstant.QuoteShenJS);

            //自定义行情动态添加
            foreach (var item in SysGlobals.CustomQuoteList)
            {
                // Each custom quote gets its own clone, so the shared QuoteCustom template is not
                // given that list's parameters or title directly. The parameters carry the custom
                // exchange place, a null, and the list's ID.
                ModuleItem tModuleItem = (ModuleItem)ModuleItemConstant.QuoteCustom.Clone();
                tModuleItem.Parameters = new object[] { ExchangePlace.exchPlace_CUSTOM, null, item.ID };
                tModuleItem.ModuleTitle = item.Title;
                moduleItemList.Add(tModuleItem);
            }
            //K线图
            moduleItemList.Add(ModuleItemConstant.KlineShareUc);
            //分时图
            moduleItemList.Add(ModuleItemConstant.TimeSharingChartUc);
            moduleItemList.Add(ModuleItemConstant.PlaceOrder);
            moduleItemList.Add(ModuleItemConstant.QuickPlaceOrder);
            moduleItemList.Add(ModuleItemConstant.TriggerPlaceOrder);
            moduleItemList.Add(ModuleItemConstant.AccountList);
            moduleItemList.Add(ModuleItemConstant.OrderList);
            moduleItemList.Add(ModuleItemConstant.TradeList);
            moduleItemList.Add(ModuleItemConstant.PositionList);
            moduleItemList.Add(ModuleItemConstant.TriggerOrderList);
            moduleItemList.Add(ModuleItemConstant.TradeAssistantList);
            moduleItemList.Add(ModuleItemConstant.ModelTradingList);
            moduleItemList.Add(ModuleItemConstant.GroupCustomQuote);
            moduleItemList.Add(ModuleItemConstant.GroupExchQuote);
            moduleItemList.Add(ModuleItemConstant.GroupAccount);
            return moduleItemList;

        }
        #endregion

        #region 各种事件handler和drop处理程序
        /// <summary>
        /// 模块项选中时调用
        /// </summary>
        /// <param name="moduleItem"></param>
        private void SelecteModuleItem(ModuleItem moduleItem)
        {
            // A null item is ignored. Only recipients registered with the AddModulePane token
            // receive the message.
            if (moduleItem != null)
                Messenger.Default.Send<ModuleItem>(moduleItem, SELREREX.Utility.Common.MessageIDs.AddModulePane);
        }

        #endregion


        /// <summary>
        /// Clear and AddRange change the current list in place without raising a change. The views
        /// refresh when ModuleTypeList is assigned and when selecting the first type replaces
        /// ModuleItemList with that type's items. If there are no types, the list stays as the full
        /// catalog.
        /// </summary>
        public void RefreshModuleList()
        {
            ModuleItemList.Clear();
            ModuleItemList.AddRange(LoadModules());
            ModuleTypeList = CommonHelper.GetModuleTypeList(ModuleItemList);
            if (ModuleTypeList.Count > 0)
            {
                SelectedModuleType = ModuleTypeList[0];
            }
        }

        #region Cmd命令方法

        #region 模块项选中
        /// <summary>
        /// 模块项选中
        /// </summary>
        /// <param name="obj"></param>
        private void SelectedCurrentModuleCmdExecute(ModuleItem obj)
        {
            this.SelecteModuleItem(obj);
        }
        #endregion

        #endregion

    }
}
