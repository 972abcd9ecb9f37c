/*
 * Hosts the quote screen as a plugin. The constructor keeps the injected services in internal
 * read-only fields, so the view model can read the logger and data center contexts through its
 * plugin reference. ProvideView builds the view on first request, and creation fails when
 * authorization is not verified.
 */
using Alnonex.Framework.Api;
using Alnonex.Framework.PluginBase;
using ZALRIREN.Framework.DataCenter;
using ZALRIREN.Framework.ThemeManagement;
using System;
using System.Windows.Controls;

namespace ZALRIREN.Plugins.Quote
{
    /// <summary>
    /// 插件
    /// </summary>
    public class QuotePlugin : Plugin
    {
        /// <summary>
        /// 容器
        /// </summary>
        internal readonly IContext _context;

        /// <summary>
        /// 主题管理
        /// </summary>
        internal readonly IThemeManager _themeManager;

        /// <summary>
        /// 日志上下文
        /// </summary>
        internal readonly ILoggerContext _loggerContext;

        /// <summary>
        /// 数据中心
        /// </summary>
        internal readonly IDataCenterContext _dataCenterContext;

        internal readonly ZALRIREN.Framework.Core.ICoreContext _coreContext;

        /// <summary>
        /// 当前视图
        /// </summary>
        private QuoteView _currentView;

        /// <summary>
        /// 初始化 QuotePlugin 类的新实例
        /// </summary>
        public QuotePlugin(IContext context, IThemeManager themeManager, ILoggerContext loggerContext, IDataCenterContext dataCenterContext, ZALRIREN.Framework.Core.ICoreContext coreContext)
        {
            _context = context;
            _themeManager = themeManager;
            _loggerContext = loggerContext;
            _dataCenterContext = dataCenterContext;
            _coreContext = coreContext;
        }

        /// <summary>
        /// 提供控件视图
        /// </summary>
        protected override Control ProvideView()
        {
            // The view is created once and cached, so every later request returns the same
            // QuoteView with its single view model and that model's message registrations.
            if (this._currentView == null)
                this._currentView = new QuoteView(this);

            return this._currentView;
        }

        protected override void OnCreated(object sender, EventArgs args)
        {
            base.OnCreated(sender, args);
            // Runs after the base handler, so a failed authorization check throws only once the
            // base creation work has finished.
            if (!_context.VerifyAuthorization())
                throw new InvalidOperationException("Please login the system before any operation");
        }
    }
}
