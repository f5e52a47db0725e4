/*
 * Shows the trade list from the data center, narrowed by up to four filters: a chosen account, the
 * accounts in the current linked message, a capital account ID and a contract category. Trade
 * change and delete events are applied on the UI thread. Changes are applied in place, through the
 * same filter, and the newest trade is tagged and scrolled into view. GetTradeCapitalAccount and
 * GetTradeCategoryList build the choice lists from the current trades, each with a leading "全部"
 * (all) entry. Choosing an entry through the filter commands sets CurSelCapital or CurSelcategory
 * and rebuilds the whole list through FilterData. Cleanup removes both event subscriptions.
 */
using System;
using System.Collections.Generic;

using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CppBllWrapper;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Service;


using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.ViewModels.Futures
{
	public class TradeListViewModel : BaseGangedViewModel
	{
		#region field

		private IDataList view;

		/// <summary>
		/// When non-null, only trades whose tradeAcc equals this entity's TradeAccount pass the
		/// filter; null puts no limit on accounts.
		/// </summary>
		public TradeAccountInfo ChoseTradeAccountInfo;

		private LockableCollection<TradeEntity> tradeEntityList;

		private ObservableCollection<string> capitalTradeList;

		private ObservableCollection<CategoryEntity> categorylTradeList;

		private RelayCommand<string> filterTradeCapitalCmd;

		private RelayCommand<CategoryEntity> filterTradeCategoryCmd; 

        #endregion

		#region property

        /// <summary>
        ///     交易信息列表
        /// </summary>
        public LockableCollection<TradeEntity> TradeEntityList
        {
            get
            {
                // On first read the list is loaded and then FilterData replaces the field through
                // the setter, so the caller gets the filtered collection.
                if (tradeEntityList == null)
                {
                    tradeEntityList = LoadTradeData();
                    FilterData();
                }
                return tradeEntityList;
            }
            set
            {
                tradeEntityList = value;
                RaisePropertyChanged("TradeEntityList");
            }
        }

        public ObservableCollection<string> CapitalTradeList
        {
            get
            {
                return capitalTradeList ?? (capitalTradeList = new ObservableCollection<string>());
            }
            set
            {
                capitalTradeList = value;
                RaisePropertyChanged("CapitalTradeList");
            }
        }

		public ObservableCollection<CategoryEntity> CategorylTradeList
		{
			get
			{
				return categorylTradeList ?? (categorylTradeList = new ObservableCollection<CategoryEntity>());
			}
			set
			{
				categorylTradeList = value;
				RaisePropertyChanged("CategorylTradeList");
			}
		}

		public RelayCommand<string> FilterTradeCapitalCmd
		{
			get
			{
				return filterTradeCapitalCmd ?? (filterTradeCapitalCmd = new RelayCommand<string>(FilterTradeCapitalCmdExecute));
			}
		}

		public RelayCommand<CategoryEntity> FilterTradeCategoryCmd
		{
			get
			{
				return filterTradeCategoryCmd ?? (filterTradeCategoryCmd = new RelayCommand<CategoryEntity>(FilterTradeCategoryCmdExecute));
			}
		}
		
		#endregion

		/// <summary> 当前资金账户</summary>
		public string CurSelCapital = String.Empty;

		/// <summary>
		/// Empty means no category filter; otherwise it is compared with GetCodeType of each
		/// trade's code.
		/// </summary>
		public string CurSelcategory = String.Empty;
        #region init

        public TradeListViewModel(IDataList view)
        {
            this.view = view;
            // Both handlers stay registered until Cleanup; without it the data center keeps
            // calling into this instance.
            DataManager.Instance.DataCenter.TradeData.TradeDataChanged += TradeData_TradeDataChanged;
            DataManager.Instance.DataCenter.TradeData.TradeDataDeleted += TradeData_TradeDataDeleted;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            DataManager.Instance.DataCenter.TradeData.TradeDataChanged -= TradeData_TradeDataChanged;
            DataManager.Instance.DataCenter.TradeData.TradeDataDeleted -= TradeData_TradeDataDeleted;
        } 
        #endregion

        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            // A change of linked trade accounts alters what FilterHandler accepts, so the list is
            // rebuilt; other message types are ignored.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                FilterData();
            }
        }

        #region load data

        private LockableCollection<TradeEntity> LoadTradeData()
        {
            // Each call builds a new LockableCollection from the data center's current list, so
            // callers can remove items from it freely.
            var lstte = new LockableCollection<TradeEntity>();
            lstte.Assign(DataManager.Instance.DataCenter.TradeData.TradeEntityList);
            return lstte;
        }
        #endregion

        #region refresh data

        private void TradeData_TradeDataChanged(object sender, TradeDataArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // A Remove action deletes matching rows; any other action updates or inserts them.
                RefreshTradeData(e.ChangedTEList, e.Action == DataCollectionChangedAction.Remove);
            }));
        }

        private void TradeData_TradeDataDeleted(object sender, TradeUserIndexArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                DeleteTradeData(e.LogUserId);

            }));
        }
        /// <summary>
        /// Runs inside BeginUpdate/EndUpdate as one batch. A matched trade is removed when the
        /// action is Remove or it now fails the filter; otherwise its Trade is replaced. An
        /// unmatched trade is inserted at index 0 only if it passes. Example: a new trade for
        /// capital B arrives while CurSelCapital is A; FilterHandler is false, so it is not
        /// inserted.
        /// </summary>
        private void RefreshTradeData(List<TradeEntity> teList, bool isRemove)
        {
            bool isFilter = false, isContainer = false;
            TradeEntityList.BeginUpdate();
            foreach (TradeEntity te in teList)
            {
                isFilter = FilterHandler(te);
                isContainer = false;
                for (int i = 0; i < TradeEntityList.Count; i++)
                {
					// Clears the tag on each row scanned before a match; the loop stops at the
					// match, so later rows keep their tag.
					TradeEntityList[i].IsTag = false;
					if (TradeEntityList[i].Trade.Identical(te.Trade))
                    {
                        if (isRemove || !isFilter)
                        {
                            TradeEntityList.Remove(TradeEntityList[i]);
                        }
                        else
                        {
							TradeEntityList[i].Trade = te.Trade;
                        }
                        isContainer = true;
                        break;
                    }
                }

                if (!isContainer)
                {
                    if (isFilter)
                    {
                        TradeEntityList.Insert(0, te);
                    }
                }
            }
            TradeEntityList.EndUpdate();

			// The last trade in the batch gets IsTag and the grid scrolls to it.
			TradeEntity tradeEntity = teList.LastOrDefault();

			if (tradeEntity != null)
			{
				tradeEntity.IsTag = true;
				view.ScrollGridToDataRow(tradeEntity);
			}
        }

        /// <summary>
        /// Drops every row whose trade user accountIndex equals the given login; the i-- after
        /// RemoveAt re-checks the item that shifted into slot i.
        /// </summary>
        private void DeleteTradeData(InterLoginId loginId)
        {
            for (int i = 0; i < tradeEntityList.Count; i++)
            {
                TradeEntity te = tradeEntityList[i];
                if (te.TradeUser.TradeUser.accountIndex.Equals(loginId))
                {
                    tradeEntityList.RemoveAt(i--);
                }
            }
        }
        #endregion

        #region filter

        /// <summary>
        /// Filters a fresh copy and assigns it through the setter, so the grid rebinds to a new
        /// collection rather than seeing item removals.
        /// </summary>
        private void FilterData()
        {
            LockableCollection<TradeEntity> lstte = LoadTradeData();
            for (int i = 0; i < lstte.Count; i++)
            {
                if (!FilterHandler(lstte[i]))
                {
                    lstte.RemoveAt(i--);
                }
            }
            TradeEntityList = lstte;
        }

        /// <summary>
        /// Checks run in order: chosen account, linked accounts, capital ID, category. It returns
        /// false at the first check that fails. Example: with CurSelCapital "A", a trade on tradeId
        /// "B" that passes both account checks is rejected at the capital step.
        /// </summary>
        private bool FilterHandler(object oe)
        {
            bool flag = true;
            GangedMsg gangedMsg = GetGangedMsg();
            TradeEntity teEntity = (TradeEntity)oe;
            flag = flag && FilterByChoseTradeAccountInfo(teEntity);
            if (!flag)
            {
                return flag;
            }

            // A message whose TradeAccounts is null skips this check. An empty list rejects every
            // trade, since Any returns false.
            if (gangedMsg != null && gangedMsg.TradeAccounts != null)
            {
                flag = gangedMsg.TradeAccounts.Any(o => o.TradeAccount.Equals(teEntity.Trade.tradeAcc));

                if (!flag)
                {
                    return flag;
                }
            }

			if (!string.IsNullOrEmpty(CurSelCapital))
			{
				flag = flag && teEntity.Trade.tradeAcc.tradeId == CurSelCapital;

				if (!flag)
				{
					return flag;
				}
			}

			if (!string.IsNullOrEmpty(CurSelcategory))
			{
				string codeType = ContractPropertyEntity.GetCodeType(teEntity.Trade.codeId.code);

				flag = flag && codeType == CurSelcategory;
			}
            return flag;
        }

        /// <summary>
        /// Returns true when no account is chosen, so this check passes everything by default.
        /// </summary>
        private bool FilterByChoseTradeAccountInfo(TradeEntity tradeEntity)
        {
            bool isFilter = true;
            if (ChoseTradeAccountInfo==null)
            {
                return isFilter;
            }
            if (!ChoseTradeAccountInfo.TradeAccountEntity.TradeAccount.Equals(tradeEntity.Trade.tradeAcc))
            {
                isFilter = false;
            }
            return isFilter;
        }
        #endregion

        /// <summary>
        /// Runs the base zoom, then tells the list view to zoom.
        /// </summary>
        protected override void ZoomWindow()
        {
            base.ZoomWindow();
            view.ZoomWindow(true);
        }

        private ObservableCollection<PositionSizeEntity> LoadPositionSizeList()
        {
            return new ObservableCollection<PositionSizeEntity>(DataManager.Instance.DataCenter.PsData.PositionList);
        }


		/// <summary>
		/// Ensures a "全部" entry exists, inserting it at index 0 when missing. It then appends each
		/// new non-empty tradeId in trade order and finally drops entries that match no loaded
		/// trade. Example: [全部, X] with trades on A, A, B becomes [全部, X, A, B], then [全部, A, B].
		/// With no trades it returns before pruning, so old entries stay.
		/// </summary>
		public void GetTradeCapitalAccount()
		{
			if (CapitalTradeList == null)
			{
				CapitalTradeList = new ObservableCollection<string>();

				CapitalTradeList.Add("全部");
			}
			else
			{
				var tCAList = from item in CapitalTradeList where item.Trim() == "全部" select item;
				if (tCAList == null || tCAList.Count() <= 0)
				{
					CapitalTradeList.Insert(0, "全部");
				}
			}

			var tEList = LoadTradeData();

			if (tEList == null || tEList.Count <= 0)
			{
				return;
			}

			foreach (var ps in tEList)
			{
				if (!string.IsNullOrEmpty(ps.Trade.tradeAcc.tradeId))
				{
					var tItems = from item in CapitalTradeList where item == ps.Trade.tradeAcc.tradeId select item;
					if (tItems == null || tItems.Count() <= 0)
					{
						CapitalTradeList.Add(ps.Trade.tradeAcc.tradeId);
					}
				}
			}

			// Walks backwards so RemoveAt does not shift entries not yet visited; "全部" is always
			// kept.
			for (int i = CapitalTradeList.Count - 1; i >= 0; i--)
			{
				bool isFind = false;
				foreach (var tre in tEList)
				{
					string codeType = ContractPropertyEntity.GetCodeType(tre.Trade.codeId.code);
					if (CapitalTradeList[i] == tre.Trade.tradeAcc.tradeId || CapitalTradeList[i].Trim() == "全部")
					{
						isFind = true;
						break;
					}
				}

				if (!isFind)
				{
					CapitalTradeList.RemoveAt(i);
				}
			}
		}

		/// <summary>
		/// Same pattern as the capital list, with the all entry marked by an empty CategoryID. A
		/// trade's category is added only if GetCategoryList contains it. If that list is null or
		/// empty, nothing changes.
		/// </summary>
		public void GetTradeCategoryList()
		{
			List<CategoryEntity> cList = ContractPropertyData.GetCategoryList();
			if (cList == null || cList.Count <= 0)
			{
				return;
			}

			if (CategorylTradeList == null)
			{
				CategorylTradeList = new ObservableCollection<CategoryEntity>();
				CategorylTradeList.Add(new CategoryEntity { CategoryID = String.Empty, Category = "全部" });
			}
			else
			{
				var tCList = from item in CategorylTradeList where item.CategoryID.Trim() == String.Empty select item;

				if (tCList == null || tCList.Count() <= 0)
				{
					CategorylTradeList.Insert(0, new CategoryEntity() { CategoryID = String.Empty, Category = "全部" });
				}
			}

			var tEList = LoadTradeData();
			if (tEList == null || tEList.Count <= 0)
			{
				return;
			}

			foreach (var ps in tEList)
			{
				string codeType = ContractPropertyEntity.GetCodeType(ps.Trade.codeId.code);
				if (!string.IsNullOrEmpty(codeType))
				{
					var tItems = from item in CategorylTradeList where item.CategoryID == codeType select item;
					if (tItems == null || tItems.Count() <= 0)
					{
						var lc = cList.Where(item => item.CategoryID == codeType);
						if (lc != null && lc.Count() > 0)
						{
							CategorylTradeList.Add(lc.FirstOrDefault());
						}
					}
				}
			}

			{
				for (int i = CategorylTradeList.Count - 1; i >= 0; i--)
				{
					bool isFind = false;
					foreach (var tre in tEList)
					{
						string codeType = ContractPropertyEntity.GetCodeType(tre.Trade.codeId.code);
						// Entries with an empty CategoryID are kept whether or not any trade
						// matches.
						if (CategorylTradeList[i].CategoryID == codeType || string.IsNullOrEmpty(CategorylTradeList[i].CategoryID) )
						{
							isFind = true;
							break;
						}
					}

					if (!isFind)
					{
						CategorylTradeList.RemoveAt(i);
					}
				}
			}
		}

		private void FilterTradeCapitalCmdExecute(string ca)
		{
			// "全部" maps to an empty string, which turns off the capital filter.
			CurSelCapital = ca == "全部" ? String.Empty : ca;
			FilterData();
		}

		private void FilterTradeCategoryCmdExecute(CategoryEntity obj)
		{
			// A null selection is ignored; the all entry's empty CategoryID turns off the category
			// filter.
			if (obj == null)
			{
				return;
			}
			CurSelcategory = obj.CategoryID;
			FilterData();
		}
	}
}
