namespace SELREREX.TradePeak.Entity
{
    /// <summary>
    /// 条件类型
    /// </summary>
    public enum ConditionID
    {
        ///<summary>
        /// 平仓条件/浮动止盈
        ///</summary>
        Cover_LJZY,

        ///<summary>
        /// 平仓条件/定时止盈
        ///</summary>
        Cover_DSZY,

        ///<summary>
        /// 平仓条件/定时止损
        ///</summary>
        Cover_DSZS,

        ///<summary>
        /// 平仓条件/该自由盈损止损
        ///</summary>
        Cover_GZZYZS,

        ///<summary>
        /// 平仓条件/最大价格
        ///</summary>
        Cover_ZDJG,

        ///<summary>
        /// 平仓条件/最新价
        ///</summary>
        Cover_ZXJ,

        ///<summary>
        /// 平仓条件/最高价
        ///</summary>
        Cover_ZGJ,

        ///<summary>
        /// 平仓条件/最低价
        ///</summary>
        Cover_ZDJ,

        ///<summary>
        /// 平仓条件/均价
        ///</summary>
        Cover_RJJ,

        ///<summary>
        /// 平仓条件/当日开盘价
        ///</summary>
        Cover_DRKPJ,

        ///<summary>
        /// 平仓条件/功点回落
        ///</summary>
        Cover_GDHL,

        ///<summary>
        /// 平仓条件/等待时间
        ///</summary>
        Cover_DDSZ,

        ///<summary>
        /// 平仓条件/任选I时段持续
        ///</summary>
        Cover_RNSDSZ,

        ///<summary>
        /// 平仓条件/任选I时段相对
        ///</summary>
        Cover_RNSDXD,

        ///<summary>
        /// 平仓条件/时间
        ///</summary>
        Cover_SJ,

        ///<summary>
        /// 平仓条件/反向点
        ///</summary>
        Cover_FXD,

        ///<summary>
        /// 平仓条件/到达区域
        ///</summary>
        Cover_DTQY,

        ///<summary>
        /// 平仓追加条件/最大价格
        ///</summary>
        CoverAdd_ZDJG,

        ///<summary>
        /// 平仓追加条件/最新价
        ///</summary>
        CoverAdd_ZXJ,

        ///<summary>
        /// 平仓追加条件/最高价
        ///</summary>
        CoverAdd_ZGJ,

        ///<summary>
        /// 平仓追加条件/最低价
        ///</summary>
        CoverAdd_ZDJ,

        ///<summary>
        /// 平仓追加条件/均价
        ///</summary>
        CoverAdd_RJJ,

        ///<summary>
        /// 平仓追加条件/当日开盘价
        ///</summary>
        CoverAdd_DRKPJ,

        ///<summary>
        /// 平仓追加条件/功点回落
        ///</summary>
        CoverAdd_GDHL,

        ///<summary>
        /// 平仓追加条件/等待时间
        ///</summary>
        CoverAdd_DDSZ,

        ///<summary>
        /// 平仓追加条件/任选I时段持续
        ///</summary>
        CoverAdd_RNSDSZ,

        ///<summary>
        /// 平仓追加条件/任选I时段相对
        ///</summary>
        CoverAdd_RNSDXD,

        ///<summary>
        /// 平仓追加条件/时间
        ///</summary>
        CoverAdd_SJ,

        ///<summary>
        /// 平仓追加条件/反向点
        ///</summary>
        CoverAdd_FXD,

        ///<summary>
        /// 平仓追加条件/到达区域
        ///</summary>
        CoverAdd_DTQY,

        ///<summary>
        /// 开仓条件/最大价格
        ///</summary>
        Open_ZDJG,

        ///<summary>
        /// 开仓条件/最新价
        ///</summary>
        Open_ZXJ,

        ///<summary>
        /// 开仓条件/最高价
        ///</summary>
        Open_ZGJ,

        ///<summary>
        /// 开仓条件/最低价
        ///</summary>
        Open_ZDJ,

        ///<summary>
        /// 开仓条件/均价
        ///</summary>
        Open_RJJ,

        ///<summary>
        /// 开仓条件/当日开盘价
        ///</summary>
        Open_DRKPJ,

        ///<summary>
        /// 开仓条件/功点回落
        ///</summary>
        Open_GDHL,

        ///<summary>
        /// 开仓条件/等待时间
        ///</summary>
        Open_DDSZ,

