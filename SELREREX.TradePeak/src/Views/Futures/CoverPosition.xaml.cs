/*
 * Shows one position's long and short sides with check boxes and, on Cover or Reverse, sends
 * orders for every checked side that holds lots. The checked sides become AdjustParam entries, the
 * adjust-position engine turns them into orders, each order gets a market or opponent-side limit
 * price, and the list goes to the trade center and then to the order store before the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Service.Futures;
using SELREREX.TradePeak.Views.Common;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Views.Futures
{
    /// <summary>
    /// CoverPosition.xaml 的交互逻辑：平掉或反手一条持仓
    /// </summary>
    public partial class CoverPosition : BaseUserControl
    {
        private PositionSizeEntity positionSize;

        /// <summary>
        /// DataContext is the entity itself, so the check boxes bind straight to LongChecked and
        /// ShortChecked. A null entity leaves nothing to send.
        /// </summary>
        public CoverPosition(PositionSizeEntity pse)
        {
            InitializeComponent();
            positionSize = pse;
            // With no side chosen yet, every side that holds a position is selected.
            if (pse != null && !pse.LongChecked && !pse.ShortChecked)
            {
                // Example: long 3 and short 0 give LongChecked true and ShortChecked false.
                // PositionSizeInfo must be set when the entity is not null.
                pse.LongChecked = pse.PositionSizeInfo.Long.total > 0;
                pse.ShortChecked = pse.PositionSizeInfo.Short.total > 0;
            }
            DataContext = pse;
        }

        private void ButtonCover_Click(object sender, RoutedEventArgs e)
        {
            SendOrders(false);
        }

        private void ButtonReverse_Click(object sender, RoutedEventArgs e)
        {
            SendOrders(true);
        }

        /// <summary>
        /// Builds the cover (or reverse) orders for the checked sides, prices them and sends them,
        /// then closes the window.
        /// </summary>
        private void SendOrders(bool isReverse)
        {
            if (positionSize == null) return;
            try
            {
                List<AdjustParam> posList = new List<AdjustParam>();
                PositionSizeRecord ps = positionSize.PositionSizeInfo;
                // A checked side with zero lots is skipped. The long side goes in as BUY and the
                // short side as SALE, each with the full total held.
                if (positionSize.LongChecked && ps.Long.total > 0)
                {
                    posList.Add(new AdjustParam { tradeAccId = ps.tradeAcc, codeId = ps.codeId, direct = Direct.BUY, postionSize = ps.Long.total });
                }
                if (positionSize.ShortChecked && ps.Short.total > 0)
                {
                    posList.Add(new AdjustParam { tradeAccId = ps.tradeAcc, codeId = ps.codeId, direct = Direct.SALE, postionSize = ps.Short.total });
                }
                // With nothing to send, the method returns and the window stays open.
                if (posList.Count == 0) return;

                List<CppBllWrapper.FutureBiz.PlaceOrder> list = isReverse
                    ? DataManager.Instance.AdjustPositionClr.ComputeOrderForReverse(posList)
                    : DataManager.Instance.AdjustPositionClr.ComputeOrderForCover(posList);
                if (list == null || list.Count == 0) return;

                // Any choice other than the market radio button gives limit orders.
                bool isMarket = rbMarketPrice.IsChecked == true;
                var tick = DataManager.Instance.DataCenter.MarketDataDeepLevelData.GeTickDeepLevelEntity(ps.codeId.code);
                foreach (CppBllWrapper.FutureBiz.PlaceOrder po in list)
                {
                    po.detail.orderPriceType = isMarket ? OrderPriceType.MARKET_BEST : OrderPriceType.LIMIT;
                    // The opponent price buys at the best ask and sells at the best bid.
                    if (!isMarket && tick != null)
                    {
                        // Only the first depth level is read. With no tick data, the limit price
                        // set by the engine stays.
                        po.detail.price = po.detail.direct == Direct.BUY ? tick.Tick.bidAsks[0].ask : tick.Tick.bidAsks[0].bid;
                    }
                }
                // The same list is sent and then recorded in the order store.
                DataManager.Instance.TradeCenterClr.ReqPlaceOrder(list);
                DataManager.Instance.DataCenter.OrderData.SetPlaceOrderList(list);

                Window window = Window.GetWindow(this);
                if (window != null)
                {
                    window.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure shows its message and leaves the window open.
                ClientMessage.ShowMessage(ex.Message);
            }
        }
    }
}
