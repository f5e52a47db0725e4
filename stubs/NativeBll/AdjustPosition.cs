// Stand-in for the native back-end DLL: its position adjuster (IAdjustPositionClr), which turns
// the positions held into the orders that cover, reverse, add to, reduce or re-lever them.
using System;
using System.Collections.Generic;
using System.Linq;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace NativeBll
{
    public class AdjustPosition : IAdjustPositionClr
    {
        private readonly TradeService service;

        internal AdjustPosition(TradeService service)
        {
            this.service = service;
        }

        /// <summary>
        /// The lots held on the param's side, or 0 when the account or contract is unknown.
        /// </summary>
        private int Held(AdjustParam p, out TradeCenter.Account a, out Quote q)
        {
            a = service.Broker.Find(p.tradeAccId);
            q = service.Quotes.Find(p.codeId.code);
            TradeCenter.Position pos;
            if (a == null || q == null || !a.Positions.TryGetValue(p.codeId.code, out pos))
            {
                return 0;
            }
            return p.direct == Direct.Buy ? pos.Long : pos.Short;
        }

        private static Direct Opposite(Direct d)
        {
            return d == Direct.Buy ? Direct.Sell : Direct.Buy;
        }

        /// <summary>
        /// A limit order at the opponent price.
        /// </summary>
        private static PlaceOrder Order(TradeCenter.Account a, Quote q, Direct direct, PositionType psType, int lots, string source)
        {
            TradeCenter.Position pos;
            a.Positions.TryGetValue(q.Contract.Code.code, out pos);
            return new PlaceOrder()
            {
                tradeAcc = a.Id,
                quantity = lots,
                clientOrderFlag = Guid.NewGuid().ToString(),
                detail = new PlaceOrderData()
                {
                    codeId = q.Contract.Code,
                    direct = direct,
                    psType = psType,
                    aimType = pos == null ? AimType.Speculate : pos.Aim,
                    orderPriceType = OrderPriceType.LimitPrice,
                    price = q.Opponent(direct),
                    orderSource = source
                }
            };
        }

        /// <summary>
        /// Lots to cover: the param's size (all when 0), no more than can be closed.
        /// </summary>
        private int CoverLots(AdjustParam p, TradeCenter.Account a)
        {
            int closable = service.Broker.Closable(a, p.codeId.code, Opposite(p.direct));
            return p.postionSize > 0 ? Math.Min(p.postionSize, closable) : closable;
        }

        public List<PlaceOrder> ComputeOrderForCover(List<AdjustParam> adjustParams)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> orders = new List<PlaceOrder>();
                foreach (AdjustParam p in adjustParams ?? new List<AdjustParam>())
                {
                    TradeCenter.Account a;
                    Quote q;
                    if (Held(p, out a, out q) > 0 && CoverLots(p, a) > 0)
                    {
                        orders.Add(Order(a, q, Opposite(p.direct), PositionType.Cover, CoverLots(p, a), "平仓"));
                    }
                }
                return orders;
            }
        }

        /// <summary>
        /// For each side: cover it, and open as many lots on the other side.
        /// </summary>
        public List<PlaceOrder> ComputeOrderForReverse(List<AdjustParam> adjustParams)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> orders = new List<PlaceOrder>();
                foreach (AdjustParam p in adjustParams ?? new List<AdjustParam>())
                {
                    TradeCenter.Account a;
                    Quote q;
                    if (Held(p, out a, out q) > 0 && CoverLots(p, a) > 0)
                    {
                        int lots = CoverLots(p, a);
                        orders.Add(Order(a, q, Opposite(p.direct), PositionType.Cover, lots, "反手"));
                        orders.Add(Order(a, q, Opposite(p.direct), PositionType.Open, lots, "反手"));
                    }
                }
                return orders;
            }
        }

        /// <summary>
        /// A ratio above zero opens that fraction of each position again, below zero covers it.
        /// </summary>
        public List<PlaceOrder> PositionsToOrdersByRatio(List<AdjustParam> adjustParams, float ratio)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> orders = new List<PlaceOrder>();
                foreach (AdjustParam p in adjustParams ?? new List<AdjustParam>())
                {
                    TradeCenter.Account a;
                    Quote q;
                    int held = Held(p, out a, out q);
                    Resize(orders, p, a, q, (int)Math.Round(held * ratio));
                }
                return orders;
            }
        }

        /// <summary>
        /// Scales each account's positions so that their market value is the lever times its balance.
        /// </summary>
        public List<PlaceOrder> PositionToOrderByLever(List<AdjustParam> adjustParams, float lever)
        {
            lock (service.Sync)
            {
                List<PlaceOrder> orders = new List<PlaceOrder>();
                foreach (AdjustParam p in adjustParams ?? new List<AdjustParam>())
                {
                    TradeCenter.Account a;
                    Quote q;
                    int held = Held(p, out a, out q);
                    if (held == 0)
                    {
                        continue;
                    }
                    Capital capital = service.Broker.Capital(a);
                    double factor = capital.totalMarketValue > 0 ? lever * capital.balance / capital.totalMarketValue : 0;
                    Resize(orders, p, a, q, (int)Math.Round(held * factor) - held);
                }
                return orders;
            }
        }

        private void Resize(List<PlaceOrder> orders, AdjustParam p, TradeCenter.Account a, Quote q, int change)
        {
            if (change > 0)
            {
                orders.Add(Order(a, q, p.direct, PositionType.Open, change, "加仓"));
            }
            else if (change < 0)
            {
                int lots = Math.Min(-change, service.Broker.Closable(a, p.codeId.code, Opposite(p.direct)));
                if (lots > 0)
                {
                    orders.Add(Order(a, q, Opposite(p.direct), PositionType.Cover, lots, "减仓"));
                }
            }
        }
    }
}
