/*
 * Chooses the icon for a position row from its direction and position type. values[0] is parsed as
 * a Direct and values[1] as a PositionType, and the pair selects one of four application
 * resources: DirectCoverIconBO, DirectCoverIconBC, DirectCoverIconSO or DirectCoverIconSC. The
 * Image content of that resource goes through ClientUtils.CloneImage and the result is returned.
 * Any other combination, or missing input, yields an empty Image, and conversion back is not
 * supported.
 */
using System;
using System.Windows.Data;
using CppBllWrapper.FutureBiz;
using System.Windows.Controls;
using System.Windows;
using Image = System.Windows.Controls.Image;
using SELREREX.Utility.Common;
namespace SELREREX.TradePeak.Converter
{
    public class DirectCoverIconConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // An empty Image, not null, is the fallback, so the binding target receives an Image
            // element in every case.
            Image image = new Image();
            if (values.Length <= 0 || values[0] == null)
            {
                return image;
            }
            Direct p1;
            PositionType p2;
            // Both values are parsed from their text form; when parsing fails, TryParse leaves the
            // enum's default value, so unparsable input is not rejected.
            Enum.TryParse<Direct>(string.Format("{0}", values[0]), out p1);
            Enum.TryParse<PositionType>(string.Format("{0}", values[1]), out p2);
            // Every direction other than _Buy goes to the else branch.
            if (p1 == Direct._Buy)
            {
                switch (p2)
                {
                    case PositionType.Today:
                        {
                            // The resource must be a ContentControl, because the as-cast gives
                            // null for any other type before Content is read.
                            var content = Application.Current.Resources["DirectCoverIconBO"] as ContentControl;
                            // Only Image content is used; any other content leaves the empty
                            // fallback image.
                            if (content.Content is Image)
                            {
                                image = ClientUtils.CloneImage(content.Content as Image);
                            }
                        }
                        break;
                    case PositionType.History:
                        {
                            var content = Application.Current.Resources["DirectCoverIconBC"] as ContentControl;
                            if (content.Content is Image)
                            {
                                image = ClientUtils.CloneImage(content.Content as Image);
                            }

                        }
                        break;
                    // PositionType values other than Today and History keep the empty image.
                    default:
                        break;
                }

            }
            else
            {
                switch (p2)
                {
                    case PositionType.Today:
                        {
                            var content = Application.Current.Resources["DirectCoverIconSO"] as ContentControl;
                            if (content.Content is Image)
                            {
                                image = ClientUtils.CloneImage(content.Content as Image);
                            }
                        }
                        break;
                    case PositionType.History:
                        {
                            var content = Application.Current.Resources["DirectCoverIconSC"] as ContentControl;
                            if (content.Content is Image)
                            {
                                image = ClientUtils.CloneImage(content.Content as Image);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            return image;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
