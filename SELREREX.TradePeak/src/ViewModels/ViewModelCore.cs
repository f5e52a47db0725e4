/*
 * Base view model adding a close-request event, a command that exports a DataGrid to a CSV file
 * chosen in a save dialog, and a zoom command whose behaviour subclasses supply by overriding
 * ZoomWindow.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using SELREREX.TradePeak.ViewModels;
using SELREREX.Utility.Common;
using System.IO;
using System.Text;
using System.Windows.Controls;
using Microsoft.Win32;

namespace SELREREX.TradePeak.ViewModels
{
    public class ViewModelCore : ViewModelBase
    {
        /// <summary>
        /// The event that is fired when the <see cref="OnClosingRequest"/> method is called.
        /// </summary>
        public event EventHandler<DialogEventArgs> ClosingRequest;

        /// <summary>
        /// Calls this instance to request closure.
        /// </summary>
        protected void OnClosingRequest(DialogEventArgs args)
        {
            // Copying to a local avoids a null call if the last handler unsubscribes between the
            // check and the call.
            var handler = this.ClosingRequest;
            if (handler != null)
                handler(this, args);
        }

        public override void Cleanup()
        {

            base.Cleanup();
        }

        #region 指挥所有datagrid数据导出

        private RelayCommand<object> dataGridExportCSVFileCmd;

        /// <summary>
        /// 导出datagrid的所有数据,到新的Excel(csv)中
        /// </summary> 
        public RelayCommand<object> DataGridExportCSVFileCmd
        {
            get
            {
                return dataGridExportCSVFileCmd
                    ?? (dataGridExportCSVFileCmd = new RelayCommand<object>(DataGridExportCSVFileCmdExecute));
            }
        }

        protected virtual void DataGridExportCSVFileCmdExecute(object dataGridObj)
        {
            // Any parameter that is not a DataGrid, including null, makes the command do nothing.
            DataGrid dg = dataGridObj as DataGrid;
            if (dg == null)
            {
                return;
            }

            // The CSV text is built before the dialog opens, and the grid's Name becomes the
            // suggested file name.
            string csvData = ClientUtils.DataGrid2CSV(dg);
            string fileName = string.Format("{0}", dg.Name);
            //导出数据as Excel
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = fileName;
            sfd.Filter = "CSV文件|*.csv";
            sfd.RestoreDirectory = true;
            // ShowDialog returns a nullable bool; cancel or null stops the export.
            if (sfd.ShowDialog() != true)
                return;
            string csvFileName = sfd.FileName;
            StreamWriter streamWriter = null;
            try
            {
                // Passing false overwrites an existing file, and Encoding.UTF8 writes a byte-order
                // mark at the start.
                streamWriter = new StreamWriter(csvFileName, false, Encoding.UTF8);
                streamWriter.Write(csvData);
            }
            catch (Exception ex)
            {
                // A locked file or any other write error is reported to the user, and the export
                // ends.
                ClientMessage.ShowMessage("导出文件失败, 请检查是否有其他程序正在使用该文件！");
                new ClientException(ex);
            }
            finally
            {
                // Closes the writer whether or not writing succeeded.
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }

        #endregion

        #region 放大/恢复窗口
        private RelayCommand zoomWindowCmd;
        public RelayCommand ZoomWindowCmd
        {
            get
            {
                return zoomWindowCmd
                    ?? (zoomWindowCmd = new RelayCommand(ZoomWindowExecute));
            }
        }

        private void ZoomWindowExecute()
        {
            ZoomWindow();
        }

        /// <summary>
        /// 放大/恢复窗口指令
        /// 供子类重写
        /// </summary>
        protected virtual void ZoomWindow()
        {
        }
        #endregion
    }
}
