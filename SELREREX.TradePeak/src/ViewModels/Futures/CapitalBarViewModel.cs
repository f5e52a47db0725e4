/*
 * Shows one capital figure summed over the trade accounts chosen through linkage messages. The
 * account set comes from the base class's current message at construction and from
 * ReceiveGangedMsg afterwards. Each change of account set, and every capital event, recomputes the
 * total from the data centre, and Cleanup detaches that event.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class CapitalBarViewModel : BaseGangedViewModel
    {
        private CapitalEntity capitalEntity;
        private List<TradeAccountEntity> selectedTradeAccList;


        /// <summary>
        ///     资金账户实体层类
        /// </summary>
        public CapitalEntity CapitalEntity
        {
            get { return capitalEntity; }
            set
            {
                capitalEntity = value;
                RaisePropertyChanged(() => CapitalEntity);
            }
        }

        /// <summary>
        ///     已选中的交易账户列表
        /// </summary>
        public List<TradeAccountEntity> SelectedTradeAccList
        {
            get { return selectedTradeAccList ?? (selectedTradeAccList = new List<TradeAccountEntity>()); }
            set
            {
                selectedTradeAccList = value;
                RaisePropertyChanged(() => SelectedTradeAccList);
            }
        }

        public CapitalBarViewModel()
        {
            LoadInitData();
            DataManager.Instance.DataCenter.CapitalData.CapitalDataChanged += CapitalData_CapitalDataChanged;
        }

        public override void Cleanup()
        {
            base.Cleanup();

            DataManager.Instance.DataCenter.CapitalData.CapitalDataChanged -= CapitalData_CapitalDataChanged;
        }

        public override void ReceiveGangedMsg(GangedMsg gangedMsg)
        {
            ApplyGangedMsg(gangedMsg);
        }

        /// <summary>
        ///     自由联动
        /// </summary>
        /// <param name="gangedMsg"></param>
        private void ApplyGangedMsg(GangedMsg gangedMsg)
        {
            // Only trade-account messages change the selection; other message types are ignored.
            if (gangedMsg.GangedType == GangedType.TradeAccount)
            {
                SetTradeAccounts(gangedMsg.TradeAccounts);
            }
        }

        private void LoadInitData()
        {
            ApplyGangedMsg(GetGangedMsg());
            // Computed after the selection is applied, since the total depends on it.
            CapitalEntity = LoadCapitalData();   
        }


        /// <summary>
        ///     装载资金数据
        /// </summary>
        private CapitalEntity LoadCapitalData()
        {
            // The first account that has capital data is cloned and the rest are added onto it;
            // accounts without data are skipped. For accounts A, B and C with no data for B, the
            // result is A's clone plus C. With no data at all the result is null.
            CapitalEntity capitalEntity = null;

            foreach (TradeAccountEntity tradeAccountEntity in SelectedTradeAccList)
            {
                var ceTemp = DataManager.Instance.DataCenter.CapitalData.GetCapitalEntity(tradeAccountEntity.TradeAccount);
                if (ceTemp == null)
                    continue;
                if (capitalEntity == null) //资金合计已选账户中的第一个账户信息
                {
                    capitalEntity = ceTemp.Clone() as CapitalEntity;
                }
                else
                {
                    capitalEntity.AddUpCapital(ceTemp.Capital);
                }
            }

            return capitalEntity;
        }

        private void SetTradeAccounts(IEnumerable<TradeAccountEntity> tradeAccountList)
        {
            // A null list leaves both the selection and the total unchanged.
            if (tradeAccountList == null)
                return;
            SelectedTradeAccList.Clear();
            SelectedTradeAccList.AddRange(tradeAccountList);
            CapitalEntity = LoadCapitalData();
        }

        private void CapitalData_CapitalDataChanged(object sender, CapitalDataArgs e)
        {
            // Any capital change recomputes the whole total, whichever account it came from.
            CapitalEntity = LoadCapitalData();
        }
    }
}
