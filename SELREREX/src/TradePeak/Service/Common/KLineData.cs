/*
 * Keeps the most recent K-line bar for each code ID and tells listeners when a bar arrives.
 * ReceiveKLineData wraps each incoming bar in a KLineEntity and stores it under its codeId,
 * replacing any earlier entry, then raises KLineDataChanged with that entity.
 */
using System;
using System.Collections.Generic;

using SELREREX.Utility.Common;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Common
{
    /// <summary>
    /// K线数据
    /// </summary>
    public class KLineData
    {
        public event EventHandler<KLineDataArgs> KLineDataChanged;
         
        /// <summary>
        /// K线数据字典 <code,KLineEntity>
        /// </summary>
        private Dictionary<CppBllWrapper.CodeID, KLineEntity> mKLineDic = new Dictionary<CppBllWrapper.CodeID, KLineEntity>();


        public void ReceiveKLineData(CppBllWrapper.KLineWithCodeId kline)
        {
            KLineEntity kLineEntity = new KLineEntity(kline);

            if (mKLineDic.ContainsKey(kline.codeId))
            {
                mKLineDic[kline.codeId] = kLineEntity;
            }
            else
            {
                mKLineDic.Add(kline.codeId, kLineEntity);
            }
            // Raised on every call, whether the code was new or already present.
            if (KLineDataChanged != null)
            {
                KLineDataChanged(this, new KLineDataArgs(kLineEntity));
            }
        }
    }
}
