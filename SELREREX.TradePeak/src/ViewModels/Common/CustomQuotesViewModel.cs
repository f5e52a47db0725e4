/*
 * Backs a window for editing custom quote lists, each a titled CustomQuoteItem holding a list of
 * contracts. On construction it loads the global lists, refreshing each contract from the data
 * center, then selects the first list and mirrors its CodeList into CustomQuoteCpItemList for
 * display. Commands delete or rename lists and remove or clear contracts, while contracts are
 * added through keyboard messages handled by AddCodeId. Edits set isChanged. OK writes the lists
 * to the XML file, replaces the global list and broadcasts refresh messages, while Cancel offers
 * to save only when isChanged is set.
 */
namespace SELREREX.TradePeak.ViewModels.Common
{
    using CppBllWrapper;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Models;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using SELREREX.TradePeak.Common;
    using SELREREX.TradePeak.Entity;
    using SELREREX.TradePeak.Service.Futures;
    using SELREREX.Utility.Common;

    public class CustomQuotesViewModel : ViewModelCore
    {
        /// <summary>
        /// Set by every edit to the lists or their contracts. CancelCmdExcute reads it to decide
        /// whether to ask about saving, and it is passed to the AddCustomQuotes window.
        /// </summary>
        private bool isChanged = false;

        public IWindowView WindowView { get; set; }

        ObservableCollection<CustomQuoteItem> customQuoteItemList;

        public ObservableCollection<CustomQuoteItem> CustomQuoteItemList
        {
            get { return customQuoteItemList; }
            set
            {
                customQuoteItemList = value;
                RaisePropertyChanged("CustomQuoteItemList");
            }
        }

        /// <summary>
        /// A snapshot of the selected list's CodeList, not a live view: the ObservableCollection
        /// constructor copies the items, so every change to CodeList must be followed by rebuilding
        /// this collection.
        /// </summary>
        ObservableCollection<ContractPropertyEntity> customQuoteCpItemList;

        public ObservableCollection<ContractPropertyEntity> CustomQuoteCpItemList
        {
            get { return customQuoteCpItemList; }
            set
            {
                customQuoteCpItemList = value;
                RaisePropertyChanged("CustomQuoteCpItemList");
            }
        }

        CustomQuoteItem selectedCustomQuoteItem;

        public CustomQuoteItem SelectedCustomQuoteItem
        {
            get { return selectedCustomQuoteItem; }
            // When the new value is null or has no CodeList, the previous contract collection is
            // left in place. Reassigning the same item is used elsewhere to force a rebuild.
            set
            {
                selectedCustomQuoteItem = value;
                if (selectedCustomQuoteItem != null && selectedCustomQuoteItem.CodeList != null)
                {
                    CustomQuoteCpItemList = new ObservableCollection<ContractPropertyEntity>(selectedCustomQuoteItem.CodeList);
                }
                RaisePropertyChanged("SelectedCustomQuoteItem");
            }
        }

        ContractPropertyEntity selectedCode;

        public ContractPropertyEntity SelectedCode
        {
            get { return selectedCode; }
            set
            {
                selectedCode = value;
                RaisePropertyChanged("SelectedCode");
            }
        }

        /// <summary>
        /// Each command is created on first access and the same instance is returned afterwards.
        /// </summary>
        RelayCommand<CustomQuoteItem> showCustomQuotesCmd;
        RelayCommand delCustomQuoteItemCmd, updateCustomQuoteItemCmd, showAddQuoteContractCmd, delQuoteContractCmd, clearQuoteContractCmd,
                   okCmd, cancelCmd;
        public RelayCommand<CustomQuoteItem> ShowCustomQuotesCmd
        {
            get
            {
                return showCustomQuotesCmd ?? (showCustomQuotesCmd = new RelayCommand<CustomQuoteItem>(ShowCustomQuotesExecute));
            }
        }

        public RelayCommand DelCustomQuoteItemCmd
        {
            get { return delCustomQuoteItemCmd ?? (delCustomQuoteItemCmd = new RelayCommand(DelCustomQuoteItemExcute)); }
        }

        public RelayCommand UpdateCustomQuoteItemCmd
        {
            get { return updateCustomQuoteItemCmd ?? (updateCustomQuoteItemCmd =new RelayCommand(UpdateCustomQuoteItemExcute)); }
        }

        public RelayCommand ShowAddQuoteContractCmd
        {
            get { return showAddQuoteContractCmd ?? (showAddQuoteContractCmd = new RelayCommand(ShowAddQuoteContractExcute)); }
        }

        public RelayCommand DelQuoteContractCmd
        {
            get { return delQuoteContractCmd ??(delQuoteContractCmd = new RelayCommand(DelQuoteContractExcute)); }
        }

        public RelayCommand ClearQuoteContractCmd
        {
            get { return clearQuoteContractCmd ?? (clearQuoteContractCmd = new RelayCommand(ClearQuoteContractExcute)); }
        }

