/*
 * Wraps a contract's property record for binding, derives its price tick, and carries two
 * selection flags. Two static helpers split a contract code into its non-digit part and its digit
 * part.
 */
using System;
using CppBllWrapper;
using System.Text.RegularExpressions;

namespace SELREREX.TradePeak.Entity
{
    public class ContractPropertyEntity : ObservableEntity, ICloneable
    {
        // 临时标签 只供AddIn操作时临时使用
        private bool isChecked;
        private bool isTag;

        public ContractPropertyEntity()
        {
            ContractProperty = new CppBllWrapper.FutureBiz.ContractProperty();
        }

        public ContractPropertyEntity(CppBllWrapper.FutureBiz.ContractProperty contractProperty)
        {
            ContractProperty = contractProperty;
        }

        public CppBllWrapper.FutureBiz.ContractProperty ContractProperty { get; set; }

        /// <summary>
        /// The tick is the minimum move scaled by a power of ten: nMinMove 2 with nPriceExponent -1
        /// gives 2 × 0.1 = 0.2. It is 0 when no record is set.
        /// </summary>
        public double PriceTick
        {
            get
            {
                double tick = 0;
                if (ContractProperty != null)
                {
                    tick = ContractProperty.nMinMove * Math.Pow(10, ContractProperty.nPriceExponent);
                }
                return tick;
            }
        }

        public bool IsChecked
        {
            get { return this.isChecked; }
            set
            {
                this.isChecked = value;
                this.RaisePropertyChanged("IsChecked");
            }
        }

        public bool IsTag
        {
            get { return this.isTag; }
            set
            {
                this.isTag = value;
                this.RaisePropertyChanged("IsTag");
            }
        }


        #region ICloneable 成员

        /// <summary>
        /// The clone shares the same ContractProperty record and copies IsChecked, while IsTag
        /// starts false.
        /// </summary>
        public object Clone()
        {
            return new ContractPropertyEntity(this.ContractProperty) { IsChecked = this.isChecked, };
        }

        #endregion

        public override string ToString()
        {
            string str = string.Empty;
            if (ContractProperty != null)
            {
                str = ContractProperty.strSymbolName;
            }
            return str;
        }

        /// <summary>
        /// Removes every digit, so "rb2405" becomes "rb". Passing the code through string.Format
        /// turns null into an empty string, so null input returns empty.
        /// </summary>
        public static string GetCodeType(string code)
        {
            return Regex.Replace(string.Format("{0}", code), @"\d", "");
        }

        /// <summary>
        /// Keeps only digits, so "rb2405" becomes "2405". Null input also returns empty.
        /// </summary>
        public static string GetCodeNumber(string code)
        {
            return Regex.Replace(string.Format("{0}", code), @"[^\d]", "");
        }
    }
}
