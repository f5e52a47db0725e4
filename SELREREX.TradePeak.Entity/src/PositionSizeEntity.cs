/*
 * Holds one position-size record and three selection flags for display. The parameterless
 * constructor builds an empty record with its Long, Short and tradeAcc parts created, while the
 * other constructor adopts a given record as is. Each property setter calls RaisePropertyChanged
 * with its own name.
 */
using CppBllWrapper;
using CppBllWrapper.FutureBiz;

namespace SELREREX.TradePeak.Entity
{
    public class PositionSizeEntity : ObservableEntity
    {
        #region 数据成员
        PositionSizeRecord positionSizeInfo;    //仓位信息
        bool isTag;                             //标志位
        bool longChecked;                       //做多是否已选中
        bool shortChecked;                      //做空是否已选中
        #endregion
        #region 构造函数
        public PositionSizeEntity()
        {
            positionSizeInfo = new PositionSizeRecord();
            positionSizeInfo.Long = new PositionSizeValue();
            positionSizeInfo.Short = new PositionSizeValue();
            positionSizeInfo.tradeAcc = new TradeAccountID();
        }

        /// <summary>
        /// The record is stored unchanged, so its Long, Short and tradeAcc parts stay whatever the
        /// caller set, null included.
        /// </summary>
        public PositionSizeEntity(PositionSizeRecord positionSizeInfo)
        {
            this.positionSizeInfo = positionSizeInfo;
        }
        #endregion
        #region 属性
        /// <summary>
        /// 当前仓位信息
        /// </summary>
        public PositionSizeRecord PositionSizeInfo
        {
            get { return positionSizeInfo; }
            // Notifies only when the whole record is replaced; editing fields inside the current
            // record does not pass through here.
            set { positionSizeInfo = value;RaisePropertyChanged("PositionSizeInfo"); }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsTag
        {
            get { return isTag; }
            set { isTag = value; RaisePropertyChanged("IsTag"); }
        }

        /// <summary>
        /// 做多是否已选中
        /// </summary>
        public bool LongChecked
        {
            get{return longChecked;}
            set{longChecked=value;RaisePropertyChanged("LongChecked");}
        }

        /// <summary>
        /// 做空是否已选中
        /// </summary>
        public bool ShortChecked
        {
            get { return shortChecked; }
            set { shortChecked = value; RaisePropertyChanged("ShortChecked"); }
        }
        #endregion
    }
}