        public RelayCommand OKCmd
        {
            get { return okCmd ?? (okCmd = new RelayCommand(OKCmdExcute)); }
        }

        public RelayCommand CancelCmd
        {
            get { return cancelCmd ?? (cancelCmd = new RelayCommand(CancelCmdExcute)); }
        }

        public CustomQuotesViewModel(IWindowView windowView)
        {
            this.WindowView = windowView;
            // Registered under the KeyBoardSprite token. AddCodeId itself ignores messages whose
            // Sender is not this instance.
            Messenger.Default.Register<KeyboardMessage>(this, MessageIDs.KeyBoardSprite, AddCodeId);

            this.InitLoadData();
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Unregisters the same token, so AddCodeId stops receiving keyboard messages after
            // cleanup.
            Messenger.Default.Unregister<KeyboardMessage>(this, MessageIDs.KeyBoardSprite);
        }

        private void InitLoadData()
        {
            var customQuotes = LoadCustomQuotes();

            CustomQuoteItemList = new ObservableCollection<CustomQuoteItem>(customQuotes);

            if (CustomQuoteItemList.Count > 0)
            {
                // The setter has already built CustomQuoteCpItemList from this item's CodeList,
                // and the rebuild below repeats that. SelectedCode then starts on the first
                // contract, or null if the list is empty.
                SelectedCustomQuoteItem = CustomQuoteItemList.FirstOrDefault();
                if (SelectedCustomQuoteItem.CodeList != null)
                {
                    SelectedCode = SelectedCustomQuoteItem.CodeList.FirstOrDefault();

                    CustomQuoteCpItemList = new ObservableCollection<ContractPropertyEntity>(SelectedCustomQuoteItem.CodeList);
                }
            }
        }

        private List<CustomQuoteItem> LoadCustomQuotes()
        {
            // The global list is updated in place and returned: each stored contract is swapped
            // for the Clone() of the data center's current entity with the same code.
            var customQuotes = SysGlobals.CustomQuoteList;

            foreach (var item in customQuotes)
            {
                if (item.CodeList != null)
                {
                    for (int i = 0; i < item.CodeList.Count; i++)
                    {
                        var cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(item.CodeList[i].ContractProperty.codeId.code);

                        // Codes the data center does not know keep their stored entry unchanged.
                        if (cpe != null)
                        {
                            item.CodeList[i] = cpe.Clone() as ContractPropertyEntity;
                        }
                    }
                }
            }

            return customQuotes;
        }

        /// <summary>
        /// The file is written first. If serialization throws, the global list is not replaced and
        /// no message is sent, and the caller's catch shows the failure.
        /// </summary>
        private void SaveCustomQuotes()
        {
            //保存
            Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(CustomQuoteItemList.ToList(), SystemConfig.CustomQuoteFile, System.Text.Encoding.Unicode);

            //更新
            SysGlobals.CustomQuoteList = CustomQuoteItemList.ToList();

            ClientMessage.ShowMessage(string.Format("自选行情设置保存成功!"));

            // Sent with a null payload; the message ID alone signals that the lists changed.
            Messenger.Default.Send<object>(null, MessageIDs.RefreshCustomQuote);
        }

        private void AddCodeId(KeyboardMessage keyboardMessage)
        {
            if (!object.ReferenceEquals(this, keyboardMessage.Sender))
            {
                return;
            }

            var codeId = keyboardMessage.CodeID;

            // An empty or null code is ignored.
            if (string.IsNullOrEmpty(codeId.code))
            {
                return;
            }

            var cpe = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(keyboardMessage.CodeID.code);

            if (cpe != null)
            {
                // Rejects duplicates by code. For example, adding a code already in the selected
                // list shows an error message and leaves the list unchanged.
                var list = SelectedCustomQuoteItem.CodeList.Where(it => it.ContractProperty.codeId.code == cpe.ContractProperty.codeId.code);
                if (list != null && list.Count() > 0)
                {
                    ClientMessage.ShowMessage(string.Format("添加合约失败:{0}", "合约已存在!"));
                    return;
                }

                selectedCustomQuoteItem.CodeList.Add(cpe);

                // Reassigning the same item runs the setter, which rebuilds CustomQuoteCpItemList
                // so the new contract appears.
                SelectedCustomQuoteItem = selectedCustomQuoteItem;
                isChanged = true;
            }
        }

        #region Command Event

        private void ShowCustomQuotesExecute(CustomQuoteItem cqi)
        {
            // The dialog receives the given item, the whole list and the change flag. A null
            // result counts as cancelled.
            var ret =  WindowView.ShowWindows(ViewName.AddCustomQuotes, null, cqi, CustomQuoteItemList, isChanged);
            if (ret ?? false)
            {
                SelectedCustomQuoteItem = CustomQuoteItemList.LastOrDefault();
            }
        }

