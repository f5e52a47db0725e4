namespace CppBllWrapper
{
    /// <summary>
    /// Exchange a contract trades on. ALL and CUSTOM are the program's own groups of contracts.
    /// </summary>
    public enum ExchangePlace
    {
        UnkownExch,
        SHSE,
        SZSE,
        SHFE,
        DCE,
        ZCE,
        CFFEX,
        HK,
        SGE,
        INE,
        ALL,
        CUSTOM,
        EpUnknowPlace = UnkownExch,
        EpSHSE = SHSE, SSE = SHSE, EXCH_SSE = SHSE, ShanghaiSec = SHSE,
        EpSZSE = SZSE, EXCH_SZSE = SZSE, ShenzhenSec = SZSE,
        EpSHFE = SHFE, EXCH_SHFE = SHFE, ShfE = SHFE,
        EpDCE = DCE, DLCE = DCE, EXCH_DCE = DCE, DalianEx = DCE,
        EpCZCE = ZCE, CZCE = ZCE, EXCH_CZCE = ZCE, ZhengzhouEx = ZCE,
        EpCFFEX = CFFEX, EXCH_CFFEX = CFFEX, CffEx = CFFEX,
        Custom = CUSTOM, exchPlace_CUSTOM = CUSTOM
    }
}
