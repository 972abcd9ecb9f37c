// The start: a small host that does the host program's part for the quote plug-in, on the
// stand-ins of stubs/. Usage: QuoteHost <user name>
using System;
using System.Windows;
using Alnonex.Framework.Api;
using Alnonex.Framework.PluginBase;
using Alnonex.Framework.Utility;
using ZALRIREN.Framework.Core;
using ZALRIREN.Framework.Core.Cache;
using ZALRIREN.Framework.DataCenter;
using ZALRIREN.Framework.Models;
using ZALRIREN.Framework.Models.CommonModel;
using ZALRIREN.Framework.ThemeManagement;
using ZALRIREN.Plugins.Quote;

namespace QuoteHost
{
    public static class Program
    {
        /// <summary>
        /// WPF requires the thread that creates its windows and controls to be a single-threaded
        /// apartment, so without this attribute building the view or the Application throws.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            var context = new SignInContext();
            // With no argument, or a blank one, no name is signed in and VerifyAuthorization
            // returns false.
            if (args.Length > 0)
                context.SignIn(args[0]);

            // The session's orders and quotes, one for each branch of the quote view model.
            var dataCenter = Singleton<DataCenterContext>.Instance;
            // These go into the same Singleton instance that the summary components read, and
            // those components copy the lists when they are constructed, so the data must be in
            // place before Open builds the view.
            dataCenter.Orders.Add(Order(BusinessType.Bond));
            dataCenter.Orders.Add(Order(BusinessType.PledgedRepo));
            dataCenter.Quotes.Add(Quote(BusinessType.Bond, QuoteMethod.AskForPrice));
            dataCenter.Quotes.Add(Quote(BusinessType.Bond, QuoteMethod.QuoteRequest));
            dataCenter.Quotes.Add(Quote(BusinessType.Bond, QuoteMethod.Anonymous));
            dataCenter.Quotes.Add(Quote(BusinessType.PledgedRepo, QuoteMethod.AskForPrice));

            var plugin = new QuotePlugin(context, new ThemeManager(), new LoggerContext(), dataCenter, new CoreContext())
            {
                Item = new PluginItem { MenuItem = new MenuItem { menu_id = 1 } }
            };
            System.Windows.Controls.Control view;
            try
            {
                view = plugin.Open();
            }
            catch (InvalidOperationException e)
            {
                // An InvalidOperationException from Open is shown in a message box, and Main then
                // returns without starting the application; other exceptions are not caught here.
                MessageBox.Show(e.Message);
                return;
            }
            new Application().Run(new Window { Title = "Quote", Content = view });
        }

        private static CacheItem<QueryOrder> Order(BusinessType type)
        {
            return new CacheItem<QueryOrder> { Value = new QueryOrder { businType = (int)type } };
        }

        private static CacheItem<QueryQuote> Quote(BusinessType type, QuoteMethod method)
        {
            // The enums are stored as ints, so Quote(BusinessType.PledgedRepo,
            // QuoteMethod.AskForPrice) gives BusinType 1 and InbkQuoteMethod 0.
            return new CacheItem<QueryQuote> { Value = new QueryQuote { BusinType = (int)type, InbkQuoteMethod = (int)method } };
        }
    }
}
