/*
 * Holds three text values for the position calculator; each setter goes through MvvmLight's Set,
 * which stores the value and raises PropertyChanged only when it differs from the old one.
 */
using GalaSoft.MvvmLight;

namespace SELREREX.TradePeak.ViewModels.Futures
{
    /// <summary>
    /// The values of the position calculator, as text: lots, lever and capital.
    /// </summary>
    public class CalculatorEntity : ObservableObject
    {
        private string number;
        private string lever;
        private string capital;

        public string Number
        {
            get { return number; }
            // The lambda names the property for the change notice.
            set { Set(() => Number, ref number, value); }
        }

        public string Lever
        {
            get { return lever; }
            set { Set(() => Lever, ref lever, value); }
        }

        public string Capital
        {
            get { return capital; }
            set { Set(() => Capital, ref capital, value); }
        }
    }
}
