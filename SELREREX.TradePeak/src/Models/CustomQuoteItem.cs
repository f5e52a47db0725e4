/*
 * Holds a user-defined quote group made of an ID, a title that raises change notification, and the
 * list of contracts in the group.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SELREREX.TradePeak.Entity;

namespace SELREREX.TradePeak.Models
{
    /// <summary>
    /// 自定义行情系列类
    /// </summary>
    public class CustomQuoteItem : ObservableEntity, ICloneable
    {
        private List<ContractPropertyEntity> codeList = new List<ContractPropertyEntity>();
        public string ID { get; set; }


        private string title;
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        /// <summary>
        /// Only Title notifies, so replacing CodeList or ID raises no PropertyChanged.
        /// </summary>
        public List<ContractPropertyEntity> CodeList
        {
            get { return codeList; }
            set { codeList = value; }
        }

        /// <summary>
        /// The clone shares the same CodeList instance, so adding or removing contracts through
        /// either object changes both; only ID and Title are independent.
        /// </summary>
        public object Clone()
        {
            return new CustomQuoteItem
            {
                ID = this.ID,
                Title = this.Title,
                CodeList = this.CodeList,
            };
        }
    }
}
