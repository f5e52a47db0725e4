using System;
using CppBllWrapper;
using SELREREX.TradePeak.Entity;
using System.Collections.Generic;

namespace SELREREX.TradePeak.Service
{
    /// <summary>
    /// 交易中心用户索引
    /// </summary>
    public class TradeUserIndexArgs : EventArgs
    {
        /// <summary>
        /// 登录用户ID
        /// </summary>
        public InterLoginId LogUserId { get; set; }
    }

    /// <summary>
    /// 帐户列表
    /// </summary>
    public class TradeAccountArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 当前修改的帐户信息
        /// </summary>
        public TradeAccountEntity TradeAccountEntity { get; set; }

        /// <summary>
        /// 登录所维护的帐户列表
        /// 例如：减少时，仍旧返回删除前列表
        /// </summary>
        public List<TradeAccountEntity> TradeAccountList { get; set; }
    }

    /// <summary>
    /// 资金信息
    /// </summary>
    public class CapitalDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 当前修改的资金信息
        /// </summary>
        public CapitalEntity CapitalEntity { get; set; }

        /// <summary>
        /// 登录所维护的资金列表
        /// 例如：减少时，仍旧返回删除前列表
        /// </summary>
        public List<CapitalEntity> CapitalEntityList { get; set; }
    }

    /// <summary>
    /// 持仓信息
    /// </summary>
    public class PositionSizeDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 当前修改的持仓信息
        /// </summary>
        public PositionSizeEntity PsEntity { get; set; }

        /// <summary>
        /// 登录所维护的持仓列表
        /// 例如：减少时，仍旧返回删除前列表
        /// </summary>
        public List<PositionSizeEntity> PSEntityList { get; set; }
    }

    /// <summary>
    /// 报单数据
    /// </summary>
    public class OrderDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 报单信息序列
        /// </summary>
        public List<OrderEntity> OrderEntityList { get; set; }

        /// <summary>
        /// 改动的报单
        /// </summary>
        public List<OrderEntity> ChangedOEList { get; set; }

    }

    /// <summary>
    /// 成交数据
    /// </summary>
    public class TradeDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 成交信息序列
        /// </summary>
        public List<TradeEntity> TradeEntityList { get; set; }

        /// <summary>
        /// 改动的成交
        /// </summary>
        public List<TradeEntity> ChangedTEList { get; set; }

    }

    /// <summary>
    /// 合约数据
    /// </summary>
    public class ContractPropertyArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 合约列表
        /// </summary>
        public List<ContractPropertyEntity> ContractPropertyList { get; set; }
    }

    /// <summary>
    /// 绑定银行数据
    /// </summary>
    public class BankInfoDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 银行数据
        /// </summary>
        public BankInfoEntity BankInfoEntity { get; set; }

        /// <summary>
        /// 绑定银行数据列表
        /// </summary>
        public List<BankInfoEntity> BankInfoEntityList { get; set; }
    }

    /// <summary>
    /// 数据深度序列
    /// </summary>
    public class DataDeepLevelDataArgs : EventArgs
    {
        /// <summary>
        /// Depth entries for one market data update; this args type carries no change action or
        /// login, only the list.
        /// </summary>
        public List<TickDeepLevelEntity> TickEntitys { get; set; }
    }

    /// <summary>
    /// K线
    /// </summary>
    public class KLineDataArgs : EventArgs
    {
        /// <summary>
        /// The K-line entity is given at construction; the property stays settable afterwards.
        /// </summary>
        public KLineDataArgs(KLineEntity klineEntity)
        {
            this.KLineEntity = klineEntity;
        }
        /// <summary>
        /// Handlers receive the same entity object that was passed to the constructor, not a copy
        /// made here.
        /// </summary>
        public KLineEntity KLineEntity { get; set; }
    }

    /// <summary>
    /// 条件单
    /// </summary>
    public class ConditionOrderDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 条件单实体
        /// </summary>
        public ConditionOrderEntity CoEntity { get; set; }

        /// <summary>
        /// 条件单集合
        /// </summary>
        public List<ConditionOrderEntity> CoEntityList { get; set; }
    }

    /// <summary>
    /// 监控项数据
    /// </summary>
    public class MonitorItemDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 监控项实体
        /// </summary>
        public MonitorItemEntity MonitorItemEntity { get; set; }

        /// <summary>
        /// 监控项集合
        /// </summary>
        public List<MonitorItemEntity> MonitorItemEntityList { get; set; }
    }

    /// <summary> 
    /// 自动交易参数事件
    /// </summary>
    public class ModelTradingDataArgs : EventArgs
    {
        /// <summary>
        /// 改变类型（增删改）
        /// </summary>
        public DataCollectionChangedAction Action { get; set; }

        /// <summary>
        /// 自动交易参数实体
        /// </summary>
        public ModelTradingDataEntity ModelTradingDataEntity { get; set; }

        /// <summary>
        /// 自动交易参数集合
        /// </summary>
        public List<ModelTradingDataEntity> ModelTradingDataEntityList { get; set; }

    }


    /// <summary>
    /// Carries only the login identifier, so handlers must look up any other user data themselves.
    /// </summary>
    public class TradeUserDataArgs : EventArgs
    {
        /// <summary>
        /// 登陆凭证
        /// </summary>
        public InterLoginId InterLoginId { get; set; }
    }


}
