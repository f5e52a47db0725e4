/*
 * Keeps ModelTradingDataEntity objects matched by strategyId, all under the list's own lock.
 * AddModelTradingData wraps incoming data and either replaces the entry with the same strategyId
 * or appends it. It then raises ModelTradingDataEntityDataChanged with the new entity and the
 * stored list itself. DeleteModelTradingDataEntityByUserId drops every entry whose trade account
 * belongs to the given login and raises ModelTradingDataEntityDataDeleted.
 */
using CppBllWrapper;
using System.Collections.Generic;
using System;

namespace SELREREX.TradePeak.Service.Futures
{
    public class ModelTradeData
    {

        private List<SELREREX.TradePeak.Entity.ModelTradingDataEntity> modelTradingDataEntityList = new List<Entity.ModelTradingDataEntity>();
        public event EventHandler<ModelTradingDataArgs> ModelTradingDataEntityDataChanged;

        public event EventHandler<TradeUserIndexArgs> ModelTradingDataEntityDataDeleted;

        /// <summary>
        /// Returns the live list; the lock guards only the read of the reference.
        /// </summary>
        public List<SELREREX.TradePeak.Entity.ModelTradingDataEntity> ModelTradingDataEntityList
        {
            get
            {
                lock (modelTradingDataEntityList)
                {
                    return modelTradingDataEntityList;
                }

            }

        }

        public void AddModelTradingData(CppBllWrapper.ModelTradingData modelTradingData)
        {
            lock (modelTradingDataEntityList)
            {
                bool isExist = false;
                SELREREX.TradePeak.Entity.ModelTradingDataEntity entity = new SELREREX.TradePeak.Entity.ModelTradingDataEntity(modelTradingData);
                // Stops at the first matching strategyId, so at most one entry is replaced.
                for (int i = 0; i < ModelTradingDataEntityList.Count; ++i)
                {
                    if (ModelTradingDataEntityList[i].ModelTradingData.strategyId == modelTradingData.strategyId)
                    {
                        isExist = true;
                        ModelTradingDataEntityList[i] = entity;
                        break;
                    }
                }

                if (!isExist)
                {
                    ModelTradingDataEntityList.Add(entity);
                }
                if (ModelTradingDataEntityDataChanged != null)
                    ModelTradingDataEntityDataChanged(this, new ModelTradingDataArgs() { ModelTradingDataEntity=entity,ModelTradingDataEntityList=ModelTradingDataEntityList});
         
            }
        }

        public void DeleteModelTradingDataEntityByUserId(InterLoginId loginId)
        {
            lock (modelTradingDataEntityList)
            {
                for (int i = 0; i < ModelTradingDataEntityList.Count; ++i)
                {
                    if (ModelTradingDataEntityList[i].ModelTradingData.tradeAccId.userId.Equals( loginId))
                    {
                        // Decrementing i makes the loop recheck index i, where the next element
                        // has shifted; e.g. in [A, B, C] with A and B matching, A is removed, B
                        // moves to index 0 and is removed next.
                        ModelTradingDataEntityList.RemoveAt(i--);
                    }
                }
                // Raised even when nothing matched.
                if (ModelTradingDataEntityDataDeleted != null)
                    ModelTradingDataEntityDataDeleted(this, new TradeUserIndexArgs() {LogUserId=loginId });

            }
        }

    }
}
