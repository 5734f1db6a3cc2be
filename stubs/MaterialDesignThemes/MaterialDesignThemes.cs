// Stand-in for MaterialDesignThemes.Wpf, which NuGet does not serve here: PackIcon holds its kind and
// draws nothing; DialogHost is a small working replacement that shows a dialog over its content in a popup
// and ends the task of Show with the value that CloseDialogCommand was given.
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public class PackIcon : Control
    {
        public string Kind { get; set; }
    }

    public class DialogHost : ContentControl
    {
        public static readonly RoutedCommand CloseDialogCommand = new RoutedCommand();

        private static readonly Dictionary<object, DialogHost> hosts = new Dictionary<object, DialogHost>();
        private readonly Popup popup = new Popup { Placement = PlacementMode.Center, StaysOpen = true };
        private TaskCompletionSource<object> closed;

        public string Identifier { get; set; }

        public DialogHost()
        {
            popup.PlacementTarget = this;
            Loaded += (s, e) => hosts[Identifier] = this;
            Unloaded += (s, e) => hosts.Remove(Identifier);
        }

        public static Task<object> Show(object content, object dialogIdentifier)
        {
            DialogHost host = hosts[dialogIdentifier];
            UIElement dialog = (UIElement)content;
            host.closed = new TaskCompletionSource<object>();
            dialog.CommandBindings.Add(new CommandBinding(CloseDialogCommand, (s, e) => host.Close(e.Parameter)));
            host.popup.Child = dialog;
            host.popup.IsOpen = true;
            return host.closed.Task;
        }

        private void Close(object result)
        {
            popup.IsOpen = false;
            popup.Child = null;
            closed.TrySetResult(result);
        }
    }
}
