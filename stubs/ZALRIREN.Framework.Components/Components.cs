// Stand-ins for the ZALRIREN client framework's quote components, which can't be had.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Alnonex.Framework.Api;
using Alnonex.Framework.Utility;
using ZALRIREN.Framework.Core.Cache;
using ZALRIREN.Framework.DataCenter;
using ZALRIREN.Framework.FCClientInfrastructure.Wpf;
using ZALRIREN.Framework.Models.CommonModel;

namespace ZALRIREN.Framework.Components
{
    public enum QuoteBusinessType
    {
        None,
        Send
    }

    /// <summary>
    /// What a quote panel is opened with: the orders or the quotes, and the command that closes it.
    /// </summary>
    public class CompQuoteParameter
    {
        public CompQuoteParameter(int menuId, QuoteBusinessType quoteBusinessType, List<CacheItem<QueryOrder>> orders, List<CacheItem<QueryQuote>> quotes, ICommand closeCommand)
        {
            MenuId = menuId;
            QuoteBusinessType = quoteBusinessType;
            Orders = orders;
            Quotes = quotes;
            CloseCommand = closeCommand;
        }

        public int MenuId { get; }

        public QuoteBusinessType QuoteBusinessType { get; }

        public List<CacheItem<QueryOrder>> Orders { get; }

        public List<CacheItem<QueryQuote>> Quotes { get; }

        public ICommand CloseCommand { get; }
    }

    public class QueryOrderMessage
    {
        public IEnumerable<CacheItem<QueryOrder>> QueryOrderInfoList { get; set; }
    }

    public class QueryQuoteInfoMessage
    {
        public IEnumerable<CacheItem<QueryQuote>> QueryQuoteInfoList { get; set; }
    }

    /// <summary>
    /// A quote panel: the orders or quotes it was opened with, and a close button that runs the
    /// handed-in close command. Only its content gets a DataContext, so that its own Visibility
    /// stays bound through the one it inherits.
    /// </summary>
    public class CompQuotePanelBase : UserControl
    {
        public CompQuotePanelBase()
        {
            Background = SystemColors.WindowBrush;
        }

        public void InitDataContext(IDataCenterContext dataCenterContext, ILoggerContext loggerContext, CompQuoteParameter param)
        {
            var title = new TextBlock { Text = GetType().Name + " (" + param.QuoteBusinessType + ")" };
            DockPanel.SetDock(title, Dock.Top);
            var close = new Button { Content = "Close", Command = param.CloseCommand };
            DockPanel.SetDock(close, Dock.Bottom);
            var grid = new DataGrid { IsReadOnly = true };
            grid.ItemsSource = param.Orders != null
                ? (IEnumerable)param.Orders.Select(o => o.Value).ToList()
                : param.Quotes.Select(q => q.Value).ToList();
            Content = new DockPanel { DataContext = param, Children = { title, close, grid } };
        }
    }

    public class CompQuoteSend : CompQuotePanelBase
    {
    }

    public class CompPledgeRepoQuoteSend : CompQuotePanelBase
    {
    }

    public class CompQuoteSendConfirm : CompQuotePanelBase
    {
    }

    public class CompPledgeRepoQuoteConfirm : CompQuotePanelBase
    {
    }

    public class CompRequestQuoteSendConfirm : CompQuotePanelBase
    {
    }

