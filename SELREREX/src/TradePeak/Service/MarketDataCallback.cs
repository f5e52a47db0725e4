/*
 * Receives market-data callbacks and forwards each batch of deep-level ticks to the shared
 * DataCenter's MarketDataDeepLevelData store. A second class handles the status of the market-data
 * server. On connect it asks DataManager to resubscribe, and it shows disconnects and pushed
 * messages through ClientMessage. In DEBUG builds, LogErrorTick writes suspect tick batches to XML
 * files. Mythod loops forever, producing two random sample ticks per pass and registering contract
 * properties for both sample codes once.
 */
using System;
using System.Collections.Generic;
using CppBllWrapper;
using System.Threading;
using System.Diagnostics;
using CppBllWrapper.FutureBiz;
using SELREREX.Utility.Common;
using SELREREX.TradePeak.Service.Futures;

namespace SELREREX.TradePeak.Service
{
    public class MarketDataCallback : ICallbackMarketData
    {
        /// <summary>
        /// Shared store that OnMarketData and Mythod write into; it is set only by the constructor.
        /// </summary>
        private DataCenter dataCenter;

        public MarketDataCallback(DataCenter dataCenter)
        {
            this.dataCenter = dataCenter;
        }
  



        /// <summary>
        /// Passes the batch straight to the store; no filtering or validation happens here.
        /// </summary>
        public void OnMarketData(List<TickDeepLevel> ticks)
        {
            this.dataCenter.MarketDataDeepLevelData.AddTickDeepLevel(ticks);
        }



