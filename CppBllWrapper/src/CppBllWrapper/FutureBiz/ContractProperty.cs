/*
 * Describes one tradable contract: its unit, margin rate, price step, trading hours, expiry and
 * names, with codeId as its identity. Equals and GetHashCode both depend only on codeId. Two
 * instances with the same code therefore match in hash sets and dictionaries, whatever their other
 * fields hold. The category property derives a product name from strSymbolName each time it is
 * read.
 */
using System;
using System.Text.RegularExpressions;
namespace CppBllWrapper.FutureBiz
{
    public class ContractProperty
    {
        public CodeID codeId { get; set; }

        /// <summary>
        /// 交易的合约的单位，如螺纹钢为10吨
        /// </summary>
        public int nContractUnit { get; set; }
        /// <summary>
        /// 更新时间
        /// </summary>
        public Int64 updateTime { get; set; }
        /// <summary>
        /// 合约保证金
        /// </summary>
        public float fMarginRate { get; set; }
        /// <summary>
        /// 相关合约
        /// </summary>
        public string strRelativeCode { get; set; }

        /// <summary>
        /// 合约全称
        /// </summary>
        public string strSymbolName { get; set; }

        public override int GetHashCode()
        {
            return this.codeId.GetHashCode();
        }

        public string category
        {
            get
            {
                string nameCode = this.strSymbolName;
                if (nameCode != null)
                {
                    // The character class matches any single digit or dot, so every digit and dot
                    // is removed. For example, "rb2405" becomes "rb" and "IF1.5" becomes "IF". A
                    // null name is returned as null.
                    nameCode = Regex.Replace(nameCode, @"[\d.\d]", "");
                }

                return nameCode;
            }
        }

        /// <summary>
        /// Only objects of exactly the same runtime type can be equal, so a subclass instance never
        /// equals a plain ContractProperty even with the same codeId.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            else if (this.GetType() != obj.GetType())
            {
                return false;
            }
            else if (object.ReferenceEquals(obj, this))
            {
                return true;
            }

            ContractProperty right = (ContractProperty)(obj);

            return right.codeId.Equals(this.codeId);
        }

        /// <summary>
        /// 合约详细描述
        /// </summary>
        public string strSymbolDetail { get; set; }

        /// <summary>
        /// 最小变动价位 
        /// </summary>
        public Int16 nMinMove { get; set; }
        /// <summary>
        /// 小数点价位 
        /// </summary>
        public Int16 nPriceExponent { get; set; }
        /// <summary>
        /// 交易时间描述
        /// </summary>
        public string strDealTimes { get; set; }
        /// <summary>
        /// 到期日
        /// </summary>
        public string strExpiredDate { get; set; }
        /// <summary>
        /// 每点价值
        /// </summary>
        public float fBigPointValue { get; set; }
    }    
}
