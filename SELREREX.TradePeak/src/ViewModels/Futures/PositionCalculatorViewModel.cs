/*
 * Backs a position calculator for the last contract in a chosen code list. It shows that
 * contract's latest deep-level tick and contract properties, and offers two input modes: by lot
 * count or by leverage. The constructor loads both entities and subscribes to deep-level market
 * data changes, each change reloads them for the last code, and Cleanup unsubscribes. The two mode
 * commands only set the rule type and reset the inputs and MarketValue; this class performs no
 * calculation itself.
 */
using System.Collections.Generic;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SELREREX.TradePeak.Converter;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.TradePeak.Service;
using SELREREX.TradePeak.Service.Futures;
namespace SELREREX.TradePeak.ViewModels.Futures
{
    public class PositionCalculatorViewModel : BaseGangedViewModel
    {
        /// <summary>
        /// The rule type switches between NUM and LEVER through the two commands.
        /// </summary>
        public CalculatorRule currentPlaceOrderRule = new CalculatorRule();
        /// <summary>
        /// 已选合约列表
        /// </summary>
        List<CppBllWrapper.CodeID> ChoiseCodeList;
        /// <summary>
        ///市值
        /// </summary>
        private double marketValue;
        /// <summary>
        /// Tick实体
        /// </summary>
        private TickDeepLevelEntity currentTickEntity;
        /// <summary>
        /// 合约属性实体
        /// </summary>
        private ContractPropertyEntity currentContractPropertyEntity;
        /// <summary>
        /// 按手数计算
        /// </summary>
        private RelayCommand numToLeverCmd;
        /// <summary>
        /// 按杠杆计算
        /// </summary>
        private RelayCommand leverToNumCmd;
        /// <summary>
        /// 计算器手数
        /// </summary>
        private CalculatorEntity positionCalculatorEntity = new CalculatorEntity();

        /// <summary>
        /// Both mode commands reset this to 0.
        /// </summary>
        public double MarketValue
        {
            get { return marketValue; }
            set
            {
                marketValue = value;
                this.RaisePropertyChanged("MarketValue");
            }
        }

        /// <summary>
        /// 获取合约最新属性
        /// </summary>
        public TickDeepLevelEntity CurrentTickEntity
        {
            get { return currentTickEntity; }
            set
            {
                currentTickEntity = value;
                this.RaisePropertyChanged("CurrentTickEntity");
            }
        }
        /// <summary>
        /// 合约属性
        /// </summary>
        public ContractPropertyEntity CurrentContractPropertyEntity
        {
            get { return currentContractPropertyEntity; }
            set
            {
                currentContractPropertyEntity = value;
                this.RaisePropertyChanged("CurrentContractPropertyEntity");
            }
        }
        /// <summary>
        /// 计算器
        /// </summary>
        public CalculatorEntity PositionCalculatorEntity
        {
            get { return positionCalculatorEntity; }
            set
            {
                positionCalculatorEntity = value;
                this.RaisePropertyChanged("PositionCalculatorEntity");
            }
        }

        /// <summary>
        /// 按手数计算
        /// </summary>
        public RelayCommand NumToLeverCmd
        {
            get
            {
                return this.numToLeverCmd ?? (this.numToLeverCmd = new RelayCommand(this.NumToLeverCmdExecute));
            }
        }

        /// <summary>
        /// 按杠杆计算
        /// </summary>
        public RelayCommand LeverToNumCmd
        {
            get
            {
                return this.leverToNumCmd ?? (this.leverToNumCmd = new RelayCommand(this.LeverToNumCmdExecute));
            }
        }

        public PositionCalculatorViewModel(List<CppBllWrapper.CodeID> codeidList)
        {
            // The list is kept by reference, and its last element picks the contract, so it must
            // hold at least one code at this point. The change handler reads the last element
            // again, so codes appended to the same list later change which contract is shown.
            ChoiseCodeList = codeidList;
            CppBllWrapper.CodeID code = new CppBllWrapper.CodeID();
            code = ChoiseCodeList[ChoiseCodeList.Count - 1];
            CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(code.code);
            CurrentContractPropertyEntity = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(code.code);
            // Cleanup must run to detach this handler from the shared market data. Otherwise the
            // shared data keeps this instance alive.
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged += MarketDataDeepLevelData_DataDeepLevelDataChanged;
        }
        public override void Cleanup()
        {
            base.Cleanup();
            DataManager.Instance.DataCenter.MarketDataDeepLevelData.DataDeepLevelDataChanged -= MarketDataDeepLevelData_DataDeepLevelDataChanged;
        }

        private void MarketDataDeepLevelData_DataDeepLevelDataChanged(object sender, DataDeepLevelDataArgs e)
        {
            // Any deep-level change reloads both entities for the last chosen code, because the
            // event args are not checked. An empty code list leaves the current values in place.
            if (ChoiseCodeList.Count == 0)
            {
                return;
            }
            CppBllWrapper.CodeID code = new CppBllWrapper.CodeID();
            code = ChoiseCodeList[ChoiseCodeList.Count - 1];
            CurrentTickEntity = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(code.code);
            CurrentContractPropertyEntity = DataManager.Instance.DataCenter.ContractPropertyData.GetContractPropertyEntity(code.code);
        }
        /// <summary>
        /// 按数量计算
        /// </summary>
        private void NumToLeverCmdExecute()
        {
            // Number mode: lots start at 1 and leverage at 0, both formatted with "f3" in the
            // current culture, for example "1.000" and "0.000".
            currentPlaceOrderRule.type = CalculatorRuleType.NUM;
            PositionCalculatorEntity.Number = 1.ToString("f3");
            PositionCalculatorEntity.Lever = 0.ToString("f3");
            MarketValue = 0;
        }
        /// <summary>
        /// 按杠杆计算
        /// </summary>
        private void LeverToNumCmdExecute()
        {
            // Leverage mode mirrors number mode, setting lots to "0.000" and leverage to "1.000".
            currentPlaceOrderRule.type = CalculatorRuleType.LEVER;
            PositionCalculatorEntity.Number = 0.ToString("f3");
            PositionCalculatorEntity.Lever = 1.ToString("f3");
            MarketValue = 0;
        }
    }
}
