/*
 * Backs a simple order ticket: it keeps one draft order, fills in its contract and price when a
 * code arrives from a linked view or a contract property is set, and lists trade accounts kept in
 * step with the data center. The constructor subscribes to account changes and Cleanup
 * unsubscribes, so Cleanup must run for the data center to stop calling back. PlaceOrderCmd stamps
 * the selected account, direction and position type onto the draft and opens a confirmation
 * window. Only when that window returns true is the order sent through TradeCenterClr and recorded
 * in OrderData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Models;


using System.Windows.Controls;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
	public class SimplePlaceOrderViewModel : BaseGangedViewModel
	{
		#region field

		private IWindowView view;

		/// <summary>
		/// Each non-null value given to SelectedTradeAccount appends its account ID here; nothing
		/// in this class reads or removes entries.
		/// </summary>
		private List<TradeAccountID> selectedTradeAccounts;

		private PlaceOrderEntity poEntity;

		/// <summary>
		/// Holds the orders handed to the confirmation window; PlaceOrderCmdExecute resets it to
		/// the single current draft before each confirmation.
		/// </summary>
		private List<PlaceOrderEntity> rspPlaceOrderList;

		private ObservableCollection<TradeAccountEntity> tradeAccountList;

		private TradeAccountEntity selectedTradeAccount;

		private ContractPropertyEntity currentCPEntity;

		private TickDeepLevelEntity currentTickEntity;

		private RelayCommand<PlaceOrderType> placeOrderCmd;

		private RelayCommand sendPlaceOrderCmd;
		#endregion

		#region property
		// 下单数据

		public PlaceOrderEntity PoEntity
		{
			get
			{
				// A fresh ticket starts with quantity 1 and default detail values until a contract
				// code is set.
				return poEntity ?? (poEntity = new PlaceOrderEntity
				{
					PO = { quantity = 1 }
				});
			}
			set
			{
				poEntity = value;
				RaisePropertyChanged("PoEntity");
			}
		}

		/// <summary>
		///     返回订单列表
		/// </summary>
		public List<PlaceOrderEntity> RspPlaceOrderList
		{
			get
			{
				return rspPlaceOrderList ?? (rspPlaceOrderList = new List<PlaceOrderEntity>());
			}
			set
			{
				rspPlaceOrderList = value;
				RaisePropertyChanged("RspPlaceOrderList");
			}
		}

		/// <summary>
		///     交易账户列表
		/// </summary>
		public ObservableCollection<TradeAccountEntity> TradeAccountList
		{
			get
			{
				return tradeAccountList ?? (tradeAccountList = new ObservableCollection<TradeAccountEntity>());
			}
			set
			{
				tradeAccountList = value;
				RaisePropertyChanged("TradeAccountList");
			}
		}

		/// <summary>
		///     选中交易账户列表
		/// </summary>
		public TradeAccountEntity SelectedTradeAccount
		{
			get
			{
				return selectedTradeAccount;
			}
			set
			{
				selectedTradeAccount = value;
				RaisePropertyChanged("SelectedTradeAccount");
				// Setting the account also records its ID; a null value clears the selection
				// without recording anything.
				SetSelectedTradeAccounts(selectedTradeAccount);
			}
		}

		/// <summary>
		///     当前合约属性
		/// </summary>
		public ContractPropertyEntity CurrentCPEntity
		{
			get
			{
				return currentCPEntity ?? (currentCPEntity = new ContractPropertyEntity());
			}
			set
			{
				currentCPEntity = value;
				RaisePropertyChanged("CurrentCPEntity");
				// With no entity or no ContractProperty, the property changes but the draft order
				// keeps its old contract and price.
				if (currentCPEntity == null || currentCPEntity.ContractProperty == null)
				{
					return;
				}
				SetContractCode(currentCPEntity.ContractProperty.codeId);
			}
		}

		/// <summary>
		///     当前tick行情信息
		/// </summary>
		public TickDeepLevelEntity CurrentTickEntity
		{
			get
			{
				return currentTickEntity;
			}
			set
			{
				currentTickEntity = value;
				RaisePropertyChanged("CurrentTickEntity");
			}
		}

		public RelayCommand<PlaceOrderType> PlaceOrderCmd
		{
			get
			{
				return placeOrderCmd ?? (placeOrderCmd = new RelayCommand<PlaceOrderType>(PlaceOrderCmdExecute));
			}
		}

		public RelayCommand SendPlaceOrderCmd
		{
			get
			{
				return sendPlaceOrderCmd ?? (sendPlaceOrderCmd = new RelayCommand(SendPlaceOrderCmdExecute));
			}
		} 

		#endregion

		#region init

		public SimplePlaceOrderViewModel(IWindowView view)
		{
			this.view = view;
			// The data center holds this handler until Cleanup removes it, which keeps this view
			// model reachable.
			DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged += TradeAccountData_TradeAccountDataChanged;
			InitLoadData();
		}

		public override void Cleanup()
		{
			base.Cleanup();
			DataManager.Instance.DataCenter.TradeAccountData.TradeAccountDataChanged -= TradeAccountData_TradeAccountDataChanged;
		}
		#endregion

		public override void ReceiveGangedMsg(GangedMsg gangedMsg)
		{
			// Only code messages change the draft; other linked message types are ignored here.
			if (gangedMsg.GangedType == GangedType.Code)
			{
				SetContractCode(gangedMsg.ContractCodeId);
			}
		}

		/// <summary>
		/// Works on clones and then assigns PoEntity, so bindings get a new instance and a
		/// PropertyChanged. The price is the last tick price for the code, or 0 when the data
		/// center has no tick entity for it.
		/// </summary>
		private void SetContractCode(CodeID codeId)
		{
			if (string.IsNullOrEmpty(codeId.code))
			{
				return;
			}

			double orderPrice = 0;
			PlaceOrderEntity poe = PoEntity.Clone() as PlaceOrderEntity;
			poe.PO.detail.codeId = codeId;
			CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(codeId.code);
			if (CurrentTickEntity != null)
			{
				orderPrice = CurrentTickEntity.Tick.last;
			}

			PoEntity = SetPoEntityPrice(poe, orderPrice);
		}

		private void InitLoadData()
		{
			LoadTradeAccount();
		}

		/// <summary>
		/// Rounds to the contract's nPriceExponent only when the current contract has a code;
		/// otherwise the price is stored unrounded.
		/// </summary>
		private PlaceOrderEntity SetPoEntityPrice(PlaceOrderEntity poe, double orderPrice)
		{
			var pe = poe.Clone() as PlaceOrderEntity;
			if (!string.IsNullOrEmpty(CurrentCPEntity.ContractProperty.codeId.code))
			{
				orderPrice = TickDeepLevelEntity.GetRound(orderPrice, currentCPEntity.ContractProperty.nPriceExponent);
			}
			pe.PO.detail.price = orderPrice;
			return pe;
		}

		// ReSharper disable once InconsistentNaming
		private void TradeAccountData_TradeAccountDataChanged(object sender, TradeAccountArgs e)
		{

			// The event can be raised off the UI thread; BeginInvoke queues the edits on the
			// dispatcher because the collection is bound to the view.
			Application.Current.Dispatcher.BeginInvoke((Action)(() =>
			{

				bool isFind = false;
				// Accounts are matched by TradeAccount. Update swaps in the new entity and
				// re-selects it so bindings see the new instance. Any other action removes the
				// account and clears the selection if it was selected. An account with no match is
				// appended whatever the action.
				for (int i = 0; i < TradeAccountList.Count; i++)
				{
					if (TradeAccountList[i].TradeAccount.Equals(e.TradeAccountEntity.TradeAccount))
					{
						isFind = true;
						switch (e.Action)
						{
							case DataCollectionChangedAction.Update:
								TradeAccountList[i] = e.TradeAccountEntity;
								if (SelectedTradeAccount != null && SelectedTradeAccount.TradeAccount.Equals(e.TradeAccountEntity.TradeAccount))
								{
									SelectedTradeAccount = TradeAccountList[i];
								}
								break;
							default:
								TradeAccountList.Remove(TradeAccountList[i]);
								if (SelectedTradeAccount != null && SelectedTradeAccount.TradeAccount.Equals(e.TradeAccountEntity.TradeAccount))
								{
									SelectedTradeAccount = null;
								}
								break;
						}
						break;
					}
				}

				if (!isFind)
				{
					TradeAccountList.Add(e.TradeAccountEntity);
				}
			}));
		}

		private void LoadTradeAccount()
		{
			// Copies the accounts known at construction; later changes come only through
			// TradeAccountDataChanged.
			var tradeAccounts = DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList;
			for (int i = 0; i < tradeAccounts.Count; i++)
			{
				TradeAccountList.Add(tradeAccounts[i]);
			}
		}

		private void SetSelectedTradeAccounts(TradeAccountEntity accountEntity)
		{
			if (selectedTradeAccounts == null)
			{
				selectedTradeAccounts = new List<TradeAccountID>();
			}

			if (accountEntity == null)
			{
				return;
			}

			selectedTradeAccounts.Add(accountEntity.TradeAccount);
		}

		private void PlaceOrderCmdExecute(PlaceOrderType pot)
		{
			// With no account selected, a prompt is shown and nothing is sent.
			if (SelectedTradeAccount == null)
			{
				ClientMessage.ShowMessage("请选择交易账户");
				return;
			}
			CodeID codeId = PoEntity.PO.detail.codeId;
			codeId.exch = ExchangePlace.HK;  // 港股下单代码转换
			PoEntity.PO.detail.codeId = codeId;

			PoEntity.PO.tradeAcc = SelectedTradeAccount.TradeAccount;
			// Cover sets only PositionType.Close, so the direction stays whatever the draft
			// already held; other values leave direction and position type unchanged.
			switch (pot)
			{
				case PlaceOrderType.BuyOpen:
					PoEntity.PO.detail.direct = Direct.Buy;
					PoEntity.PO.detail.psType = PositionType.Open;
					break;
				case PlaceOrderType.SellOpen:
					PoEntity.PO.detail.direct = Direct.Sell;
					PoEntity.PO.detail.psType = PositionType.Open;
					break;
				case PlaceOrderType.Cover:
					PoEntity.PO.detail.psType = PositionType.Close;
					break;
			}
			RspPlaceOrderList.Clear();
			rspPlaceOrderList.Add(PoEntity);
			// Only an explicit true sends; false or null from the window sends nothing and leaves
			// the draft as filled in.
			bool? isSuccess = view.ShowWindows(ViewName.ConfirmPlaceOrder, rspPlaceOrderList, new object[] { this });
			if (isSuccess == true)
			{
				// The request goes out first, then the same PlaceOrder is recorded in OrderData as
				// a one-element list.
				DataManager.Instance.TradeCenterClr.ReqPlaceOrder(PoEntity.PO);
				DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(new List<PlaceOrder> { PoEntity.PO });
			}
		}


		/// <summary>
		/// Sends and records once per entry in RspPlaceOrderList, which PlaceOrderCmdExecute leaves
		/// holding one order, then hides the confirmation window.
		/// </summary>
		private void SendPlaceOrderCmdExecute()
		{
			foreach (var poEntity in RspPlaceOrderList)
			{
				DataManager.Instance.TradeCenterClr.ReqPlaceOrder(PoEntity.PO);
				DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(new List<PlaceOrder> { PoEntity.PO });
			}
			view.HideWindows(ViewName.ConfirmPlaceOrder);
		}
	}
}
