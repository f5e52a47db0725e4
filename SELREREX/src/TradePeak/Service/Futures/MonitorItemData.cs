/*
 * Keeps MonitorItemEntity objects under the list's own lock. AddMonitorItem wraps the incoming
 * item, replaces entries with the same id or else appends it, and raises MonitorItemDataChanged
 * with the entity and the live list. DeleteMonitorItemByUserId removes every entry whose order's
 * trade account belongs to the given login, then raises MonitorItemDataDeleted.
 */
using CppBllWrapper;
using System.Collections.Generic;
using System;

namespace SELREREX.TradePeak.Service.Futures
{
    public class MonitorItemData
    {
        public event EventHandler<MonitorItemDataArgs> MonitorItemDataChanged;

        public event EventHandler<TradeUserIndexArgs> MonitorItemDataDeleted;

        private List<SELREREX.TradePeak.Entity.MonitorItemEntity> monitorItemList = new List<Entity.MonitorItemEntity>();


        /// <summary>
        /// Returns the live list; the lock covers only fetching the reference.
        /// </summary>
        public List<SELREREX.TradePeak.Entity.MonitorItemEntity> MonitorItemList
        {
            get
            {
                lock (monitorItemList)
                {
                    return monitorItemList;
                }

            }

        }

        public void AddMonitorItem(MonitorItem monitorItem)
        {
            lock (monitorItemList)
            {
                bool isExist = false;
                SELREREX.TradePeak.Entity.MonitorItemEntity entity = new SELREREX.TradePeak.Entity.MonitorItemEntity(monitorItem);
                // The loop does not break, so every entry with the same id is replaced by the same
                // new entity.
                for (int i = 0; i < MonitorItemList.Count; ++i)
                {
                    if (MonitorItemList[i].MonitorItem.id == monitorItem.id)
                    {
                        MonitorItemList[i] = entity;
                        isExist = true;
                    }
                }

                if (!isExist)
                {
                    MonitorItemList.Add(entity);
                }
                if (MonitorItemDataChanged != null)
                    MonitorItemDataChanged(this, new MonitorItemDataArgs() { MonitorItemEntity = entity, MonitorItemEntityList = monitorItemList });
         
            }
        }

        public void DeleteMonitorItemByUserId(InterLoginId loginId)
        {
            lock (monitorItemList)
            {
                for (int i = 0; i < MonitorItemList.Count; ++i)
                {
                    if (MonitorItemList[i].MonitorItem.order.tradeAcc.userId.Equals( loginId))
                    {
                           // RemoveAt(i--) makes the loop recheck index i after the following
                           // element shifts down into it.
                           MonitorItemList.RemoveAt(i--);
                    }
                }
                // Fires whether or not any item was removed.
                if (MonitorItemDataDeleted != null)
                    MonitorItemDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });

            }
        }

    }
}
