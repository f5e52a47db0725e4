/*
 * Base control for pages whose Content is a DockingManager; it keeps custom-quote tabs in step
 * with SysGlobals.CustomQuoteList. Each instance registers with the MVVM Light messenger for
 * MessageIDs.RefreshCustomQuote. On that message it walks every ManagedContent in its
 * DockingManager and retitles each FuturesQuotes tab whose CustomQuoteID is still in the list. It
 * hides each such tab whose ID is gone. AdjustUserControlSize is an empty virtual hook.
 */
using System.Collections.Generic;
using AvalonDock;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.ViewModels;
using SELREREX.TradePeak.ViewModels.Common;
using SELREREX.TradePeak.Views.Futures;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Common
{
    public class UserControlCustomPage : BaseUserControl
    {
        /// <summary>
        /// Null whenever Content is not a DockingManager.
        /// </summary>
        public DockingManager DockingManager { get { return this.Content as DockingManager; } }

        public UserControlCustomPage()
        {
            // Registration happens in the base constructor, so every derived page listens for the
            // refresh message.
            Messenger.Default.Register<object>(this, MessageIDs.RefreshCustomQuote, RefreshCustomQuote);
        }

        private void RefreshCustomQuote(object obj)
        {
            // A page without a DockingManager (AddCustomPage) has no tabs to refresh.
            if (DockingManager == null) return;
            bool isShow = false;
            List<ManagedContent> managedContents = new List<ManagedContent>();
            DockingHelper.GetAllManagedContent(DockingManager, ref managedContents);

            foreach (ManagedContent managedContent in managedContents)
            {
                //根据ID更新Tab标签的标题，没有就隐藏
                if (managedContent.Content is FuturesQuotes)
                {
                    FuturesQuotes futures = managedContent.Content as FuturesQuotes;
                    string customQuoteID = futures.ViewModel.CustomQuoteID;
                    // Exchange tabs carry an empty ID and are never retitled or hidden.
                    if (!string.IsNullOrEmpty(customQuoteID))
                    {
                        isShow = false;
                        // The list must be non-null when the message arrives, because this loop
                        // reads it without a check.
                        foreach (CustomQuoteItem customQuote in SysGlobals.CustomQuoteList)
                        {
                            // The first matching ID wins. Example: a tab with ID "5" and a list
                            // item "5" titled X gets X as both its tab title and its module title.
                            if (customQuoteID == customQuote.ID)
                            {
                                isShow = true;
                                managedContent.Title = customQuote.Title;
                                futures.ModuleItemInfo.ModuleTitle = customQuote.Title;
                                break;
                            }
                        }
                        // A tab with an ID that is no longer in the list is hidden rather than
                        // retitled.
                        if (!isShow)
                        {
                            managedContent.Hide();
                        }
                    }
                }

            }
        }



        /// <summary>
        /// 调整用户控件的宽度和高度
        /// </summary>
        public virtual void AdjustUserControlSize()
        {

        }
    }
}
