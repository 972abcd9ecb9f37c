/*
 * Opens and closes the quote send, confirm and order detail panels in response to messages. The
 * constructor registers three handlers with the shared HFMessageContext instance. Each handler
 * checks the first quote or order's business type, and for confirm also its quote method. It then
 * sets one Open flag, which raises a change notification when it flips, and calls InitDataContext
 * on the matching child of the view with a CompQuoteParameter. That parameter carries the menu id,
 * a QuoteBusinessType, the order or quote list and a close command, which later clears the flag
 * again.
 */
using Alnonex.Framework.Utility;
using ZALRIREN.Framework.Components;
using ZALRIREN.Framework.FCClientInfrastructure.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using ZALRIREN.Framework.Core.Cache;
using System.Windows.Controls;
using System.Windows.Input;
using ZALRIREN.Framework.Models.CommonModel;
using ZALRIREN.Framework.Models;
using ZALRIREN.Framework.BaseControls;

namespace ZALRIREN.Plugins.Quote
{
    /// <summary>
    /// 询价方视图模型
    /// </summary>
    public class QuoteViewModel : FCViewModelBase
    {
        /// <summary>
        /// 视图层
        /// </summary>
        private QuoteView _view;

        /// <summary>
        /// 插件
        /// </summary>
        internal QuotePlugin _plugin;

        /// <summary>
        /// 菜单Id
        /// </summary>
        private int? _currentMenuId;

        /// <summary>
        /// 初始化QuoteViewModel类
        /// </summary>
        public QuoteViewModel(QuoteView view,QuotePlugin plugin):base(plugin._loggerContext)
        {
            // The view reference lets the handlers initialize its named child panels. The plugin
            // supplies the data center and logger contexts passed to each of them.
            _view = view;           
            _plugin = plugin;

            // Binds the plugin's data center context through the base class before any message
            // handler is registered.
            BoundDataCenter(_plugin._dataCenterContext);

            // Stays null when the plugin has no item, or its MenuItem is not a ZALRIREN MenuItem.
            // The handlers then pass 0.
            _currentMenuId = (_plugin?.Item?.MenuItem as ZALRIREN.Framework.Models.MenuItem)?.menu_id;

            // Registration uses this instance and a string key. The confirm and modify handlers
            // both take QueryQuoteInfoMessage and differ only by their key strings.
            Singleton<HFMessageContext>.Instance.Register<QueryQuoteInfoMessage>(this, "QuoteConfirmCommand", OnQuoteConfirmCommand);

            Singleton<HFMessageContext>.Instance.Register<QueryQuoteInfoMessage>(this, "ModifyQuoteCommand", OnModifyQuoteCommand);

            // Send messages carry orders rather than quotes, in a QueryOrderMessage.
            Singleton<HFMessageContext>.Instance.Register<QueryOrderMessage>(this, "SendQuoteCommand", OnSendQuoteCommand);
        }

        /// <summary>
        /// The Open flags below raise PropertyChanged only when the value changes. Setting true on
        /// a flag that is already true raises nothing, while the handler that set it still calls
        /// InitDataContext again.
        /// </summary>
        private bool _openPledgeRepoQuoteSendView;

        /// <summary>
        /// 获取或设置是否打开质押式回购报价发送视图
        /// </summary>
        public bool OpenPledgeRepoQuoteSendView
        {
            get
            {
                return _openPledgeRepoQuoteSendView;
            }
            set
            {
                if (_openPledgeRepoQuoteSendView != value)
                {
                    this._openPledgeRepoQuoteSendView = value;
                    OnPropertyChanged("OpenPledgeRepoQuoteSendView");
                }
            }
        }

        /// <summary>
        /// Set only by the pledged repo confirm path, for AskForPrice quotes.
        /// </summary>
        private bool _openPledgeRepoQuoteSendConfirmView;

        /// <summary>
        /// 获取或设置是否打开质押式回购报价发送确认界面
        /// </summary>
        public bool OpenPledgeRepoQuoteSendConfirmView
        {
            get
            {
                return _openPledgeRepoQuoteSendConfirmView;
            }
            set
            {
                if (_openPledgeRepoQuoteSendConfirmView != value)
                {
                    this._openPledgeRepoQuoteSendConfirmView = value;
                    OnPropertyChanged("OpenPledgeRepoQuoteSendConfirmView");
                }
            }
        }

        /// <summary>
        /// Set by both the send and modify handlers for bond work. CloseQuoteSendCommand clears it
        /// together with the pledged repo send flag.
        /// </summary>
        private bool _openQuoteSendView;

