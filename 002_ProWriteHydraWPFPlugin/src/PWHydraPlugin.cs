/*
 * Visual Hydra plugin that opens the news window on request. The host reaches it through Wrapper,
 * which NeedsManagedWrapper names. Each of the three calls builds a fresh RSS_Feed form and passes
 * two flags to LoadWindow.
 */
using System;

using RemObjects.Hydra.CrossPlatform;
using System.Runtime.InteropServices;
using System.Windows.Controls;

// for getting module name

namespace ProWriteHydraWPFPlugin
{
    [GuidAttribute("C709F2F2-6307-43D6-B356-57B8A9C61A3E")]     // interface guid (note missing ')
    public interface IPWHydraPlugin : IHYCrossPlatformInterface
    {
        void DisplayCEINews();
        void DisplayCEINewsOnS9Startup();
        void DisplayCEINewsOnD1Startup();
    }


    [RemObjects.Hydra.Plugin]
    [RemObjects.Hydra.VisualPlugin]
    [NeedsManagedWrapper(typeof(Wrapper))]
    public partial class PWHydraPlugin : RemObjects.Hydra.WPF.VisualPlugin, IPWHydraPlugin
    {
        public PWHydraPlugin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This function display the RSS News.
        /// </summary>


        public void DisplayCEINews()
        {
            try
            {
                // A new form is made per call, so earlier windows are not reused. With both flags
                // false, LoadWindow shows the page whatever its date, and any exception thrown
                // before LoadWindow returns is discarded here.
                RSS_Feed rssFeed = new RSS_Feed();
                rssFeed.LoadWindow(false, false);
            }
            catch (System.Exception e)
            {

            }
        }
        public void DisplayCEINewsOnS9Startup()
        {
            try
            {
                RSS_Feed rssFeed = new RSS_Feed();
                // Startup mode shows the form only when the page date is newer than the stored
                // one; the second flag picks which registry subkey holds that date.
                rssFeed.LoadWindow(true, true);
            }
            catch (System.Exception e)
            {

            }
        }
        public void DisplayCEINewsOnD1Startup()
        {
            try
            {
                RSS_Feed rssFeed = new RSS_Feed();
                // Same check, but the false second flag selects the other subkey.
                rssFeed.LoadWindow(true, false);
            }
            catch (System.Exception e)
            {

            }
        }
    }
}
