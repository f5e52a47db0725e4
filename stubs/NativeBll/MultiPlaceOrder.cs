// Stand-in for the native back-end DLL: its multi-account order calculator (IMultiPlaceOrderClr),
// which sizes one order for each selected account by the order rule and the account's capital.
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class MultiPlaceOrder : IMultiPlaceOrderClr
    {
        private readonly TradeService service;

        internal MultiPlaceOrder(TradeService service)
        {
            this.service = service;
        }

        /// <summary>
        /// One order per account that gets at least one lot, each with a new clientOrderFlag.
        /// </summary>
        public List<PlaceOrder> MultiOrderCal(List<TradeAccountID> tradeAccs, PlaceOrderData orderData, PlaceOrderRule rule)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> orders = new List<PlaceOrder>();
                if (tradeAccs == null || orderData == null)
                {
                    return orders;
                }
                foreach (TradeAccountID acc in tradeAccs)
                {
                    int lots = Lots(acc, orderData, rule);
                    if (lots > 0)
                    {
                        orders.Add(new PlaceOrder() { tradeAcc = acc, detail = Copy.Of(orderData), quantity = lots, clientOrderFlag = Guid.NewGuid().ToString() });
                    }
                }
                return orders;
            }
        }

        /// <summary>
        /// UserDefVolume: lots times the account's own multiple; FixedOriginal: lots as given;
        /// FixedCapitalRatio: that fraction of the available capital as margin; FixedAmount: that
        /// money as margin; MarketValue: that money as market value; Lever: the account's balance
        /// times that leverage as market value.
        /// </summary>
        private int Lots(TradeAccountID acc, PlaceOrderData data, PlaceOrderRule rule)
        {
            if (rule.type == PlaceOrderRuleType.UserDefVolume)
            {
                return (int)Math.Round(rule.value * service.Config.GetUserDefineMultiple(acc));
            }
            if (rule.type == PlaceOrderRuleType.FixedOriginal)
            {
                return (int)Math.Round(rule.value);
            }
            Quote q = service.Quotes.Find(data.codeId.code);
            TradeCenter.Account a = service.Broker.Find(acc);
            if (q == null || a == null)
            {
                return 0;
            }
            Contract c = q.Contract;
            double price = data.price > 0 ? data.price : q.Last;
            double value = price * c.Multiplier;
            double margin = value * c.MarginRate;
            Capital capital = service.Broker.Capital(a);
            switch (rule.type)
            {
                case PlaceOrderRuleType.FixedCapitalRatio:
                    return (int)Math.Floor(capital.availbaleTrade * rule.value / margin);
                case PlaceOrderRuleType.FixedAmount:
                    return (int)Math.Floor(rule.value / margin);
                case PlaceOrderRuleType.MarketValue:
                    return (int)Math.Floor(rule.value / value);
                case PlaceOrderRuleType.Lever:
                    return (int)Math.Floor(capital.balance * rule.value / value);
                default:
                    return 0;
            }
        }

        /// <summary>
        /// An open becomes a cover for the lots the account holds on the other side; the rest stays an open.
        /// </summary>
        public List<PlaceOrder> CalcAutoOpenCover(List<PlaceOrder> orders)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> result = new List<PlaceOrder>();
                Dictionary<string, int> used = new Dictionary<string, int>();
                foreach (PlaceOrder po in orders ?? new List<PlaceOrder>())
                {
                    TradeCenter.Account a = service.Broker.Find(po.tradeAcc);
                    if (a == null || po.detail == null || (po.detail.psType != PositionType.Open && po.detail.psType != PositionType.Auto))
                    {
                        result.Add(po);
                        continue;
                    }
                    string key = a.Id.userId.id + "|" + po.detail.codeId.code + "|" + po.detail.direct;
                    int taken;
                    used.TryGetValue(key, out taken);
                    int cover = Math.Max(0, Math.Min(po.quantity, service.Broker.Closable(a, po.detail.codeId.code, po.detail.direct) - taken));
                    used[key] = taken + cover;
                    if (cover > 0)
                    {
                        PlaceOrderData detail = Copy.Of(po.detail);
                        detail.psType = PositionType.Cover;
                        result.Add(new PlaceOrder() { tradeAcc = po.tradeAcc, detail = detail, quantity = cover, clientOrderFlag = po.clientOrderFlag });
                    }
                    if (po.quantity > cover)
                    {
                        PlaceOrderData detail = Copy.Of(po.detail);
                        detail.psType = PositionType.Open;
                        result.Add(new PlaceOrder() { tradeAcc = po.tradeAcc, detail = detail, quantity = po.quantity - cover, clientOrderFlag = cover > 0 ? Guid.NewGuid().ToString() : po.clientOrderFlag });
                    }
                }
                return result;
            }
        }
    }
}
