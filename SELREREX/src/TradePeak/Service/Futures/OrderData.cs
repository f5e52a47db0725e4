/*
 * Holds the client's order list and keeps it in step with incoming orders. Each added order
 * replaces the entry that Identical matches, or is appended. Removals take out one entry or every
 * order of a login. Listeners hear of changes through OrderDataChanged or OrderDataDeleted, raised
 * while the list's lock is held. The same lock guards the set of pending client flags, and
 * SetPlaceOrderList must run before the matching orders come back for them to be tagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Service.Futures
{
    /// <summary>
    /// 委托管理单元
    /// </summary>
    public class OrderData
    {
        List<OrderEntity> orderEntityList = new List<OrderEntity>();

        /// <summary>
        /// Client flags of the orders this client has just sent; the first order that comes back
        /// with one of them is tagged, so the list can scroll to it.
        /// </summary>
        HashSet<string> placeOrderFlags = new HashSet<string>();

        /// <summary>
        /// 委托列表
        /// </summary>
        public List<OrderEntity> OrderEntityList
        {
            // The lock covers only the read of the reference; the live list is returned, so later
            // adds and removals show through it.
            get
            {
                lock (orderEntityList)
                {
                    return orderEntityList;
                }
            }
        }

        /// <summary>
        /// 委托改变事件
        /// </summary>
        public event EventHandler<OrderDataArgs> OrderDataChanged;

        /// <summary>
        /// 某账户全部删除
        /// </summary>
        public event EventHandler<TradeUserIndexArgs> OrderDataDeleted;

        /// <summary>
        /// 记录刚发出的委托
        /// </summary>
        public void SetPlaceOrderList(List<PlaceOrder> placeOrderList)
        {
            lock (orderEntityList)
            {
                // Orders sent without a client flag cannot be tagged and are skipped; a repeated
                // flag is kept once by the set.
                foreach (PlaceOrder po in placeOrderList.Where(po => !string.IsNullOrEmpty(po.clientOrderFlag)))
                {
                    placeOrderFlags.Add(po.clientOrderFlag);
                }
            }
        }

        /// <summary>
        /// 添加委托，同一委托被替换
        /// </summary>
        public void AddOrder(Order order)
        {
            AddOrderBatch(new List<Order>() { order });
        }

        /// <summary>
        /// 批量添加委托，只发一次改变事件
        /// </summary>
        public void AddOrderBatch(List<Order> orderList)
        {
            lock (orderEntityList)
            {
                List<OrderEntity> changed = new List<OrderEntity>();
                foreach (Order order in orderList)
                {
                    OrderEntity entity = new OrderEntity(order);
                    // Remove both tests for the flag and consumes it, so only the first returning
                    // order with that flag is tagged. For example, if flag A is sent, the first
                    // push carrying A gets IsTag true and its next status update gets false.
                    entity.IsTag = order.clientOrderFlag != null && placeOrderFlags.Remove(order.clientOrderFlag);
                    // Identical decides which entry is the same order; a match is replaced at its
                    // index, so its row keeps its place.
                    int index = orderEntityList.FindIndex(it => it.Order.Identical(order));
                    if (index >= 0)
                    {
                        orderEntityList[index] = entity;
                    }
                    else
                    {
                        orderEntityList.Add(entity);
                    }
                    // New and replaced entries are reported together under AddOrUpdate, so the
                    // action alone does not tell them apart.
                    changed.Add(entity);
                }
                // Raised once per batch, even for an empty one, with the changed entries and the
                // whole list.
                OnChanged(DataCollectionChangedAction.AddOrUpdate, changed);
            }
        }

        /// <summary>
        /// 删除委托
        /// </summary>
        public void DeleteOrder(Order order)
        {
            lock (orderEntityList)
            {
                // An order that is not in the list raises no event.
                int index = orderEntityList.FindIndex(it => it.Order.Identical(order));
                if (index >= 0)
                {
                    OrderEntity entity = orderEntityList[index];
                    orderEntityList.RemoveAt(index);
                    OnChanged(DataCollectionChangedAction.Remove, new List<OrderEntity>() { entity });
                }
            }
        }

        /// <summary>
        /// 删除登录账户下的所有委托
        /// </summary>
        public void DeleteOrderByUserId(InterLoginId loginId)
        {
            lock (orderEntityList)
            {
                // Matches on the login of each order's trade account; OrderDataDeleted is raised
                // even when nothing matched, and it carries only the login.
                orderEntityList.RemoveAll(it => it.Order.tradeAcc.userId.Equals(loginId));
                if (OrderDataDeleted != null)
                {
                    OrderDataDeleted(this, new TradeUserIndexArgs() { LogUserId = loginId });
                }
            }
        }

        /// <summary>
        /// Called with the list's lock held, so handlers run on the caller's thread before the lock
        /// is released.
        /// </summary>
        private void OnChanged(DataCollectionChangedAction action, List<OrderEntity> changed)
        {
            if (OrderDataChanged != null)
            {
                OrderDataChanged(this, new OrderDataArgs() { Action = action, ChangedOEList = changed, OrderEntityList = orderEntityList });
            }
        }
    }
}
