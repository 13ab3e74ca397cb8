/*
 * WPF visual plugin that exposes user authentication to the host through SelroVanWrapper, which
 * NeedsManagedWrapper names. Each interface method passes its arguments to a single
 * UserAuthentication object and returns its results unchanged.
 */
using RemObjects.Hydra.CrossPlatform;
using System.Windows.Controls;

using ProWriteHydraWPFPlugin.Properties;
using SelroVan;


namespace ProWriteHydraWPFPlugin
{
    [RemObjects.Hydra.Plugin]
    [RemObjects.Hydra.VisualPlugin]
    [NeedsManagedWrapper(typeof(SelroVanWrapper))]
    public partial class Plugin : RemObjects.Hydra.WPF.VisualPlugin, IUserAuthenticationHydra
    {
        /// <summary>
        /// The object is made once in the constructor and is readonly, so all login, logout and
        /// password calls go to the same instance.
        /// </summary>
        private readonly UserAuthentication userAuthentication ;

        public Plugin()
        {
            InitializeComponent();
            // It is created after InitializeComponent; if either throws, the plugin is not
            // constructed.
            userAuthentication = new UserAuthentication();

        }
        public bool AuthenticateFabricationManager(out string roles, out string errorDescription)
        {
            return userAuthentication.AuthenticateFabricationManager(out roles, out errorDescription);
        }

        public bool AuthenticateProWriteS9(out string roles, out string errorDescription)
        {
            return userAuthentication.AuthenticateProWriteS9(out roles, out errorDescription);
        }
        public bool AuthenticateProWriteD1(out string roles, out string errorDescription)
        {
            return userAuthentication.AuthenticateProWriteD1(out roles, out errorDescription);
        }

        public bool AuthenticateDesignCalcs(out string roles, out string errorDescription)
        {
            return userAuthentication.AuthenticateDesignCalcs(out roles, out errorDescription);
        }
        public void LogoutUser()
        {
            // Logout acts on the same object that the Authenticate methods used.
            userAuthentication.LogoutUser();
        }

        public string GetAccPassword()
        {
            // The three password getters return whatever UserAuthentication returns, with no
            // caching here.
            return userAuthentication.GetAccPassword();
        }

        public string GetAccCryptoPassword()
        {
            return userAuthentication.GetAccCryptoPassword();
        }

        public string GetAccCryptoPasswordTemp()
        {
            return userAuthentication.GetAccCryptoPasswordTemp();
        }
    }
}
