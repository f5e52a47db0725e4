/*
 * Backs a bindable view of two monitor parameter sets, bull and bear, through flat properties that
 * read and write the underlying MonitorParam fields and raise change notices. While BullBearIsSame
 * is true, each edit to the side chosen by IsShowBear is copied to the other side through that
 * side's own setter. Switching BullBearIsSame on deep-clones the shown side over the hidden one
 * and re-announces all of the hidden side's properties. On each side, stop-loss and automatic
 * supplement are coupled: enabling supplement forces stop-loss on, and disabling stop-loss forces
 * supplement off.
 */
using CppBllWrapper.FutureBiz;
using SELREREX.TradePeak.Entity;
using SELREREX.Utility.Common;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 监控参数设置类
    /// </summary>
    public class MonitorParamSetting : ObservableEntity
    {
        /// <summary>
        /// Every Bull_ property goes through this object. It is replaced by a deep clone when
        /// BullBearIsSame is turned on while the bear side is shown, so a reference to the old
        /// object taken earlier no longer sees later edits.
        /// </summary>
        public MonitorParamEntity BullMonitorParam;
        /// <summary>
        /// Counterpart for the Bear_ properties; it is replaced by a clone of the bull side when
        /// BullBearIsSame is turned on while the bull side is shown.
        /// </summary>
        public MonitorParamEntity BearMonitorParam;
        private bool isShowBear;
        /// <summary>
        /// Starts true, so a new instance mirrors edits from its first change. The constructor does
        /// not copy one side to the other, so both sides begin as separately created entities.
        /// </summary>
        private bool bullBearIsSame = true;

        public MonitorParamSetting()
        {
            BullMonitorParam = new MonitorParamEntity();
            BearMonitorParam = new MonitorParamEntity();
        }

        /// <summary>
        /// 是否展示空方
        /// </summary>
        public bool IsShowBear
        {
            get { return isShowBear; }
            // Flipping the shown side copies nothing and re-raises no side properties; it only
            // changes which side's setters push values to the other.
            set
            {
                isShowBear = value;
                RaisePropertyChanged("IsShowBear");
            }
        }

        /// <summary>
        /// 多空方是否相同
        /// </summary>
        public bool BullBearIsSame
        {
            get { return bullBearIsSame; }
            // Raises its own notice first. Only when it is being turned on does it overwrite the
            // hidden side with a clone of the shown side. Turning it off leaves both sides holding
            // whatever they had. Setting true while already true clones again.
            set
            {
                bullBearIsSame = value;
                RaisePropertyChanged("BullBearIsSame");

                if (!bullBearIsSame) return;

                //当多空相同时，把显示的方向参数复制给另一个方向
                if (IsShowBear)
                {
                    // A clone, not the same reference, keeps the two sides independent, so edits
                    // made after mirroring is switched off change only one side.
                    BullMonitorParam = BearMonitorParam.DeepClone() as MonitorParamEntity;
                    // The bull object was swapped without going through its setters, so every
                    // Bull_ binding must be told to re-read.
                    RaiseBullProperty();
                }
                else
                {
                    BearMonitorParam = BullMonitorParam.DeepClone() as MonitorParamEntity;
                    RaiseBearProperty();
                }
            }
        }

        #region Properties

        #region Bull

        /// <summary>
        /// 未成交全撤
        /// </summary>
        public bool Bull_unfilledCancel
        {
            get { return BullMonitorParam.MonitorParam.unfilledCancel; }
            set
            {
                BullMonitorParam.MonitorParam.unfilledCancel = value;
                RaisePropertyChanged("Bull_unfilledCancel");
                // Copies to bear only when the sides are linked and bull is the shown side. The
                // bear setter then checks IsShowBear, which is false, so it does not copy back,
                // and the chain stops after one hop. Every Bull_ setter below follows this
                // pattern.
                if (BullBearIsSame && (!IsShowBear)) Bear_unfilledCancel = value;
            }
        }


        /// <summary>
        /// 撤单等待
        /// </summary>
        public uint Bull_cancelDelay
        {
            get { return BullMonitorParam.MonitorParam.cancelDelay; }
            set
            {
                BullMonitorParam.MonitorParam.cancelDelay = value;
                RaisePropertyChanged("Bull_cancelDelay");
                if (BullBearIsSame && (!IsShowBear)) Bear_cancelDelay = value;
            }
        }

        /// <summary>
        /// 启动价格偏移
        /// </summary>
        public bool Bull_priceOffset
        {
            get { return BullMonitorParam.MonitorParam.priceOffset; }
            set
            {
                BullMonitorParam.MonitorParam.priceOffset = value;
                RaisePropertyChanged("Bull_priceOffset");
                if (BullBearIsSame && (!IsShowBear)) Bear_priceOffset = value;
            }
        }

        /// <summary>
        /// 启动偏移值
        /// </summary>
        public int Bull_offset
        {
            get { return BullMonitorParam.MonitorParam.offset; }
            set
            {
                BullMonitorParam.MonitorParam.offset = value;
                RaisePropertyChanged("Bull_offset");
                if (BullBearIsSame && (!IsShowBear)) Bear_offset = value;
            }
        }

        /// <summary>
        /// 开启止盈
        /// </summary>
        public bool Bull_stopProfit
        {
            get { return BullMonitorParam.MonitorParam.stopProfit; }
            set
            {
                BullMonitorParam.MonitorParam.stopProfit = value;
                RaisePropertyChanged("Bull_stopProfit");
                if (BullBearIsSame && (!IsShowBear)) Bear_stopProfit = value;
            }
        }

        /// <summary>
        /// 止盈调整跳数
        /// </summary>
        public int Bull_stopProfitPriceOffset
        {
            get { return BullMonitorParam.MonitorParam.stopProfitPriceOffset; }
            set
            {
                BullMonitorParam.MonitorParam.stopProfitPriceOffset = value;
                RaisePropertyChanged("Bull_stopProfitPriceOffset");
                if (BullBearIsSame && (!IsShowBear)) Bear_stopProfitPriceOffset = value;
            }
        }

        /// <summary>
        /// 开启止损
        /// </summary>
        public bool Bull_stopLose
        {
            get { return BullMonitorParam.MonitorParam.stopLose; }
            set
            {
                BullMonitorParam.MonitorParam.stopLose = value;
                RaisePropertyChanged("Bull_stopLose");

                if (BullBearIsSame && (!IsShowBear)) Bear_stopLose = value;

                // Turning stop-loss off also clears supplement. Trace with sides linked and bull
                // shown: Bull_stopLose=false sets Bear_stopLose=false, which clears
                // Bear_suplementOrder. Then Bull_suplementOrder=false mirrors false to bear once
                // more, and nothing re-enables stop-loss because the value is false.
                if (!value) Bull_suplementOrder = false;
            }
        }

        /// <summary>
        /// 止损调整跳数
        /// </summary>
        public int Bull_stopLosePriceOffset
        {
            get { return BullMonitorParam.MonitorParam.stopLosePriceOffset; }
            set
            {
                BullMonitorParam.MonitorParam.stopLosePriceOffset = value;
                RaisePropertyChanged("Bull_stopLosePriceOffset");
                if (BullBearIsSame && (!IsShowBear)) Bear_stopLosePriceOffset = value;
            }
        }

        /// <summary>
        /// 执行价格调整跳数
        /// </summary>
        public int Bull_executePriceOffset
        {
            get { return BullMonitorParam.MonitorParam.executePriceOffset; }
            set
            {
                BullMonitorParam.MonitorParam.executePriceOffset = value;
                RaisePropertyChanged("Bull_executePriceOffset");
                if (BullBearIsSame && (!IsShowBear)) Bear_executePriceOffset = value;
            }
        }

        /// <summary>
        /// 任意价
        /// </summary>
        public bool Bull_anyPrice
        {
            get { return BullMonitorParam.MonitorParam.anyPrice; }
            set
            {
                BullMonitorParam.MonitorParam.anyPrice = value;
                RaisePropertyChanged("Bull_anyPrice");
                if (BullBearIsSame && (!IsShowBear)) Bear_anyPrice = value;
            }
        }

        /// <summary>
        /// 成交后自动补单
        /// </summary>
        public bool Bull_suplementOrder
        {
            get { return BullMonitorParam.MonitorParam.suplementOrder; }
            set
            {
                BullMonitorParam.MonitorParam.suplementOrder = value;
                RaisePropertyChanged("Bull_suplementOrder");
                if (BullBearIsSame && (!IsShowBear)) Bear_suplementOrder = value;
                // Supplement needs stop-loss, so enabling it forces Bull_stopLose on. That setter
                // clears supplement only when its value is false, so the two setters cannot loop.
                // Clearing supplement leaves stop-loss as it is.
                if (value)
                {
                    Bull_stopLose = true;
                }
            }
        }


        /// <summary>
        /// 补单等待
        /// </summary>
        public uint Bull_supplementDelay
        {
            get { return BullMonitorParam.MonitorParam.supplementDelay; }
            set
            {
                BullMonitorParam.MonitorParam.supplementDelay = value;
                RaisePropertyChanged("Bull_supplementDelay");
                if (BullBearIsSame && (!IsShowBear)) Bear_supplementDelay = value;
            }
        }

        /// <summary>
        /// 补单调整跳数
        /// </summary>
        public int Bull_suplementPriceOffset
        {
            get { return BullMonitorParam.MonitorParam.suplementPriceOffset; }
            set
            {
                BullMonitorParam.MonitorParam.suplementPriceOffset = value;
                RaisePropertyChanged("Bull_suplementPriceOffset");
                if (BullBearIsSame && (!IsShowBear)) Bear_suplementPriceOffset = value;
            }
        }

        public double Bull_priceTick
        {
            get { return BullMonitorParam.MonitorParam.priceTick; }
            set
            {
                BullMonitorParam.MonitorParam.priceTick = value ;
                RaisePropertyChanged("Bull_priceTick");
                if (BullBearIsSame && (!IsShowBear)) Bear_priceTick = value;
            }
        }
        #endregion

        #region Bear

        /// <summary>
        /// 未成交全撤
        /// </summary>
        public bool Bear_unfilledCancel
        {
            get { return BearMonitorParam.MonitorParam.unfilledCancel; }
            set
            {
                BearMonitorParam.MonitorParam.unfilledCancel = value;
                RaisePropertyChanged("Bear_unfilledCancel");
                // Reverse of the bull rule: copies to bull only while the bear side is shown. The
                // bull setter's own check, with IsShowBear true, stops it from copying back. Edits
                // made on the hidden side are never mirrored. Every Bear_ setter below follows
                // this pattern.
                if (BullBearIsSame && IsShowBear) Bull_unfilledCancel = value;
            }
        }

        /// <summary>
        /// 撤单等待
        /// </summary>
        public uint Bear_cancelDelay
        {
            get { return BearMonitorParam.MonitorParam.cancelDelay; }
            set
            {
                BearMonitorParam.MonitorParam.cancelDelay = value;
                RaisePropertyChanged("Bear_cancelDelay");
                if (BullBearIsSame && IsShowBear) Bull_cancelDelay = value;
            }
        }

        /// <summary>
        /// 启动价格偏移
        /// </summary>
        public bool Bear_priceOffset
        {
            get { return BearMonitorParam.MonitorParam.priceOffset; }
            set
            {
                BearMonitorParam.MonitorParam.priceOffset = value;
                RaisePropertyChanged("Bear_priceOffset");
                if (BullBearIsSame && IsShowBear) Bull_priceOffset = value;
            }
        }

        /// <summary>
        /// 启动偏移值
        /// </summary>
        public int Bear_offset
        {
            get { return BearMonitorParam.MonitorParam.offset; }
            set
            {
                BearMonitorParam.MonitorParam.offset = value;
                RaisePropertyChanged("Bear_offset");
                if (BullBearIsSame && IsShowBear) Bull_offset = value;
            }
        }

        /// <summary>
        /// 开启止盈
        /// </summary>
        public bool Bear_stopProfit
        {
            get { return BearMonitorParam.MonitorParam.stopProfit; }
            set
            {
                BearMonitorParam.MonitorParam.stopProfit = value;
                RaisePropertyChanged("Bear_stopProfit");
                if (BullBearIsSame && IsShowBear) Bull_stopProfit = value;
            }
        }

        /// <summary>
        /// 止盈调整跳数
        /// </summary>
        public int Bear_stopProfitPriceOffset
        {
            get { return BearMonitorParam.MonitorParam.stopProfitPriceOffset; }
            set
            {
                BearMonitorParam.MonitorParam.stopProfitPriceOffset = value;
                RaisePropertyChanged("Bear_stopProfitPriceOffset");
                if (BullBearIsSame && IsShowBear) Bull_stopProfitPriceOffset = value;
            }
        }

        /// <summary>
        /// 开启止损
        /// </summary>
        public bool Bear_stopLose
        {
            get { return BearMonitorParam.MonitorParam.stopLose; }
            set
            {
                BearMonitorParam.MonitorParam.stopLose = value;
                RaisePropertyChanged("Bear_stopLose");
                if (BullBearIsSame && IsShowBear) Bull_stopLose = value;

                // Same coupling as on the bull side: clearing bear stop-loss clears bear
                // supplement, which mirrors to bull when the sides are linked and bear is shown.
                if (!value) Bear_suplementOrder = false;
            }
        }

        /// <summary>
        /// 止损调整跳数
        /// </summary>
        public int Bear_stopLosePriceOffset
        {
            get { return BearMonitorParam.MonitorParam.stopLosePriceOffset; }
            set
            {
                BearMonitorParam.MonitorParam.stopLosePriceOffset = value;
                RaisePropertyChanged("Bear_stopLosePriceOffset");
                if (BullBearIsSame && IsShowBear) Bull_stopLosePriceOffset = value;
            }
        }

        /// <summary>
        /// 执行价格调整跳数
        /// </summary>
        public int Bear_executePriceOffset
        {
            get { return BearMonitorParam.MonitorParam.executePriceOffset; }
            set
            {
                BearMonitorParam.MonitorParam.executePriceOffset = value;
                RaisePropertyChanged("Bear_executePriceOffset");
                if (BullBearIsSame && IsShowBear) Bull_executePriceOffset = value;
            }
        }

        /// <summary>
        /// 任意价
        /// </summary>
        public bool Bear_anyPrice
        {
            get { return BearMonitorParam.MonitorParam.anyPrice; }
            set
            {
                BearMonitorParam.MonitorParam.anyPrice = value;
                RaisePropertyChanged("Bear_anyPrice");
                if (BullBearIsSame && IsShowBear) Bull_anyPrice = value;
            }
        }

        /// <summary>
        /// 成交后自动补单
        /// </summary>
        public bool Bear_suplementOrder
        {
            get { return BearMonitorParam.MonitorParam.suplementOrder; }
            set
            {
                BearMonitorParam.MonitorParam.suplementOrder = value;
                RaisePropertyChanged("Bear_suplementOrder");
                if (BullBearIsSame && IsShowBear) Bull_suplementOrder = value;
                // Enabling bear supplement forces bear stop-loss on; with true, stop-loss never
                // clears supplement, so the chain ends.
                if (value)
                {
                    Bear_stopLose = true;
                }
            }
        }


        /// <summary>
        /// 补单等待
        /// </summary>
        public uint Bear_supplementDelay
        {
            get { return BearMonitorParam.MonitorParam.supplementDelay; }
            set
            {
                BearMonitorParam.MonitorParam.supplementDelay = value;
                RaisePropertyChanged("Bear_supplementDelay");
                if (BullBearIsSame && IsShowBear) Bull_supplementDelay = value;
            }
        }

        /// <summary>
        /// 补单调整跳数
        /// </summary>
        public int Bear_suplementPriceOffset
        {
            get { return BearMonitorParam.MonitorParam.suplementPriceOffset; }
            set
            {
                BearMonitorParam.MonitorParam.suplementPriceOffset = value;
                RaisePropertyChanged("Bear_suplementPriceOffset");
                if (BullBearIsSame && IsShowBear) Bull_suplementPriceOffset = value;
            }
        }

        public double Bear_priceTick
        {
            get { return BearMonitorParam.MonitorParam.priceTick; }
            set
            {
                BearMonitorParam.MonitorParam.priceTick = value ;
                RaisePropertyChanged("Bear_priceTick");
                if (BullBearIsSame && IsShowBear) Bull_priceTick = value;
            }
        }
        #endregion

        #endregion

        #region Method

        /// <summary>
        /// 向多方属性绑定发送更新通知
        /// </summary>
        private void RaiseBullProperty()
        {
            // Lists all fourteen Bull_ properties. A property added to the bull region must also
            // be added here, or after a clone its binding keeps showing the value from the
            // replaced object.
            RaisePropertyChanged("Bull_unfilledCancel");
            RaisePropertyChanged("Bull_cancelDelay");
            RaisePropertyChanged("Bull_priceOffset");
            RaisePropertyChanged("Bull_offset");
            RaisePropertyChanged("Bull_stopProfit");
            RaisePropertyChanged("Bull_stopProfitPriceOffset");
            RaisePropertyChanged("Bull_stopLose");
            RaisePropertyChanged("Bull_stopLosePriceOffset");
            RaisePropertyChanged("Bull_executePriceOffset");
            RaisePropertyChanged("Bull_anyPrice");
            RaisePropertyChanged("Bull_suplementOrder");
            RaisePropertyChanged("Bull_supplementDelay");
            RaisePropertyChanged("Bull_suplementPriceOffset");
            RaisePropertyChanged("Bull_priceTick");
        }

        /// <summary>
        /// 向空方属性绑定发送更新通知
        /// </summary>
        private void RaiseBearProperty()
        {
            // Must stay in step with the Bear_ properties for the same reason as the bull list; it
            // runs after BearMonitorParam is replaced by a clone.
            RaisePropertyChanged("Bear_unfilledCancel");
            RaisePropertyChanged("Bear_cancelDelay");
            RaisePropertyChanged("Bear_priceOffset");
            RaisePropertyChanged("Bear_offset");
            RaisePropertyChanged("Bear_stopProfit");
            RaisePropertyChanged("Bear_stopProfitPriceOffset");
            RaisePropertyChanged("Bear_stopLose");
            RaisePropertyChanged("Bear_stopLosePriceOffset");
            RaisePropertyChanged("Bear_executePriceOffset");
            RaisePropertyChanged("Bear_anyPrice");
            RaisePropertyChanged("Bear_suplementOrder");
            RaisePropertyChanged("Bear_supplementDelay");
            RaisePropertyChanged("Bear_suplementPriceOffset");
            RaisePropertyChanged("Bear_priceTick");


        }
        #endregion
    }
}