        /// <summary>
        /// 获取或设置是否打开债券交易报价发送视图
        /// </summary>
        public bool OpenQuoteSendView
        {
            get
            {
                return _openQuoteSendView;
            }
            set
            {
                if(_openQuoteSendView!=value)
                {
                    this._openQuoteSendView = value;
                    OnPropertyChanged("OpenQuoteSendView");
                }
            }
        }

        private bool _openQuoteSendConfirmView;

        /// <summary>
        /// 获取或设置是否打开债券交易报价发送确认界面
        /// </summary>
        public bool OpenQuoteSendConfirmView
        {
            get
            {
                return _openQuoteSendConfirmView;
            }
            set
            {
                if (_openQuoteSendConfirmView != value)
                {
                    this._openQuoteSendConfirmView = value;
                    OnPropertyChanged("OpenQuoteSendConfirmView");
                }
            }
        }

        private bool _openRequestQuoteSendConfirmView;

        /// <summary>
        /// 获取或设置是否打开请求报价报价发送确认界面
        /// </summary>
        public bool OpenRequestQuoteSendConfirmView
        {
            get
            {
                return _openRequestQuoteSendConfirmView;
            }
            set
            {
                if (_openRequestQuoteSendConfirmView != value)
                {
                    this._openRequestQuoteSendConfirmView = value;
                    OnPropertyChanged("OpenRequestQuoteSendConfirmView");
                }
            }
        }



