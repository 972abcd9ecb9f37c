// Stand-in for the Alnonex plug-in framework's plug-in base, which can't be had.
using System;
using System.Windows.Controls;

namespace Alnonex.Framework.PluginBase
{
    /// <summary>
    /// What the host opened the plug-in from.
    /// </summary>
    public class PluginItem
    {
        public object MenuItem { get; set; }
    }

    /// <summary>
    /// A plug-in that the host creates and whose view it shows.
    /// </summary>
    public abstract class Plugin
    {
        public PluginItem Item { get; set; }

        protected abstract Control ProvideView();

        protected virtual void OnCreated(object sender, EventArgs args)
        {
        }

        /// <summary>
        /// The host's call: raises the plug-in's creation, then takes its view.
        /// </summary>
        public Control Open()
        {
            OnCreated(this, EventArgs.Empty);
            return ProvideView();
        }
    }
}
