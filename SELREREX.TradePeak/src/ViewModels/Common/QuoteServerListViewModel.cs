/*
 * Backs a dialog that lists the quote servers available to the logged-in trade accounts and lets
 * the user switch the active one. The constructor queues LoadInitData on the UI dispatcher. That
 * method collects a broker and user pair for each logged-in account, asks MarketDataCenter for
 * their servers, and wraps each one in a ServerEntity inside ServerList. Switching copies the
 * stored password into the selected server record, asks for confirmation, starts
 * SetCurrentQuoteServer on a background task, and closes the dialog with true without waiting for
 * the result.
 */
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.Utility.Common;

using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;

namespace SELREREX.TradePeak.ViewModels.Common
{
   public class QuoteServerListViewModel:ViewModelCore
    { 

       private IWindowView view;
        public QuoteServerListViewModel(IWindowView view)
        {
            this.view = view;
            // Loading is queued on the dispatcher, so the constructor returns before ServerList is
            // filled.
            Task.Run(() =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    LoadInitData();
                }));
            });
            

        }
       private List<TradeUserEntity> tradeUserEntityList;
        private RelayCommand testSpeedCmd;

        /// <summary>
        /// Gets the test speed CMD.
        /// </summary>
        /// <value>
        /// The test speed CMD.
        /// </value>
        public RelayCommand TestSpeedCmd
        {
            get
            {
                return testSpeedCmd ?? (testSpeedCmd = new RelayCommand(TestSpeedCmdExecute));
            }

        }

        private RelayCommand switchServerCmd;

        /// <summary>
        /// Gets the switch server CMD.
        /// </summary>
        /// <value>
        /// The switch server CMD.
        /// </value>
        public RelayCommand SwitchServerCmd
        {
            get
            {
                return switchServerCmd ?? (switchServerCmd = new RelayCommand(SwitchServerCmdExecute));
            }

        }

        private ObservableCollection<ServerEntity> serverList;

        /// <summary>
        /// Gets or sets the server list.
        /// </summary>
        /// <value>
        /// The server list.
        /// </value>
        public ObservableCollection<ServerEntity> ServerList
        {
            get
            {
                return serverList ?? (serverList = new ObservableCollection<ServerEntity>());
            }
            set
            {
                serverList = value;
                RaisePropertyChanged("ServerList");
            }
        }
        private ObservableCollection<ServerEntity> currenServers;

        /// <summary>
        /// 服务器列表
        /// </summary> 
        public ObservableCollection<ServerEntity> CurrenServers
        {
            get
            {
                return currenServers ?? (currenServers = new ObservableCollection<ServerEntity>());
            }
            set
            {
                currenServers = value;
                RaisePropertyChanged("CurrenServers");
            }
        }
        private ServerEntity selectedServer;

        /// <summary>
        /// 选中的服务器
        /// </summary> 
        public ServerEntity SelectedServer
        {
            get
            {
                return selectedServer;
            }
            set
            {
                selectedServer = value;
                RaisePropertyChanged("SelectedServer");
            }
        }

        /// <summary>
        /// Loads the init data.
        /// </summary>
        private void LoadInitData()
        {
            List<DirectLinkQuoteServer> quoteServerList = new List<DirectLinkQuoteServer>();
            // Each entry is a two-element array holding the broker followed by the login user.
            List<String[]> loginUserIdList = new List<String[]>();

            //获取已登录账户的经纪公司以及账户ID
            tradeUserEntityList = DataManager.Instance.DataCenter.TradeUserData.TradeUserEntityList;
            for (int i = 0; i < tradeUserEntityList.Count; i++)
            {
                if (tradeUserEntityList[i].TradeUser.IsLogin)
                {
                    loginUserIdList.Add(new string[] { tradeUserEntityList[i].TradeUser.broker, tradeUserEntityList[i].TradeUser.logInUser });
                }

            }
            

            // quoteServerList is passed empty and read back afterwards as the result.
            DataManager.Instance.MarketDataCenter.GetAllQuoteServer(loginUserIdList, quoteServerList);

            // Clearing first stops a repeat load from duplicating entries.
            ServerList.Clear();
            foreach (var quoteServer in quoteServerList)
            {
                ServerList.Add(new ServerEntity(quoteServer));
            }
        }

        /// <summary>
        /// Tests the speed CMD execute.
        /// </summary>
        private void TestSpeedCmdExecute()
        {
            if (SelectedServer == null)
            {
                return;
            }
        }



        /// <summary>
        /// Switches the server CMD execute.
        /// </summary>
        private void SwitchServerCmdExecute()
        {
            if (SelectedServer == null)
            {
                return;
            }
            // The password is copied only when the server names a user found in LoggedTradeUsers.
            // It is written into the shared record object, not into a copy.
            if(!String.IsNullOrEmpty(SelectedServer.quoteServer.UserID)&& SysGlobals.LoggedTradeUsers.ContainsKey(SelectedServer.quoteServer.UserID))
            {
                SelectedServer.quoteServer.Password = SysGlobals.LoggedTradeUsers[SelectedServer.quoteServer.UserID].Password;
            }

            var result = view.ShowWindows(ViewName.ConfirmDialog,
               "切换服务器会导致本地Bar数据拼装不准确，从而导致策略计算结果出现偏差，您确认要切换吗？");
            // Only a result equal to true continues; any other dialog outcome leaves the current
            // server unchanged.
            if (result == true)
            {
                Task.Run(() =>
                {
                    // Runs off the UI thread. If it fails, the message appears after the dialog
                    // has already closed.
                    CallResult call = DataManager.Instance.MarketDataCenter.SetCurrentQuoteServer(SelectedServer.quoteServer);
                    if (!call.Succcess)
                    {
                        ClientMessage.ShowMessage(call.errMsg);
                    }
                }); 
                OnClosingRequest(new DialogEventArgs(true));
            }
        }
    }
}