        /// <summary>
        /// 报价发送命令
        /// </summary>
        private void OnSendQuoteCommand(QueryOrderMessage orders)
        {
            // Nothing happens for a null message, a null list, or a list that does not hold
            // exactly one order; two selected orders, for example, open no panel.
            if (orders!=null && orders.QueryOrderInfoList!=null)
            {
                List<CacheItem<QueryOrder>> order = orders.QueryOrderInfoList.ToList();
                if (order.Any() && order.Count()==1)
                {
                    // Only bond and pledged repo orders open a send panel; any other business type
                    // is ignored.
                    if(order.First().Value.businType==(int)BusinessType.Bond)
                    {
                        OpenQuoteSendView = true;
                        // The order list goes in the third argument with null quotes and
                        // QuoteBusinessType.None. The confirm and modify handlers do the opposite,
                        // passing quotes with Send.
                        CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.None,order,null,CloseQuoteSendCommand);                                                
                        _view.QuoteSend.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                    }
                    else if (order.First().Value.businType == (int)BusinessType.PledgedRepo)
                    {
                        OpenPledgeRepoQuoteSendView = true;
                        // Both branches pass CloseQuoteSendCommand as the close action.
                        CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.None, order, null, CloseQuoteSendCommand);
                        _view.PledgeRepoQuoteSend.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                    }
                }
            }
        }

        /// <summary>
        /// 报价确认命令
        /// </summary>
        private void OnQuoteConfirmCommand(QueryQuoteInfoMessage quotes) 
        {
            if (quotes != null && quotes.QueryQuoteInfoList != null)
            {
                // The list is built once, so the first item is read from the same list that is
                // handed to the panel. Later items never affect which panel opens.
                List<CacheItem<QueryQuote>> quote = quotes.QueryQuoteInfoList.ToList();
                if (quote.Any())
                {
                    CacheItem<QueryQuote> quoteItem = quote.FirstOrDefault();
                    // A null first item or a null value opens nothing and shows no message.
                    if(quoteItem!=null && quoteItem.Value!=null)
                    {
                        // Quotes of any business type other than bond or pledged repo fall through
                        // both branches and open nothing.
                        if (quoteItem.Value.BusinType == (int)BusinessType.Bond)
                        {
                            // For bonds, AskForPrice opens the bond confirm panel and QuoteRequest
                            // opens the request-quote confirm panel. Each has its own close
                            // command, so closing one leaves the other's flag untouched.
                            if(quoteItem.Value.InbkQuoteMethod==(int)QuoteMethod.AskForPrice)
                            {
                                OpenQuoteSendConfirmView = true;
                                CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.Send, null, quote, CloseBondTradeQuoteConfirmCommand);
                                _view.BondTradeQuoteConfirm.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                            }
                            else if(quoteItem.Value.InbkQuoteMethod == (int)QuoteMethod.QuoteRequest)
                            {
                                OpenRequestQuoteSendConfirmView = true;
                                CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.Send, null, quote, CloseRequestQuoteSendConfirmCommand);
                                _view.BondTradeRequestQuoteConfirm.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                            }
                            else
                            {
                                // Any other method is named in the message box: Anonymous gets its
                                // own label, and every remaining value gets the default label set
                                // here.
                                string quoteMethodName = "不限";
                                if(quoteItem.Value.InbkQuoteMethod == (int)QuoteMethod.Anonymous)
                                {
                                    quoteMethodName = "匿名";
                                }
                                ZalrirenMessageBox.Show("报价方式应当为请求报价或者对话报价,当前报价方式为:" + quoteMethodName);
                            }
                        }
                        else if (quoteItem.Value.BusinType == (int)BusinessType.PledgedRepo)
                        {
                            // Pledged repo accepts only AskForPrice; QuoteRequest and every other
                            // method fall through to the message box below.
                            if (quoteItem.Value.InbkQuoteMethod == (int)QuoteMethod.AskForPrice)
                            {
                                OpenPledgeRepoQuoteSendConfirmView = true;
                                CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.Send, null, quote, ClosePledgeRepoQuoteConfirmCommand);
                                _view.PledgeRepoQuoteConfirm.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                            }
                            else
                            {
                                string quoteMethodName = "不限";
                                if (quoteItem.Value.InbkQuoteMethod == (int)QuoteMethod.Anonymous)
                                {
                                    quoteMethodName = "匿名";
                                }
                                ZalrirenMessageBox.Show("报价方式应当为请求报价或者对话报价,当前报价方式为:" + quoteMethodName);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 报价修改命令
        /// </summary>
        private void OnModifyQuoteCommand(QueryQuoteInfoMessage quotes) 
        {
            if (quotes != null && quotes.QueryQuoteInfoList != null)
            {
                List<CacheItem<QueryQuote>> quote = quotes.QueryQuoteInfoList.ToList();
                if (quote.Any())
                {
                    // As in confirm, the first quote's business type chooses the panel: a pledged
                    // repo quote opens the pledged repo send panel, any other the bond send panel,
                    // both with QuoteBusinessType.Send. It opens for any non-empty list.
                    if (quote.FirstOrDefault()?.Value?.BusinType == (int)BusinessType.PledgedRepo)
                    {
                        OpenPledgeRepoQuoteSendView = true;
                        // Unlike the send handler, the order argument is null and the whole quote
                        // list is passed.
                        CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.Send, null, quote, CloseQuoteSendCommand);
                        _view.PledgeRepoQuoteSend.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                    }
                    else
                    {
                        // Also reached when the first item or its value is null, since the
                        // null-conditional comparison is then false.
                        OpenQuoteSendView = true;
                        CompQuoteParameter param = new CompQuoteParameter(_currentMenuId ?? 0, QuoteBusinessType.Send, null, quote, CloseQuoteSendCommand);
                        _view.QuoteSend.InitDataContext(_plugin._dataCenterContext, _plugin._loggerContext, param);
                    }
                }
            }
        }

        private ICommand _closeQuoteSendCommand;

        /// <summary>
        /// 关闭报价发送视图命令
        /// </summary>
        public ICommand CloseQuoteSendCommand
        {
            get
            {
                // Commands are created on first read and cached, so the instance handed to a panel
                // in a CompQuoteParameter is the same one any binding reads later.
                return _closeQuoteSendCommand ?? (_closeQuoteSendCommand = new RelayCommand(OnCloseQuoteSendCommand));
            }
        }

        /// <summary>
        /// 关闭报价发送视图
        /// </summary>
        private void OnCloseQuoteSendCommand()
        {
            // Clears both send flags, since send and modify may have opened either the bond or the
            // pledged repo send panel.
            OpenQuoteSendView = false;
            OpenPledgeRepoQuoteSendView = false;
        }

        private ICommand _closeBondTradeQuoteConfirmCommand;

        /// <summary>
        /// 关闭询价或请求报价发送视图命令
        /// </summary>
        public ICommand CloseBondTradeQuoteConfirmCommand
        {
            get
            {
                return _closeBondTradeQuoteConfirmCommand ?? (_closeBondTradeQuoteConfirmCommand = new RelayCommand(OnCloseQuoteSendConfirmCommand));
            }
        }

        /// <summary>
        /// 关闭询价或请求报价发送视图
        /// </summary>
        private void OnCloseQuoteSendConfirmCommand()
        {
            // The bond confirm close clears only its own flag; the request-quote and pledged repo
            // confirm panels have their own close commands.
            OpenQuoteSendConfirmView = false;
        }

        private ICommand _closePledgeRepoQuoteConfirmCommand;

        /// <summary>
        /// 关闭回购报价发送视图命令
        /// </summary>
        public ICommand ClosePledgeRepoQuoteConfirmCommand
        {
            get
            {
                return _closePledgeRepoQuoteConfirmCommand ?? (_closePledgeRepoQuoteConfirmCommand = new RelayCommand(OnClosePledgeRepoQuoteConfirmCommand));
            }
        }

        /// <summary>
        /// 关闭回购报价发送视图
        /// </summary>
        private void OnClosePledgeRepoQuoteConfirmCommand()
        {
            OpenPledgeRepoQuoteSendConfirmView = false;
        }

        private UserControl _compOrderDetail;

        /// <summary>
        /// 获取或设置显示的订单组件
        /// </summary>
        public UserControl CompOrderDetail
        {
            get
            {
                return _compOrderDetail;
            }
            set
            {
                // Unlike the Open flags, this setter and the two below notify on every assignment,
                // even when the value is unchanged.
                this._compOrderDetail = value;
                OnPropertyChanged("CompOrderDetail");
            }
        }

        private bool _isDetailPanelOpen;

        /// <summary>
        /// 订单详情面板是否打开
        /// </summary>
        public bool IsDetailPanelOpen
        {
            get
            {
                return _isDetailPanelOpen;
            }
            set
            {
                this._isDetailPanelOpen = value;
                OnPropertyChanged("IsDetailPanelOpen");
            }
        }

        private QueryOrder _selectedOrder;

        /// <summary>
        /// 订单详情选择订单
        /// </summary>
        public QueryOrder SelectedOrder
        {
            get
            {
                return _selectedOrder;
            }
            set
            {
                this._selectedOrder = value;
                OnPropertyChanged("SelectedOrder");
            }
        }

        private ICommand _openOrderDetailCommand;

        /// <summary>
        /// 打开订单详情命令
        /// </summary>
        public ICommand OpenOrderDetailCommand
        {
            get
            {
                // RelayCommand<object> passes the command parameter through untyped, and the cast
                // in the handler decides whether it is usable.
                return _openOrderDetailCommand ?? (_openOrderDetailCommand = new RelayCommand<object>(ExecuteOpenOrderDetailCommand));
            }
        }

        /// <summary>
        /// 打开订单详情
        /// </summary>
        private void ExecuteOpenOrderDetailCommand(object param)
        {
            // The parameter must be a BoolComposite wrapping a cached QueryOrder. Anything else,
            // including null, leaves the panel state unchanged.
            BoolComposite<CacheItem<QueryOrder>> order = param as BoolComposite<CacheItem<QueryOrder>>;
            if (order != null)
            {
                // The panel is marked open before its content is chosen, and SelectedOrder is not
                // set on this path.
                IsDetailPanelOpen = true;
                // A pledged repo order gets the repo detail control and every other business type
                // gets the bond one. A new control is built on each call, so earlier detail state
                // is not kept.
                if (order.Entity.Value.businType == (int)BusinessType.Bond)
                {
                    CompOrderDetail = new CompBondOrderDetail();
                }
                else if (order.Entity.Value.businType == (int)BusinessType.PledgedRepo)
                {
                    CompOrderDetail = new CompPledgeRepoOrderDetail();
                }
                else
                {
                    CompOrderDetail = new CompBondOrderDetail();
                }
                // The detail control's data context is the QueryOrder itself, not the cache item
                // or its wrapper.
                CompOrderDetail.DataContext = order.Entity.Value;
            }
        }

        private ICommand _closeOrderDetailCommand;

        /// <summary>
        /// 关闭订单详情面板命令
        /// </summary>
        public ICommand CloseOrderDetailCommand
        {
            get
            {
                return _closeOrderDetailCommand ?? (_closeOrderDetailCommand = new RelayCommand(ExecuteCloseOrderDetailCommand));
            }
        }

        /// <summary>
        /// 关闭订单详情面板
        /// </summary>
        private void ExecuteCloseOrderDetailCommand()
        {
            // Only hides the panel; the last detail control stays in CompOrderDetail until the
            // next open replaces it.
            IsDetailPanelOpen = false;
        }

        private ICommand _closeRequestQuoteSendConfirmCommand;

        /// <summary>
        /// 关闭请求报价发送视图命令
        /// </summary>
        public ICommand CloseRequestQuoteSendConfirmCommand
        {
            get
            {
                return _closeRequestQuoteSendConfirmCommand ?? (_closeRequestQuoteSendConfirmCommand = new RelayCommand(OnCloseRequestQuoteSendConfirmCommand));
            }
        }

        /// <summary>
        /// 关闭请求报价发送视图
        /// </summary>
        private void OnCloseRequestQuoteSendConfirmCommand()
        {
            // Cleared only by this command, which the bond QuoteRequest confirm path passes to its
            // panel.
            OpenRequestQuoteSendConfirmView = false;
        }
    }
}