        private void DelCustomQuoteItemExcute()
        {
            int index = -1;
            if (SelectedCustomQuoteItem != null)
            {
                // The list whose ID equals the default ID cannot be deleted; an error message is
                // shown instead.
                if (SelectedCustomQuoteItem.ID == CommonHelper.DefaultCustomQuoteID.ToString())
                {
                    ClientMessage.ShowMessage(string.Format("自选行情删除失败:{0}!", "不能删除默认自选行情"));
                    return;
                }

                index = CustomQuoteItemList.IndexOf(SelectedCustomQuoteItem);

                var list = CustomQuoteItemList.Where(cqi => cqi.ID == SelectedCustomQuoteItem.ID);
                if (list != null && list.Count() > 0)
                {
                    CustomQuoteItemList.Remove(list.FirstOrDefault());
                    isChanged = true;
                }
            }

            // Keeps the selection at the same position after removal. For example, with three
            // lists and the one at index 0 deleted, index 0 now holds the former second list. With
            // index 2 deleted, Count becomes 2, so index 1 is selected.
            if (index >= 0 && CustomQuoteItemList.Count > 0)
            {
                if (CustomQuoteItemList.Count > index)
                {
                    SelectedCustomQuoteItem = CustomQuoteItemList[index];
                }
                else
                {
                    SelectedCustomQuoteItem = CustomQuoteItemList[index - 1];
                }
            }
        }

        private void UpdateCustomQuoteItemExcute()
        {
            if (SelectedCustomQuoteItem == null)
            {
                return;
            }

            // The dialog edits a clone, so cancelling leaves the selected list untouched. On
            // confirmation only Title is copied back.
            CustomQuoteItem cpItem = SelectedCustomQuoteItem.Clone() as CustomQuoteItem;

            var ret =  WindowView.ShowWindows(ViewName.AddCustomQuotes, null, cpItem, CustomQuoteItemList, isChanged);
            if (ret??false)
            {
                SelectedCustomQuoteItem.Title = cpItem.Title;

                //保存
                Serializer.XmlSerializerToFile<List<CustomQuoteItem>>(SysGlobals.CustomQuoteList, SystemConfig.CustomQuoteFile, System.Text.Encoding.Unicode);

                //通知
                Messenger.Default.Send<object>(null, MessageIDs.RefreshCustomQuote);
            }

            // Cleared whether or not the dialog was confirmed.
            isChanged = false;
        }

        private void ShowAddQuoteContractExcute()
        {

        }

        private void DelQuoteContractExcute()
        {
            if (SelectedCode == null)
            {
                return;
            }

            if (SelectedCustomQuoteItem != null && SelectedCustomQuoteItem.CodeList != null)
            {
                // Matches by contract code rather than by reference and removes the first match.
                // The display collection is then rebuilt from CodeList.
                var list = SelectedCustomQuoteItem.CodeList.Where(c => c.ContractProperty.codeId.code == SelectedCode.ContractProperty.codeId.code);
                if (list != null && list.Count() > 0)
                {
                    SelectedCustomQuoteItem.CodeList.Remove(list.FirstOrDefault());

                    CustomQuoteCpItemList = new ObservableCollection<ContractPropertyEntity>(SelectedCustomQuoteItem.CodeList);
                    isChanged = true;
                }
            }
        }

        private void ClearQuoteContractExcute()
        {
            if(SelectedCustomQuoteItem!=null)
            {
                // Empties the stored list itself, then rebuilds the display collection, which
                // becomes empty.
                SelectedCustomQuoteItem.CodeList.Clear();
                CustomQuoteCpItemList = new ObservableCollection<ContractPropertyEntity>(SelectedCustomQuoteItem.CodeList);
                isChanged = true;
            }
        }

        private void OKCmdExcute()
        {
            try
            {
                SaveCustomQuotes();

                // Sent with a default CodeID after the save succeeds. If SaveCustomQuotes throws,
                // neither this message nor the hide happens, and the window stays open with the
                // error shown.
                Messenger.Default.Send<CodeID>(default(CodeID), MessageIDs.CustomQuote);

                WindowView.HideWindows(ViewName.CustomQuotes);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage(string.Format("自选行情设置保存失败:{0}", ex.Message));
            }
        }

        private void CancelCmdExcute()
        {
            try
            {
                if (isChanged)
                {
                    // A null dialog result counts as no, and the window is hidden without saving.
                    bool? result = WindowView.ShowWindows(ViewName.ConfirmDialog, "是否保存自选行情设置？");

                    if (result ?? false)
                    {
                        SaveCustomQuotes();
                    }
                }

                // Hidden whether or not the user chose to save, unless saving threw, in which case
                // the catch shows the error and the window remains open.
                WindowView.HideWindows(ViewName.CustomQuotes);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage(string.Format("自选行情设置保存失败:{0}", ex.Message));
            }
        }
        #endregion
    }
}
