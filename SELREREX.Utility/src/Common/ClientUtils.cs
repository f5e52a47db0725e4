using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using SELREREX.Utility.Log;

namespace SELREREX.Utility.Common
{
    public static class ClientUtils
    {
        /// <summary>
        /// Start of the time the engine counts from: 1970-01-01 in China Standard Time (UTC+8).
        /// </summary>
        private static readonly DateTime EngineEpoch = new DateTime(1970, 1, 1, 8, 0, 0);

        /// <summary>
        /// Whether the mouse event happened on a row of the grid (not on a header, a scroll bar
        /// or the empty space below the rows).
        /// </summary>
        public static bool CheckIsClickDataGridRow(this DataGrid dataGrid, MouseButtonEventArgs e)
        {
            if (dataGrid == null || e == null)
            {
                return false;
            }
            DependencyObject dep = e.OriginalSource as DependencyObject;
            while (dep != null && dep != dataGrid)
            {
                if (dep is DataGridRow)
                {
                    return true;
                }
                if (dep is DataGridColumnHeader || dep is ScrollBar)
                {
                    return false;
                }
                dep = (dep is Visual || dep is Visual3D) ? VisualTreeHelper.GetParent(dep) : LogicalTreeHelper.GetParent(dep);
            }
            return false;
        }

        /// <summary>
        /// A new Image showing the same picture, for a place where the resource image cannot go
        /// because it already has a parent.
        /// </summary>
        public static Image CloneImage(Image image)
        {
            if (image == null)
            {
                return null;
            }
            return new Image()
            {
                Source = image.Source,
                Stretch = image.Stretch,
                Width = image.Width,
                Height = image.Height,
                Margin = image.Margin,
                HorizontalAlignment = image.HorizontalAlignment,
                VerticalAlignment = image.VerticalAlignment,
            };
        }

        /// <summary>
        /// The visible columns of the grid as CSV text, in the order shown: a header line, then
        /// one line per item with each cell's copy (clipboard) content.
        /// </summary>
        public static string DataGrid2CSV(DataGrid dataGrid)
        {
            var columns = dataGrid.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Join(",", columns.Select(c => CsvField(HeaderText(c.Header)))));
            foreach (object item in dataGrid.Items)
            {
                if (item == CollectionView.NewItemPlaceholder)
                {
                    continue;
                }
                sb.AppendLine(string.Join(",", columns.Select(c => CsvField(Convert.ToString(c.OnCopyingCellClipboardContent(item))))));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Seconds from 1970-01-01 00:00 China Standard Time to the given local time, the form
        /// the engine takes date-time condition values in.
        /// </summary>
        public static long DateTimeToLongDate(DateTime dateTime)
        {
            return (long)(dateTime - EngineEpoch).TotalSeconds;
        }

        /// <summary>
        /// Opens the address in the default browser.
        /// </summary>
        public static void ExploerUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.Error("打开网址失败:" + url, ex);
            }
        }

        /// <summary>
        /// The first IPv4 address on the page at the address (a what-is-my-IP service), or an
        /// empty string when it cannot be had.
        /// </summary>
        public static string GetPublicIP(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    Match match = Regex.Match(reader.ReadToEnd(), @"\b(\d{1,3}\.){3}\d{1,3}\b");
                    return match.Success ? match.Value : string.Empty;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("获取公网IP失败:" + url, ex);
                return string.Empty;
            }
        }

        private static string HeaderText(object header)
        {
            if (header is string)
            {
                return (string)header;
            }
            TextBlock textBlock = header as TextBlock;
            if (textBlock != null)
            {
                return textBlock.Text;
            }
            ContentControl content = header as ContentControl;
            if (content != null && content.Content is string)
            {
                return (string)content.Content;
            }
            return header is DependencyObject ? string.Empty : Convert.ToString(header);
        }

        private static string CsvField(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }
    }
}
