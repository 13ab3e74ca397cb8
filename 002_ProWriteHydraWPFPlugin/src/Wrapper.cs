/*
 * Host-side wrapper for PWHydraPlugin that forwards each news call to the hosted instance.
 */
using RemObjects.Hydra;

namespace ProWriteHydraWPFPlugin
{
    public class Wrapper : RemObjects.Hydra.WPF.Internal.VisualPluginWrapper, IPWHydraPlugin
    {
        private PWHydraPlugin PluginInstance
        {
            get
            {
                // The as cast yields null for any other plugin type, and the forwarded call then
                // throws.
                return base.PluginInstance as PWHydraPlugin;
            }
        }

        /// <summary>
        /// Function to display RSS News
        /// </summary>
        public void DisplayCEINewsOnS9Startup()
        {
            PluginInstance.DisplayCEINewsOnS9Startup();
        }
        public void DisplayCEINewsOnD1Startup()
        {
            PluginInstance.DisplayCEINewsOnD1Startup();
        }
        /// <summary>
        /// This explicit implementation is reachable only through IPWHydraPlugin.
        /// </summary>
        void IPWHydraPlugin.DisplayCEINews()
        {
            PluginInstance.DisplayCEINews();
        }
    }
}
