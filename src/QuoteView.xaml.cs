/*
 * Code-behind for the quote view: it builds the view model with this view and the plugin, sets it
 * as the data context, and forwards checkbox and collapse events.
 */
using ZALRIREN.Framework.Components;
using System.Windows;
using System.Windows.Controls;

namespace ZALRIREN.Plugins.Quote
{
    /// <summary>
    /// Interaction logic for QuoteView.xaml
    /// </summary>
    public partial class QuoteView : UserControl
    {
        private QuotePlugin _plugin;

        private QuoteViewModel _viewModel;

        public QuoteView(QuotePlugin plugin)
        {
            InitializeComponent();
            _plugin = plugin;
            _viewModel = new QuoteViewModel(this, plugin);
            DataContext = _viewModel;
        }

        /// <summary>
        /// The checkbox and its new state go to the summary component's view model, false here and
        /// true in the Checked handler.
        /// </summary>
        private void CbAllowInteract_Unchecked(object sender, RoutedEventArgs e)
        {
            (CompQuoteSummary.DataContext as CompQuoteSummaryViewModel).AllowInteractChanged(cbAllowInteract,false);
        }

        private void CbAllowInteract_Checked(object sender, RoutedEventArgs e)
        {
            (CompQuoteSummary.DataContext as CompQuoteSummaryViewModel).AllowInteractChanged(cbAllowInteract, true);
        }

        private void ZalrirenTabControl_Collapsed(object sender, RoutedEventArgs e)
        {
            // Auto sizes the fourth row to its content, so the row can shrink when the tab control
            // collapses.
            RowFour.Height = GridLength.Auto;
        }
    }
}
