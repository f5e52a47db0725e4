/*
 * Swaps the theme merged into the application resources at run time: it builds the theme's path
 * under one fixed folder, finds the merged dictionary loaded from that folder, and then replaces
 * it in place or adds the new one, so that one theme stays merged.
 */
using System;
using System.Linq;
using System.Windows;

namespace SELREREX.TradePeak.Common
{
    /// <summary>
    /// 主题帮助类
    /// </summary>
    public sealed class ThemeFactory
    {
        private const string ThemeFolder = "/SELREREX.TradePeak;component/Themes/";

        /// <summary>
        /// Puts the theme /Themes/{name}/{name}.xaml in place of the theme merged into the
        /// application resources (App merges Default at start-up).
        /// </summary>
        public static void ChangeTheme(string themeName)
        {
            if (Application.Current == null || string.IsNullOrEmpty(themeName))
                return;

            Uri source = new Uri(string.Format("{0}{1}/{1}.xaml", ThemeFolder, themeName), UriKind.Relative);
            var dictionaries = Application.Current.Resources.MergedDictionaries;
            // The first merged dictionary whose source starts with the theme folder counts as the
            // current theme.
            ResourceDictionary current = dictionaries.FirstOrDefault(d => d.Source != null && d.Source.OriginalString.StartsWith(ThemeFolder, StringComparison.OrdinalIgnoreCase));
            // Asking for the theme already in place does nothing; the paths are compared without
            // regard to case.
            if (current != null && current.Source.OriginalString.Equals(source.OriginalString, StringComparison.OrdinalIgnoreCase))
                return;

            ResourceDictionary theme = new ResourceDictionary { Source = source };
            if (current == null)
            {
                dictionaries.Add(theme);
            }
            else
            {
                dictionaries[dictionaries.IndexOf(current)] = theme;
            }
        }
    }
}
