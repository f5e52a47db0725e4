// Stand-in for the third-party Xceed WPF Toolkit control library: maps its XAML namespace onto
// the stand-in's CLR namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