        ///<summary>
        /// 开仓条件/任选I时段持续
        ///</summary>
        Open_RNSDSZ,

        ///<summary>
        /// 开仓条件/任选I时段相对
        ///</summary>
        Open_RNSDXD,

        ///<summary>
        /// 开仓条件/时间
        ///</summary>
        Open_SJ,

        ///<summary>
        /// 开仓条件/反向点
        ///</summary>
        Open_FXD,

        ///<summary>
        /// 开仓条件/到达区域
        ///</summary>
        Open_DTQY,

        ///<summary>
        /// 开仓追加条件/最大价格
        ///</summary>
        OpenAdd_ZDJG,

        ///<summary>
        /// 开仓追加条件/最新价
        ///</summary>
        OpenAdd_ZXJ,

        ///<summary>
        /// 开仓追加条件/最高价
        ///</summary>
        OpenAdd_ZGJ,

        ///<summary>
        /// 开仓追加条件/最低价
        ///</summary>
        OpenAdd_ZDJ,

        ///<summary>
        /// 开仓追加条件/均价
        ///</summary>
        OpenAdd_RJJ,

        ///<summary>
        /// 开仓追加条件/当日开盘价
        ///</summary>
        OpenAdd_DRKPJ,

        ///<summary>
        /// 开仓追加条件/功点回落
        ///</summary>
        OpenAdd_GDHL,

        ///<summary>
        /// 开仓追加条件/等待时间
        ///</summary>
        OpenAdd_DDSZ,

        ///<summary>
        /// 开仓追加条件/任选I时段持续
        ///</summary>
        OpenAdd_RNSDSZ,

        ///<summary>
        /// 开仓追加条件/任选I时段相对
        ///</summary>
        OpenAdd_RNSDXD,

        ///<summary>
        /// 开仓追加条件/时间
        ///</summary>
        OpenAdd_SJ,

        ///<summary>
        /// 开仓追加条件/反向点
        ///</summary>
        OpenAdd_FXD,

        ///<summary>
        /// 开仓追加条件/到达区域
        ///</summary>
        OpenAdd_DTQY,

        // Condition templates of ConditionDataHelper (entry, exit, stop-loss and goal conditions on
        // K-line, KD and MACD values).
        // 进场条件 (Entry)
        EntryAtStartDateTime,
        EntryOpenLine,
        EntryDownLine,
        EntryPreviousCandle,
        EntryVol,
        EntryKdIndicatorsJ,
        EntryKdIndicatorsD,
        EntryKdIndicatorsK,
        EntryCurrMacdBarValue,
        EntryPrevMacdBarValue,
        EntryPriceDownLine,
        EntryPriceOpenLine,
        EntryOpenLineSeconds,
        EntryDownLineSeconds,
        EntryAtDateTime,
        EntryKdIndicatorsTurnDown,
        EntryKdIndicatorsTurnUp,

        // 出场条件 (Exit)
        ExitVol,
        ExitKdIndicatorsJ,
        ExitKdIndicatorsD,
        ExitKdIndicatorsK,
        ExitCurrMacdBarValue,
        ExitPrevMacdBarValue,
        ExitPriceDownLine,
        ExitPriceOpenLine,
        ExitOpenLineSeconds,
        ExitDownLineSeconds,
        ExitAtDateTime,
        ExitKdIndicatorsTurnDown,
        ExitKdIndicatorsTurnUp,

        // 止损条件 (StopLoss)
        StopLossVol,
        StopLossKdIndicatorsJ,
        StopLossKdIndicatorsD,
        StopLossKdIndicatorsK,
        StopLossCurrMacdBarValue,
        StopLossPrevMacdBarValue,
        StopLossPriceDownLine,
        StopLossPriceOpenLine,
        StopLossOpenLineSeconds,
        StopLossDownLineSeconds,
        StopLossAtDateTime,
        StopLossKdIndicatorsTurnDown,
        StopLossKdIndicatorsTurnUp,

        // 止盈条件 (Goal)
        GoalVol,
        GoalKdIndicatorsJ,
        GoalKdIndicatorsD,
        GoalKdIndicatorsK,
        GoalCurrMacdBarValue,
        GoalPrevMacdBarValue,
        GoalPriceDownLine,
        GoalPriceOpenLine,
        GoalOpenLineSeconds,
        GoalDownLineSeconds,
        GoalAtDateTime,
        GoalKdIndicatorsTurnDown,
        GoalKdIndicatorsTurnUp
    }
}
