/*
 * View model for a futures order wizard. It extends the base place-order view model with a weight
 * per trade account, five trigger-price modes and offsets that are either fixed or a percentage.
 * Account rows are rebuilt from the data center's account list. Before the prompt runs, their
 * weights are saved back and the checked accounts are copied into selectedTradeAccounts. Picking a
 * trigger mode writes the offset onto TriggerPoEntity, maps the mode to a price type and refreshes
 * the trigger price. Sending goes to the trigger or plain path and then hides the window.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Common;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using CodeID = CppBllWrapper.CodeID;

namespace SELREREX.TradePeak.ViewModels.Futures
{
	public class PlaceOrderWizardViewModel : BasePlaceOrderViewModel
	{
		/// <summary>
		/// Each value is cast to int as an index into TriggerOffsets, so member order must match
		/// that list.
		/// </summary>
		public enum TriggerPoType
		{
			触发价,
			最新价加N,
			最新价超N,
			最高价加N,
			最低价加N,
		}

		private IWindowView windowView;
		private ObservableCollection<MenuItemEntity> quoteMenus = new ObservableCollection<MenuItemEntity>();

		public ObservableCollection<MenuItemEntity> QuoteMenus
		{
			get { return quoteMenus; }
			set { quoteMenus = value; }
		}

		private RelayCommand<object> menuItemClickCmd;
		public RelayCommand<object> MenuItemClickCmd
		{
			get { return menuItemClickCmd ?? (menuItemClickCmd = new RelayCommand<object>(MenuItemClickExecute)); }
		}

		private RelayCommand selectTradeAccCmd;
		public RelayCommand SelectTradeAccCmd
		{
			get { return selectTradeAccCmd ?? (selectTradeAccCmd = new RelayCommand(SelectTradeAccCmdExecute)); }
		}

		private RelayCommand changeOffsetTypeCmd;
		public RelayCommand ChangeOffsetTypeCmd
		{
			get { return changeOffsetTypeCmd ?? (changeOffsetTypeCmd = new RelayCommand(ChangeOffsetTypeCmdExecute)); }
		}

		private ObservableCollection<TradeAccDefMultipleEntity> tradeAccDefMultipleList;
		public ObservableCollection<TradeAccDefMultipleEntity> TradeAccDefMultipleList
		{
			get { return tradeAccDefMultipleList ?? (tradeAccDefMultipleList = new ObservableCollection<TradeAccDefMultipleEntity>()); }
			set
			{
				tradeAccDefMultipleList = value;
				this.RaisePropertyChanged(()=>TradeAccDefMultipleList);
			}
		}

		/// <summary>
		/// This is derived from SelectedPlaceOrderRuleType and raises no change itself, so callers
		/// must call RaiseMutipleEnabled when the rule type changes.
		/// </summary>
		public bool MutipleEnabled
		{
			get { return !(SelectedPlaceOrderRuleType == PlaceOrderRuleType.PrPrRateProportionEqual); }
		}

		public void RaiseMutipleEnabled()
		{
			this.RaisePropertyChanged(()=>MutipleEnabled);
		}

		private TriggerPoType selectedTriggerPoType;
		public TriggerPoType SelectedTriggerPoType
		{
			get { return selectedTriggerPoType; }
			// Every assignment, even of the same value, reruns SetupTrrigerPo and recomputes the
			// offset and the price.
			set
			{
				selectedTriggerPoType = value; 
				this.RaisePropertyChanged(()=>SelectedTriggerPoType);
				SetupTrrigerPo(selectedTriggerPoType);
			}
		}

		private bool isTriggerPo;
		public bool IsTriggerPo
		{
			get { return isTriggerPo; }
			set
			{
				isTriggerPo = value;
				this.RaisePropertyChanged(() => IsTriggerPo);
			}
		}

		private double menuOpacity;
		public double MenuOpacity
		{
			get { return menuOpacity; }
			set
			{
				menuOpacity = value;
				this.RaisePropertyChanged(()=>MenuOpacity);
			}
		}


		/// <summary>
		/// Built lazily with one entry per TriggerPoType member. Each entry starts at
		/// UsePercentOffset false and Offset 0.
		/// </summary>
		List<TriggerPoTypeValue> triggerOffsets;
		public List<TriggerPoTypeValue> TriggerOffsets
		{
			get { return triggerOffsets ?? (triggerOffsets = InitTriggerOffsets()); }
		}

		/// <summary>
		/// The view is kept so SendPlaceOrderCmdExecute can hide the window. The account rows are
		/// built here, while MenuOpacity waits for LoadSettings.
		/// </summary>
		public PlaceOrderWizardViewModel(IWindowView view) : base(view)
        {
            windowView = view;
			InitData();
        }

		private void InitData()
		{
			InitTradeAccDefMultipleData();
        }

		List<TriggerPoTypeValue> InitTriggerOffsets()
		{
			// The entry count comes from the enum, so a new member gets an entry as long as the
			// values stay 0..n-1.
			int count = Enum.GetNames(typeof(TriggerPoType)).Length;
			List<TriggerPoTypeValue> values = new List<TriggerPoTypeValue>();
			for (int i = 0; i < count; i++)
			{
				values.Add(new TriggerPoTypeValue());
			}
			return values;
		}

		public void LoadSettings()
		{
			MenuOpacity = SysGlobals.GlSysSettings.SysBaseSettings.SysGeneralSettins.GetRightButtonPoPanelOpacity();
        }

		/// <summary>
		/// Clears and refills the rows with every account checked, so earlier unchecks are lost.
		/// When setMultipleValue is false, MultipleValue keeps the entity's default.
		/// </summary>
		public void InitTradeAccDefMultipleData(bool setMultipleValue = true)
		{
			var accounts = DataManager.Instance.DataCenter.TradeAccountData.TradeAccountList;
			TradeAccDefMultipleList.Clear();
			foreach (var acc in accounts)
			{
				TradeAccountEntity tradeAccountEntity = new TradeAccountEntity(acc.TradeAccount) { IsChecked = true };
				TradeAccDefMultipleEntity entity = new TradeAccDefMultipleEntity() { TradeAccountEntity = tradeAccountEntity };
				if (setMultipleValue)
				{
					entity.MultipleValue = DataManager.Instance.TradeAccountConfig.GetUserDefineMultiple(tradeAccountEntity.TradeAccount);
                }
				TradeAccDefMultipleList.Add(entity);
            }
        }

		/// <summary>
		/// Writes every row's weight, checked or not.
		/// </summary>
		private void SaveTradeAccDefMultiple()
		{
			foreach (var entity in TradeAccDefMultipleList)
			{
				DataManager.Instance.TradeAccountConfig.SetUserDefineMultiple(entity.TradeAccountEntity.TradeAccount, entity.MultipleValue);
			}
        }

		/// <summary>
		/// Refills the inherited selectedTradeAccounts in list order and skips unchecked rows.
		/// </summary>
		private void GetCheckedTradeAccountList()
		{
			selectedTradeAccounts.Clear();
			foreach (var entity in TradeAccDefMultipleList)
			{
				if (entity.TradeAccountEntity.IsChecked)
				{
					selectedTradeAccounts.Add(entity.TradeAccountEntity.TradeAccount);
                }
			}
        }

		void SetupTrrigerPo(TriggerPoType triggerPoType)
		{
			// The offset is set before the price type, so the price below is computed with the new
			// offset.
			SetTriggerPoOffset(triggerPoType);
			switch (triggerPoType)
			{
				case TriggerPoType.触发价:
					SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.AppointPrice;
					break;
				case TriggerPoType.最新价加N:
					SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.LastPrice;
					break;
				// Shares LastPrice with the previous case; the two modes differ only in the sign
				// set by SetTriggerPoOffset.
				case TriggerPoType.最新价超N:
					SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.LastPrice;
					break;
				case TriggerPoType.最高价加N:
					SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.HighPrice;
					break;
				case TriggerPoType.最低价加N:
					SelectedPlaceOrderPriceTypeTrigger = PlaceOrderPriceType.LowPrice;
					break;
				default:
					break;
			}

			if (triggerPoType == TriggerPoType.触发价)//表示读取面板上的价格
			{
				TriggerPoEntityPrice = string.Format("{0}", TriggerPoEntity.PO.detail.direct == Direct.Long ? TriggerPoEntity.PlaceOrderDisplayPrice.TriggerBuyPrice : TriggerPoEntity.PlaceOrderDisplayPrice.TriggerSellPrice);
			}
			else
			{
				// Other modes recompute the price from the quote-based price type.
				SetPlaceOrderPrice(SelectedPlaceOrderPriceType, SelectedPlaceOrderPriceTypeTrigger);
			}
		}

		void SetTriggerPoOffset(TriggerPoType triggerPoType)
		{
			// In percent mode the fixed offset is zeroed because CalcTriggerOffsetPrice applies
			// the percentage to the price instead.
			if (TriggerOffsets[(int)triggerPoType].UsePercentOffset)
			{
				TriggerPoEntity.TriggerOffset = 0;
				return;
			}
			TriggerPoEntity.TriggerOffset = TriggerOffsets[(int)triggerPoType].Offset;
			// Example: Offset 5 gives +5 for a long PoEntity and -5 for a short one, only in this
			// mode.
			if (triggerPoType == TriggerPoType.最新价超N && PoEntity.PO.detail.direct == Direct.Short)
			{
				TriggerPoEntity.TriggerOffset *= -1;
			}
		}

		private void InitQuickPlaceOrderData()
		{
			var gangedMsg = GetGangedMsg();
			// With an empty code or no property entity, CurrentCPEntity is left as it was. The
			// account rows are rebuilt either way.
			if (!string.IsNullOrEmpty(gangedMsg.ContractCodeId.code))
			{
				var entity = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(gangedMsg.ContractCodeId.code);
				if (entity != null)
				{
					CurrentCPEntity = entity.Clone() as ContractPropertyEntity;
				}
			}
			InitTradeAccDefMultipleData();
        }

		protected override void CalcTriggerOffsetPrice(ref PlaceOrderEntity triggerPoe, ContractPropertyEntity cpe, bool useDisplayPrice = false)
		{
			base.CalcTriggerOffsetPrice(ref triggerPoe, cpe, useDisplayPrice);
			// The base result stands unless percent mode is on. Then the price is reset from the
			// tick and scaled: 4000 with Offset 2 gives 4000 × 1.02 = 4080. Dividing by 100.0
			// keeps the 0.02 from integer truncation.
			if (TriggerOffsets[(int) SelectedTriggerPoType].UsePercentOffset)
			{
				SetGangedPlaceOrderPrice(ref triggerPoe, SelectedPlaceOrderPriceTypeTrigger, CurrentTickEntity);
				double price = triggerPoe.PO.detail.price;
				price = price* (1+TriggerOffsets[(int)SelectedTriggerPoType].Offset/100.0);
				triggerPoe = SetPoEntityPrice(triggerPoe, price);
			}
        }

		private void ChangeOffsetTypeCmdExecute()
		{
			SetupTrrigerPo(SelectedTriggerPoType);
        }

		protected override void ChangeTriggerOrderOffsetCmdExecute()
		{
			// The offset is refreshed first so the base command sees the current TriggerOffset.
			SetTriggerPoOffset(SelectedTriggerPoType);
			base.ChangeTriggerOrderOffsetCmdExecute();
		}

		protected override void PromptPlaceOrderCmdExecute(string direct)
		{
			// Saving and gathering accounts come first, so both prompt paths see the current
			// weights and selection.
			SaveTradeAccDefMultiple();
			GetCheckedTradeAccountList();
			if (IsTriggerPo)
			{
				PromptTriggerPlaceOrderCmdExecute(direct);
				return;
			}
			base.PromptPlaceOrderCmdExecute(direct);
		}

		protected override void SendPlaceOrderCmdExecute()
		{
			if (IsTriggerPo)
			{
				SendTriggerPlaceOrderCmdExecute();
			}
			else
			{
				base.SendPlaceOrderCmdExecute();
			}
			// Runs after either send path.
			windowView.HideWindows(ViewName.None);
		}


		void MenuItemClickExecute(object parameters)
		{
			// Formatting turns a null parameter into an empty string, which falls to default. Only
			// the two captions below reload the contract and the account rows.
			var view = string.Format("{0}", parameters);
			switch (view)
			{
				case "即时下单":
				case "触发单":
					InitQuickPlaceOrderData();
					break;
				default:
					break;
			}
		}

		private void SelectTradeAccCmdExecute()
		{
            
		}
	}

	/// <summary>
	/// One entry per trigger mode. Offset is read as a whole percent when UsePercentOffset is set,
	/// otherwise as a fixed offset.
	/// </summary>
	public class TriggerPoTypeValue : ObservableEntity
	{
		bool usePercentOffset;
		int offset;

		public bool UsePercentOffset
		{
			get { return usePercentOffset; }
			set
			{
				usePercentOffset = value;
				RaisePropertyChanged("UsePercentOffset");
			}
		}

		public int Offset
		{
			get { return offset; }
			set
			{
				offset = value; 
				RaisePropertyChanged("Offset");
			}
		}
	}
}