        /// <summary>
        /// 记录一些错误的Tick,便于排查问题
        /// </summary>
        /// <param name="ticks"></param>
        [Conditional("DEBUG")]
        private void LogErrorTick(List<TickDeepLevel> ticks)
        {
            // Looks for any tick with a zero last price or an empty time and stops at the first
            // one found; a single bad tick causes the whole batch to be written.
            bool exist = false;
            foreach (TickDeepLevel tick in ticks)
            {
                if (tick.last == 0 || string.IsNullOrEmpty(tick.time))
                {
                    exist = true;
                    break;
                }
            }
            if (exist)
            {
                // The file goes under Log\ in the application base directory and is named by the
                // current time, with full-width colons in the time part because ':' cannot appear
                // in a Windows file name; two batches written within the same second map to the
                // same file name.
                Serializer.XmlSerializerToFile<List<TickDeepLevel>>(ticks, (AppDomain.CurrentDomain.BaseDirectory + @"Log\" + "Ticks_" + DateTime.Now.ToString("yyyy-MM-dd HH：mm：ss") + ".XML"));
            }
        }
        [Conditional("DEBUG")]
        private void Test()
        {
            Thread thTest = new Thread(Mythod);
            thTest.Start();
        }
        /// <summary>
        /// Runs forever: each pass builds ticks for IF1210 and IF1510, pushes them through
        /// OnMarketData, then sleeps 300 to 999 ms. Fourteen 20 ms pauses per tick add about 560 ms
        /// per pass before the push.
        /// </summary>
        public void Mythod()
        {
            bool first = false;
            while (true)
            {
                CodeID cid = new CodeID("IF1210", ExchangePlace.CFFEX);
                CodeID cid1 = new CodeID("IF1510", ExchangePlace.CFFEX);
                List<TickDeepLevel> ls = new List<TickDeepLevel>();
                // Random bounds exclude the upper value: last 2500..2599, upper limit 2600..2699,
                // lower limit 2400..2499, high 2700..2799 and low 2300..2399.
                TickDeepLevel tick = new TickDeepLevel() { codeId = cid, last = new Random().Next(2500, 2600) };
                Thread.Sleep(20);
                tick.upperLimit = new Random().Next(2600, 2700);
                Thread.Sleep(20);
                tick.lowerLimit = new Random().Next(2400, 2500);
                // The average price is the midpoint of the two limits, for example (2650 + 2450) /
                // 2 = 2550.
                tick.avgPrice = (tick.upperLimit + tick.lowerLimit) / 2;
                Thread.Sleep(20);
                tick.high = new Random().Next(2700, 2800);
                Thread.Sleep(20);
                tick.low = new Random().Next(2300, 2400);
                // Five bid/ask levels, each with prices in 2500..2599 and volumes in 1..19.
                tick.bidAsks = new BidAsk[5];
                tick.bidAsks[0] = new BidAsk(); tick.bidAsks[0].ask = new Random().Next(2500, 2600); tick.bidAsks[0].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[0].bid = new Random().Next(2500, 2600); tick.bidAsks[0].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[1] = new BidAsk(); tick.bidAsks[1].ask = new Random().Next(2500, 2600); tick.bidAsks[1].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[1].bid = new Random().Next(2500, 2600); tick.bidAsks[1].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[2] = new BidAsk(); tick.bidAsks[2].ask = new Random().Next(2500, 2600); tick.bidAsks[2].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[2].bid = new Random().Next(2500, 2600); tick.bidAsks[2].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[3] = new BidAsk(); tick.bidAsks[3].ask = new Random().Next(2500, 2600); tick.bidAsks[3].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[3].bid = new Random().Next(2500, 2600); tick.bidAsks[3].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[4] = new BidAsk(); tick.bidAsks[4].ask = new Random().Next(2500, 2600); tick.bidAsks[4].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick.bidAsks[4].bid = new Random().Next(2500, 2600); tick.bidAsks[4].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                ls.Add(tick);

                // The second tick repeats the same steps for the other contract code.
                TickDeepLevel tick1 = new TickDeepLevel() { codeId = cid1, last = new Random().Next(2500, 2600) };
                Thread.Sleep(20);
                tick1.upperLimit = new Random().Next(2600, 2700);
                Thread.Sleep(20);
                tick1.lowerLimit = new Random().Next(2400, 2500);
                tick1.avgPrice = (tick1.upperLimit + tick1.lowerLimit) / 2;
                Thread.Sleep(20);
                tick1.high = new Random().Next(2700, 2800);
                Thread.Sleep(20);
                tick1.low = new Random().Next(2300, 2400);
                tick1.bidAsks = new BidAsk[5];
                tick1.bidAsks[0] = new BidAsk(); tick1.bidAsks[0].ask = new Random().Next(2500, 2600); tick1.bidAsks[0].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[0].bid = new Random().Next(2500, 2600); tick1.bidAsks[0].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[1] = new BidAsk(); tick1.bidAsks[1].ask = new Random().Next(2500, 2600); tick1.bidAsks[1].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[1].bid = new Random().Next(2500, 2600); tick1.bidAsks[1].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[2] = new BidAsk(); tick1.bidAsks[2].ask = new Random().Next(2500, 2600); tick1.bidAsks[2].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[2].bid = new Random().Next(2500, 2600); tick1.bidAsks[2].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[3] = new BidAsk(); tick1.bidAsks[3].ask = new Random().Next(2500, 2600); tick1.bidAsks[3].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[3].bid = new Random().Next(2500, 2600); tick1.bidAsks[3].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[4] = new BidAsk(); tick1.bidAsks[4].ask = new Random().Next(2500, 2600); tick1.bidAsks[4].askVol = new Random().Next(1, 20); Thread.Sleep(20);
                tick1.bidAsks[4].bid = new Random().Next(2500, 2600); tick1.bidAsks[4].bidVol = new Random().Next(1, 20); Thread.Sleep(20);
                ls.Add(tick1);


                OnMarketData(ls);

                Thread.Sleep(new Random().Next(300, 1000));

                // Only the first pass registers contract properties for both codes and then hands
                // the same list to the tick store's overload that takes properties; first stays
                // true afterwards.
                if (!first)
                {
                    List<ContractProperty> propertyList = new List<ContractProperty>();
                    var property = new ContractProperty() { codeId = cid, nMinMove = 2, nPriceExponent = -1, strSymbolName = "股指" };
                    propertyList.Add(property);
                    property = new ContractProperty() { codeId = cid1, nMinMove = 2, nPriceExponent = -1, strSymbolName = "股指" };
                    propertyList.Add(property);
                    dataCenter.ContractPropertyData.AddContractProperty(propertyList);

                    if (propertyList != null && propertyList.Count > 0)
                    {
                        this.dataCenter.MarketDataDeepLevelData.AddTickDeepLevel(propertyList);
                    }
                    first = true;
                }
            }
        }
    }

    /// <summary>
    /// Status callbacks for the market-data server connection; the class keeps no state and works
    /// only through DataManager.Instance and ClientMessage.
    /// </summary>
    public class MarketDataServerStatusNotifyCallback : IMarketDataServerStatusNotify
    {
        /// <summary>
        /// Resubscription happens on every connect, before any message. The message appears only
        /// when type is longer than three characters, so "ABCD" is shown and "ABC" is not. A null
        /// type throws after the resubscription.
        /// </summary>
        public void OnConnected(string type)
        {
            DataManager.Instance.ReSubscribeMarketData();
            if (type.Length > 3)
            {
                ClientMessage.ShowMessage(string.Format("行情连接成功:{0}", type));
            }
        }
        /// <summary>
        /// The disconnect reason is shown directly on the callback thread, unlike the trade-side
        /// disconnect, which shows its text from a Task.
        /// </summary>
        public void OnDisconnected(string reason)
        {
            ClientMessage.ShowMessage(string.Format("行情连接断开:{0}", reason));
        }
        /// <summary>
        /// Server-pushed text is shown as received; formatting with "{0}" leaves it unchanged, and
        /// a null msg shows as an empty string.
        /// </summary>
        public void PushMsg(string msg)
        {
            ClientMessage.ShowMessage(string.Format("{0}", msg));
        }
    }

}