    /// <summary>
    /// Shows the QueryOrder that is its DataContext.
    /// </summary>
    public class CompOrderDetailBase : UserControl
    {
        public CompOrderDetailBase()
        {
            Background = SystemColors.WindowBrush;
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, new Binding("businType") { StringFormat = GetType().Name + ": businType {0}" });
            Content = text;
        }
    }

    public class CompBondOrderDetail : CompOrderDetailBase
    {
    }

    public class CompPledgeRepoOrderDetail : CompOrderDetailBase
    {
    }

    public class CompQuoteOrderSearchBar : UserControl
    {
    }

    public class CompQuoteManageSearchBar : UserControl
    {
    }

    public class CompPledgeRepoQuoteSearchBar : UserControl
    {
    }

    public class CompPledgeRepoQuoteList : UserControl
    {
    }

    /// <summary>
    /// The data center's orders, a check box each. Send quote sends the checked ones; Order detail
    /// runs the inherited DataContext's OpenOrderDetailCommand with the selected row.
    /// </summary>
    public class CompQuoteOrderSummary : UserControl
    {
        public CompQuoteOrderSummary()
        {
            var rows = Singleton<DataCenterContext>.Instance.Orders.Select(o => new BoolComposite<CacheItem<QueryOrder>> { Entity = o }).ToList();
            var grid = SummaryLayout.RowGrid(rows, "Entity.Value.businType");
            var send = new Button { Content = "Send quote" };
            send.Click += (s, e) => Singleton<HFMessageContext>.Instance.Send(
                new QueryOrderMessage { QueryOrderInfoList = rows.Where(r => r.IsChecked).Select(r => r.Entity).ToList() }, "SendQuoteCommand");
            var detail = new Button { Content = "Order detail" };
            detail.SetBinding(Button.CommandProperty, "OpenOrderDetailCommand");
            detail.SetBinding(Button.CommandParameterProperty, new Binding("SelectedItem") { Source = grid });
            Content = SummaryLayout.WithButtons(grid, send, detail);
        }
    }

    /// <summary>
    /// The data center's quotes, a check box each, with their own view model. Confirm and modify
    /// send the checked ones; they are enabled only while interaction is allowed.
    /// </summary>
    public class CompQuoteSummary : UserControl
    {
        public CompQuoteSummary()
        {
            var viewModel = new CompQuoteSummaryViewModel();
            DataContext = viewModel;
            var confirm = new Button { Content = "Confirm quote" };
            confirm.Click += (s, e) => viewModel.SendChecked("QuoteConfirmCommand");
            var modify = new Button { Content = "Modify quote" };
            modify.Click += (s, e) => viewModel.SendChecked("ModifyQuoteCommand");
            confirm.SetBinding(IsEnabledProperty, "IsInteractAllowed");
            modify.SetBinding(IsEnabledProperty, "IsInteractAllowed");
            var grid = SummaryLayout.RowGrid(viewModel.Quotes, "Entity.Value.BusinType", "Entity.Value.InbkQuoteMethod");
            Content = SummaryLayout.WithButtons(grid, confirm, modify);
        }
    }

    public class CompQuoteSummaryViewModel : FCViewModelBase
    {
        private bool _isInteractAllowed;

        public CompQuoteSummaryViewModel() : base(new LoggerContext())
        {
            Quotes = Singleton<DataCenterContext>.Instance.Quotes.Select(q => new BoolComposite<CacheItem<QueryQuote>> { Entity = q }).ToList();
        }

        public List<BoolComposite<CacheItem<QueryQuote>>> Quotes { get; }

        /// <summary>
        /// Whether the confirm and modify buttons are enabled; it follows the check box, unchecked at first.
        /// </summary>
        public bool IsInteractAllowed
        {
            get { return _isInteractAllowed; }
            private set
            {
                _isInteractAllowed = value;
                OnPropertyChanged("IsInteractAllowed");
            }
        }

        public void AllowInteractChanged(CheckBox checkBox, bool allow)
        {
            IsInteractAllowed = allow;
        }

        public void SendChecked(string token)
        {
            Singleton<HFMessageContext>.Instance.Send(
                new QueryQuoteInfoMessage { QueryQuoteInfoList = Quotes.Where(q => q.IsChecked).Select(q => q.Entity).ToList() }, token);
        }
    }

    internal static class SummaryLayout
    {
        /// <summary>
        /// A grid of BoolComposite rows: a check box column, then one read-only column a path.
        /// </summary>
        public static DataGrid RowGrid(IEnumerable rows, params string[] paths)
        {
            var grid = new DataGrid { AutoGenerateColumns = false, CanUserAddRows = false, ItemsSource = rows };
            grid.Columns.Add(new DataGridCheckBoxColumn { Binding = new Binding("IsChecked") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged } });
            foreach (var path in paths)
                grid.Columns.Add(new DataGridTextColumn { Header = path.Substring(path.LastIndexOf('.') + 1), Binding = new Binding(path), IsReadOnly = true });
            return grid;
        }

        public static DockPanel WithButtons(UIElement body, params Button[] buttons)
        {
            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (var button in buttons)
                bar.Children.Add(button);
            DockPanel.SetDock(bar, Dock.Top);
            return new DockPanel { Children = { bar, body } };
        }
    }
}
