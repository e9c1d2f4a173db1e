// Stands in for ReactiveUI.WPF's XAML namespace mapping.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://reactiveui.net", "ReactiveUI")]
