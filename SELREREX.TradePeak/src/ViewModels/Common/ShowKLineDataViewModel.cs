/*
 * Shows a list of K-line bars for one contract and one bar period, lets the user pick a bar, and
 * exports the grid to a CSV file. The constructor takes the contract code from the tick entity and
 * a period, and InitData turns the period into a label held in KLineType. Bars reach KlineList
 * only through OnKline, which appends them on the UI dispatcher. The selected bar is kept in
 * KLine. The export command reads the grid passed as its parameter and names the file from the
 * contract code and the period label.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using CppBllWrapper;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using SELREREX.TradePeak.Entity;
using SELREREX.TradePeak.Models;
using SELREREX.Utility.Common;
using SELREREX.Utility.Log;
using System.IO;
using System.Text;

namespace SELREREX.TradePeak.ViewModels.Common
{
    public class ShowKLineDataViewModel : BaseGangedViewModel
    {
        private IWindowView windowView;
        /// <summary>
        /// Period label filled by InitData and copied into KLineType; it stays null for a TimeType
        /// not listed in InitData's switch.
        /// </summary>
        private string timeTypeTip;

        public TickDeepLevelEntity TickEntity { get; set; }
        private TimeType timeType;
        public TimeType TimeType
        {
            get { return timeType; }
            set
            {
                timeType = value;
                base.RaisePropertyChanged(() => TimeType);
            }
        }

        private string tickType;
        public string TickType
        {
            get { return tickType; }
            set
            {
                tickType = value;
                base.RaisePropertyChanged(() => TickType);
            }
        }
        private string kLineType;
        public string KLineType
        {
            get { return kLineType; }
            set
            {
                kLineType = value;
                base.RaisePropertyChanged(() => KLineType);
            }
        }

        private KLine kLine = new KLine();
        public KLine KLine
        {
            get { return kLine; }
            set
            {
                kLine = value;
                this.RaisePropertyChanged(() => KLine);
            }
        }

        private RelayCommand<KLine> _SelectionChangedCmd;
        public RelayCommand<KLine> SelectionChangedCmd
        {
            get
            {
                if (_SelectionChangedCmd == null)
                {
                    _SelectionChangedCmd = new RelayCommand<KLine>(SelectionChangedExecute);
                }
                return _SelectionChangedCmd;
            }
        }
        private RelayCommand<Object> kLineDataGridExportCSVFileCmd;
        public RelayCommand<Object> KLineDataGridExportCSVFileCmd
        {
            get
            {
                if (kLineDataGridExportCSVFileCmd == null)
                {
                    kLineDataGridExportCSVFileCmd = new RelayCommand<object>(KLineDataGridExportCSVFileCmdExecute);
                }
                return kLineDataGridExportCSVFileCmd;
            }
        }

        private ObservableCollection<KLine> klineList;
        public ObservableCollection<KLine> KlineList
        {
            // Created on first read, so bindings and OnKline never see null before a list is
            // assigned.
            get { return klineList ?? (klineList = new ObservableCollection<KLine>()); }
            set
            {
                klineList = value;
                RaisePropertyChanged(() => KlineList);
            }
        }

        /// <summary>
        /// tickdata must not be null, since its Tick.codeId.code is read at once. The period goes
        /// into the backing field, so no PropertyChanged is raised for TimeType; InitData then
        /// derives the label from it.
        /// </summary>
        public ShowKLineDataViewModel(IWindowView windowView, KLine lastKline, TickDeepLevelEntity tickdata, TimeType timeType)
        {
            this.windowView = windowView;
            TickEntity = tickdata;
            TickType = TickEntity.Tick.codeId.code;
            this.timeType = timeType;
            this.KLine = lastKline;
            InitData();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// 每条K线类型代表的字符串
        /// </summary>
        private void InitData()
        {
            try
            {
                // A period outside these eleven cases leaves timeTypeTip as it was, null on the
                // first call, so KLineType and the export file name get no label part.
                switch (timeType)
                {
                    case TimeType.TYP_TICK: timeTypeTip = "1Tick线"; break;
                    case TimeType.TYP_SECOND: timeTypeTip = "10秒线"; break;
                    case TimeType.TYP_MIN1: timeTypeTip = "1分钟线"; break;
                    case TimeType.TYP_MIN5: timeTypeTip = "5分钟线"; break;
                    case TimeType.TYP_MIN15: timeTypeTip = "15分钟线"; break;
                    case TimeType.TYP_MIN30: timeTypeTip = "30分钟线"; break;
                    case TimeType.TYP_HOUR1: timeTypeTip = "1小时线"; break;
                    case TimeType.TYP_HOUR4: timeTypeTip = "4小时线"; break;
                    case TimeType.TYP_DAY1: timeTypeTip = "1日线"; break;
                    case TimeType.TYP_WEEK1: timeTypeTip = "1周线"; break;
                    case TimeType.TYP_MONTH1: timeTypeTip = "1月线"; break;
                }
                KLineType = timeTypeTip;//更改底部标题栏(K线类型)
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }


        }

        /// <summary>
        /// Appends a batch of bars to KlineList on the UI thread; nothing is cleared, so repeated
        /// calls accumulate. With no running Application the batch is dropped. BeginInvoke returns
        /// at once, and the list is enumerated when the dispatcher runs the action, not at call
        /// time.
        /// </summary>
        public void OnKline(List<KLine> kLines)
        {
            if (System.Windows.Application.Current == null)
            {
                return;
            }
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(
                 () =>
                 {
                     foreach (var kln in kLines)
                     {
                         KlineList.Add(kln);
                     }
                 })
                 );

        }

        /// <summary>
        /// Bound to the grid's selection; assigning KLine raises PropertyChanged, so the detail
        /// view follows the selected bar.
        /// </summary>
        private void SelectionChangedExecute(KLine KLineSelected)
        {
            KLine = KLineSelected;
        }

        /// <summary>
        /// K线数据导出
        /// </summary>
        private void KLineDataGridExportCSVFileCmdExecute(object dataGridObj)
        {
            // The command parameter must be the DataGrid itself; any other object ends the command
            // silently.
            DataGrid dataGrid = dataGridObj as DataGrid;
            if (dataGrid == null)
            {
                return;
            }
            string csv = ClientUtils.DataGrid2CSV(dataGrid);

            // Joins the contract code and the period label with an underscore, for example the
            // code followed by the TYP_MIN1 label.
            string filename = tickType + "_" + kLineType;
            SaveFileDialog fileDialog = new SaveFileDialog
            {
                FileName = filename,
                Filter = "CSV文件|*.csv",
                RestoreDirectory = true
            };
            bool? saveFileResult = fileDialog.ShowDialog();
            // Only a true dialog result goes on; false or null (cancelled or closed) ends here
            // with nothing written.
            if (!saveFileResult.GetValueOrDefault() || !saveFileResult.HasValue) return;
            string path = fileDialog.FileName;
            StreamWriter sw = null;
            try
            {
                // append false overwrites an existing file, and Encoding.UTF8 writes a byte-order
                // mark first. If the file cannot be opened, for example because another program
                // holds it, the user sees the message and nothing is written.
                sw = new StreamWriter(path, false, Encoding.UTF8);
                sw.Write(csv);
            }
            catch (Exception ex)
            {
                ClientMessage.ShowMessage("导出文件失败, 请检查是否有其他程序正在使用该文件！");
                new ClientException(ex);
            }
            finally
            {
                // Closes the writer even after a failed write; sw is still null when the
                // constructor itself threw.
                sw?.Close();
            }
        }
    }
}
