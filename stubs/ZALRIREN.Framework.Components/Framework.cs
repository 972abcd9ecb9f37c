// Stand-ins for the ZALRIREN client framework's services and models, which can't be had.
using System.Collections.Generic;
using System.ComponentModel;
using Alnonex.Framework.Api;
using ZALRIREN.Framework.Core.Cache;
using ZALRIREN.Framework.DataCenter;
using ZALRIREN.Framework.Models.CommonModel;

namespace ZALRIREN.Framework.DataCenter
{
    public interface IDataCenterContext
    {
    }

    /// <summary>
    /// The session's orders and quotes. The components read the Singleton instance.
    /// </summary>
    public class DataCenterContext : IDataCenterContext
    {
        public List<CacheItem<QueryOrder>> Orders { get; } = new List<CacheItem<QueryOrder>>();

        public List<CacheItem<QueryQuote>> Quotes { get; } = new List<CacheItem<QueryQuote>>();
    }
}

namespace ZALRIREN.Framework.ThemeManagement
{
    public interface IThemeManager
    {
    }

    public class ThemeManager : IThemeManager
    {
    }
}

namespace ZALRIREN.Framework.Core
{
    public interface ICoreContext
    {
    }

    public class CoreContext : ICoreContext
    {
    }
}

namespace ZALRIREN.Framework.Core.Cache
{
    public class CacheItem<T>
    {
        public T Value { get; set; }
    }
}

namespace ZALRIREN.Framework.Models
{
    public class MenuItem
    {
        public int menu_id { get; set; }
    }
}

namespace ZALRIREN.Framework.Models.CommonModel
{
    public enum BusinessType
    {
        Bond,
        PledgedRepo
    }

    public enum QuoteMethod
    {
        AskForPrice,
        QuoteRequest,
        Anonymous
    }

    public class QueryOrder
    {
        public int businType { get; set; }
    }

    public class QueryQuote
    {
        public int BusinType { get; set; }

        public int InbkQuoteMethod { get; set; }
    }

    /// <summary>
    /// A row with a check flag.
    /// </summary>
    public class BoolComposite<T>
    {
        public bool IsChecked { get; set; }

        public T Entity { get; set; }
    }
}

namespace ZALRIREN.Framework.FCClientInfrastructure.Wpf
{
    public class FCViewModelBase : INotifyPropertyChanged
    {
        protected ILoggerContext Logger { get; }

        protected IDataCenterContext DataCenterContext { get; private set; }

        public FCViewModelBase(ILoggerContext loggerContext)
        {
            Logger = loggerContext;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void BoundDataCenter(IDataCenterContext dataCenterContext)
        {
            DataCenterContext = dataCenterContext;
        }
    }
}
