/*
 * Gives static access to the plugin's resources: ResourceManager is created on first read, with
 * base name "Resources" and this assembly, and the same instance is returned afterwards.
 */
using System.Resources;
using System.Reflection;

namespace ProWriteHydraWPFPlugin.Properties
{
    internal class Resources
    {
        internal Resources() { }
        private static System.Resources.ResourceManager _resMgr = null;
        private static System.Globalization.CultureInfo _resCulture = null;
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(_resMgr, null))
                {
                    _resMgr = new System.Resources.ResourceManager(
                        "Resources", typeof(ProWriteHydraWPFPlugin.Properties.Resources).Assembly);
                }
                return _resMgr;
            }
        }
        /// <summary>
        /// Culture is only stored and returned. Nothing in this class hands it to ResourceManager,
        /// so it takes effect only where callers pass it themselves.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture
        {
            get
            {
                return _resCulture;
            }
            set
            {
                _resCulture = value;
            }
        }
    }
}
