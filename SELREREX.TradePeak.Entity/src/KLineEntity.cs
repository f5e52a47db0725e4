/*
 * Bindable wrapper around one K-line bar paired with its code id. Replacing the bar raises a
 * change notification, and the parameterless constructor leaves it null.
 */
namespace SELREREX.TradePeak.Entity
{
    public class KLineEntity : ObservableEntity
    {
        public KLineEntity()
        {
        }

        public KLineEntity(CppBllWrapper.KLineWithCodeId klineWithCodeId)
        {
            mKLineWithCodeId = klineWithCodeId;
        }

        private CppBllWrapper.KLineWithCodeId mKLineWithCodeId;
        public CppBllWrapper.KLineWithCodeId KLineWithCodeId
        {
            get { return this.mKLineWithCodeId; }
            set
            {
                this.mKLineWithCodeId = value;
                this.RaisePropertyChanged("KLineWithCodeId");
            }
        }
    }
}
