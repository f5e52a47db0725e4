/*
 * Keeps the position list in step with incoming positions. An added position replaces the entry
 * that Identical matches, or is appended, and a removal takes out one entry. Each change is
 * reported one entity at a time through PositionSizeDataChanged, together with the whole list,
 * while the list's lock is held. Removing a login's positions clears them all at once and raises
 * PositionSizeDataDeleted a single time instead.
 */
using System;
using System.Collections.Generic;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 持仓管理单元
    /// </summary>
    public class PositionSizeData
    {
        List<PositionSizeEntity> positionList = new List<PositionSizeEntity>();

        /// <summary>
        /// 持仓列表
        /// </summary>
        public List<PositionSizeEntity> PositionList
        {
            // The lock covers only the read of the reference; callers get the live list, not a
            // copy.
            get
            {
                lock (positionList)
                {
                    return positionList;
                }
            }
        }

        /// <summary>
        /// 持仓改变事件
        /// </summary>
        public event EventHandler<PositionSizeDataArgs> PositionSizeDataChanged;

        /// <summary>
        /// 某账户全部删除
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> PositionSizeDataDeleted;

        /// <summary>
        /// 添加持仓，同一账户同一合约的持仓被替换
        /// </summary>
        public void AddPositionSize(PositionSizeRecord ps)
        {
            lock (positionList)
            {
                PositionSizeEntity entity = new PositionSizeEntity(ps);
                // Identical decides which entry is the same position; a match is replaced by a
                // fresh entity at its index, so its row keeps its place.
                int index = positionList.FindIndex(it => it.PositionSizeInfo.Identical(ps));
                if (index >= 0)
                {
                    positionList[index] = entity;
                }
                else
                {
                    positionList.Add(entity);
                }
                // Reported as AddOrUpdate for both a new position and a replaced one.
                OnChanged(DataCollectionChangedAction.AddOrUpdate, entity);
            }
        }

        /// <summary>
        /// 删除持仓
        /// </summary>
        public void DelPositionSize(PositionSizeRecord ps)
        {
            lock (positionList)
            {
                // A position that is not in the list is ignored, with no event.
                int index = positionList.FindIndex(it => it.PositionSizeInfo.Identical(ps));
                if (index >= 0)
                {
                    PositionSizeEntity entity = positionList[index];
                    positionList.RemoveAt(index);
                    OnChanged(DataCollectionChangedAction.Remove, entity);
                }
            }
        }

        /// <summary>
        /// 删除登录账户下的所有持仓
        /// </summary>
        public void DeletePositionSizeByUserId(InterLoginId loginId)
        {
            lock (positionList)
            {
                // Matches on the login of each position's trade account; the deleted event follows
                // even when nothing matched, and it carries only the login.
                positionList.RemoveAll(it => it.PositionSizeInfo.tradeAcc.userId.Equals(loginId));
                if (PositionSizeDataDeleted != null)
                {
                    PositionSizeDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });
                }
            }
        }

        /// <summary>
        /// Runs on the caller's thread with the lock held; handlers receive the live list.
        /// </summary>
        private void OnChanged(DataCollectionChangedAction action, PositionSizeEntity entity)
        {
            if (PositionSizeDataChanged != null)
            {
                PositionSizeDataChanged(this, new PositionSizeDataArgs() { Action = action, PsEntity = entity, PSEntityList = positionList });
            }
        }
    }
}
