/*
 * Bindable wrapper holding one model-trading record supplied at construction. Replacing it raises
 * PropertyChanged with the property's name, so bound views refresh.
 */
using CppBllWrapper;

namespace SELREREX.TradePeak.Entity
{
    public class ModelTradingDataEntity : ObservableEntity
    {
        public ModelTradingDataEntity(ModelTradingData modelTradingData)
        {
            this.modelTradingData = modelTradingData;
        }

        private ModelTradingData modelTradingData;
        public ModelTradingData ModelTradingData
        {
            get { return modelTradingData; }
            set
            {
                modelTradingData = value;
                RaisePropertyChanged("ModelTradingData");
            }
        }
    }
}
