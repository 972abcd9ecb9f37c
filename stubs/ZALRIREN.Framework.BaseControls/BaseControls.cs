// Stand-ins for the ZALRIREN client framework's base controls, which can't be had.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ZALRIREN.Framework.BaseControls
{
    public class ZalrirenCheckBox : CheckBox
    {
    }

    /// <summary>
    /// An overlay: its content over a shaded background that covers what lies beneath.
    /// </summary>
    public class PopupPanel : Border
    {
        public PopupPanel()
        {
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            Padding = new Thickness(40);
        }
    }

    public static class ZalrirenMessageBox
    {
        public static void Show(string text)
        {
            MessageBox.Show(text);
        }
    }

    /// <summary>
    /// A tab control whose content a double-click on a tab header hides or shows again;
    /// hiding it raises Collapsed.
    /// </summary>
    public class ZalrirenTabControl : TabControl
    {
        public static readonly RoutedEvent CollapsedEvent = EventManager.RegisterRoutedEvent(
            "Collapsed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ZalrirenTabControl));

        public event RoutedEventHandler Collapsed
        {
            add { AddHandler(CollapsedEvent, value); }
            remove { RemoveHandler(CollapsedEvent, value); }
        }

        protected override void OnPreviewMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDoubleClick(e);
            var content = GetTemplateChild("PART_SelectedContentHost") as UIElement;
            if (content == null || !(ContainerFromElement(this, e.OriginalSource as DependencyObject) is TabItem))
                return;
            content.Visibility = content.Visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
            if (content.Visibility == Visibility.Collapsed)
                RaiseEvent(new RoutedEventArgs(CollapsedEvent, this));
        }
    }
}
