/*
 * Wraps a market tick with depth levels for display, paired with the contract whose price exponent
 * sets the rounding step. Whenever a contract is attached, the tick's bid/ask array is padded to
 * at least five levels and its prices are rounded in place. Replacing the tick records whether the
 * last price rose or fell and re-raises the four fluctuation values, which are computed on read
 * from the last, pre-settle and pre-close prices.
 */
using System;
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class TickDeepLevelEntity : ObservableEntity
    {
        /// <summary>
        /// No contract is attached yet, so RoundDoublue returns at once and this yields an empty
        /// tick with five blank levels.
        /// </summary>
        public TickDeepLevelEntity()
        {
            this.tick = new TickDeepLevel() { codeId = new CodeID() };
            ComplementBidAsks(tick);
            this.RoundDoublue();
        }

        /// <summary>
        /// The passed tick is modified in place: its levels may be replaced by a padded array and
        /// its prices rounded.
        /// </summary>
        public TickDeepLevelEntity(TickDeepLevel tick, ContractPropertyEntity cpe)
        {
            this.tick = tick;
            this.SetContractProperty(cpe);
        }

        private void SetContractProperty(ContractPropertyEntity cpe)
        {
            this.contractProperty = cpe;
            // Padding runs before rounding, so the rounding loop never meets a null level array.
            ComplementBidAsks(tick);
            this.RoundDoublue();
        }

        private CppBllWrapper.FutureBiz.TickDeepLevel tick;
        public CppBllWrapper.FutureBiz.TickDeepLevel Tick
        {
            get
            {
                // Creates an empty tick on first read when none is held. That tick is not padded
                // or rounded.
                return this.tick ?? (this.tick = new TickDeepLevel());
            }
            set
            {
                // The comparison runs before the field is overwritten because it needs the old
                // tick. The new tick is stored as given, without padding or rounding.
                this.SetDataChangedProperty(this.tick, value);
                this.tick = value;
                RaisePropertyChanged("Tick");

                this.UpdateAllProperty();
            }
        }

        private ContractPropertyEntity contractProperty;
        public ContractPropertyEntity ContractProperty
        {
            get { return this.contractProperty; }
            set
            {
                this.SetContractProperty(value);
                RaisePropertyChanged("ContractProperty");
            }
        }

        private void UpdateAllProperty()
        {
            RaisePropertyChanged("Fluctuation");
            RaisePropertyChanged("FluctuationSpread");
            RaisePropertyChanged("FluctuationC");
            RaisePropertyChanged("FluctuationCSpread");
        }

        private void SetDataChangedProperty(TickDeepLevel prevTick, TickDeepLevel newTick)
        {
            if (prevTick == null || newTick == null) return;
            // A previous last price of 0, or an unchanged last price, clears the flag. Otherwise a
            // move from 100 to 101 sets true and from 101 to 100 sets false. If either tick is
            // null the flag keeps its old value.
            if (prevTick.last.Equals(0) || newTick.last.Equals(prevTick.last))
            {
                this.LastPriceIsChanged = null;
            }
            else if (newTick.last > prevTick.last)
            {
                this.LastPriceIsChanged = true;
            }
            else if (newTick.last < prevTick.last)
            {
                this.LastPriceIsChanged = false;
            }
        }

        private string codeType;
        public string CodeType
        {
            get { return this.codeType; }
            set
            {
                this.codeType = value;
            }
        }

        public decimal Fluctuation
        {
            get
            {
                return GetFluction(false);
            }
        }

        public decimal FluctuationSpread
        {
            get
            {
                return GetFluctionSpread();
            }
        }

        public decimal FluctuationC
        {
            get
            {
                return GetFluction(true);
            }
        }

        public decimal FluctuationCSpread
        {
            get
            {
                return GetFluctionCSpread();
            }
        }

        private int sortIndex;
        public int SortIndex
        {
            get { return this.sortIndex; }
            set
            {
                this.sortIndex = value;
                this.RaisePropertyChanged("SortIndex");
            }
        }

        private Nullable<bool> lastPriceIsChanged;
        public Nullable<bool> LastPriceIsChanged
        {
            get { return this.lastPriceIsChanged; }
            set
            {
                this.lastPriceIsChanged = value;
                this.RaisePropertyChanged("LastPriceIsChanged");
            }
        }

        // Methods

        private decimal GetFluction(bool usePreClosePrice = false)
        {
            // Subtracts the pre-settle price from the last price, or the pre-close price when
            // usePreClosePrice is true, so a last of 3520 with a pre-settle of 3500 gives 20. The
            // difference is converted to decimal through its string form. A value that fails to
            // parse, such as NaN, gives 0, and so does a last price of 0.
            decimal fluctuation = 0;
            double subtra = usePreClosePrice ? this.Tick.preClosePrice : this.Tick.preSettlePrice;
            if (Decimal.TryParse((this.Tick.last - subtra).ToString(), out fluctuation) == false || this.Tick.last.Equals(0d))
            {
                fluctuation = 0;
            }

            return fluctuation;
        }

        private decimal GetFluctionSpread()
        {
            double dprice = this.Tick.preSettlePrice;

            decimal des;
            if (Decimal.TryParse(dprice.ToString(), out des) == false)
            {
                des = 0;
            }

            // A pre-settle price of 0 or below gives 0, so there is no division by zero. Otherwise
            // the result is a plain ratio, e.g. 20 / 3500 ≈ 0.0057, not a percentage.
            if (des > 0)
            {
                return this.Fluctuation / des;
            }

            return 0;
        }

        /// <summary>
        /// Same as the pre-settle version, but divides FluctuationC by the pre-close price.
        /// </summary>
        private decimal GetFluctionCSpread()
        {
            double dprice = this.Tick.preClosePrice;

            decimal des;
            if (Decimal.TryParse(dprice.ToString(), out des) == false)
            {
                des = 0;
            }

            if (des > 0)
            {
                return this.FluctuationC / des;
            }

            return 0;
        }

        /// <summary>
        /// Guarantees at least five levels. A null array gets five new BidAsk objects. With three
        /// levels, those are copied into slots 0 to 2 and slots 3 and 4 stay blank. Five or more
        /// levels are left as they are.
        /// </summary>
        public static void ComplementBidAsks(TickDeepLevel tick)
        {
            if (tick == null) return;

            var temp = new BidAsk[] { new BidAsk() , new BidAsk() , new BidAsk() , new BidAsk() , new BidAsk() };

            if (tick.bidAsks == null)
            {
                tick.bidAsks = temp;
            }
            else
            {
                var length = tick.bidAsks.Length;
                if (length < 5)
                {
                    for (int i = 0; i < length; i++)
                    {
                        temp[i] = tick.bidAsks[i];
                    }

                    tick.bidAsks = temp;
                }
            }
        }


        public static double GetRound(double dvalue, int d)
        {
            // Rounds to the nearest multiple of 10^d: with d = -2, 3500.567 / 0.01 = 350056.7,
            // which rounds to 350057, and times 0.01 gives 3500.57. Math.Round sends exact halves
            // to the even neighbour.
            return Math.Round(dvalue / Math.Pow(10, d)) * Math.Pow(10, d);
        }

        public double GetRound(double dvalue)
        {
            // Without a contract the value comes back unrounded.
            if (ContractProperty == null) return dvalue;
            int d = ContractProperty.ContractProperty.nPriceExponent;
            return GetRound(dvalue, d);
        }

        public void RoundDoublue()
        {
            // Modifies the tick in place. Tick.bidAsks must be non-null, which the constructors
            // and the ContractProperty setter ensure by padding first.
            if (ContractProperty == null || Tick == null) return;

            int d = ContractProperty.ContractProperty.nPriceExponent;
            Tick.last = GetRound(Tick.last, d);
            Tick.upperLimit = GetRound(Tick.upperLimit, d);
            Tick.lowerLimit = GetRound(Tick.lowerLimit, d);
            Tick.preSettlePrice = GetRound(Tick.preSettlePrice, d);
            Tick.preClosePrice = GetRound(Tick.preClosePrice, d);
            Tick.avgPrice = GetRound(Tick.avgPrice, d);

            foreach (BidAsk bidAsk in Tick.bidAsks)
            {
                bidAsk.ask = GetRound(bidAsk.ask, d);
                bidAsk.bid = GetRound(bidAsk.bid, d);
            }
        }
    }
}
