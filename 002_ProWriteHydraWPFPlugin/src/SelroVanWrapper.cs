/*
 * Host-facing wrapper for Plugin that passes authentication, logout and password calls through to
 * the hosted instance. Before each of the four Authenticate calls, it attaches a resolver that
 * maps JSON and encoding assembly requests to the copies loaded with this plugin. It also sets the
 * process-wide ServicePointManager protocol before forwarding, so both are in place before the
 * login code runs.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using RemObjects.Hydra;
using RemObjects.Hydra.WPF.Internal;

namespace ProWriteHydraWPFPlugin
{
    [GuidAttribute("42A51172-C364-4AA4-8F0F-7C19A6EF716F")] // interface guid for Hydra (note missing ')
    public class SelroVanWrapper : RemObjects.Hydra.WPF.Internal.VisualPluginWrapper, IUserAuthenticationHydra
    {
        private Plugin PluginInstance
        {
            get
            {
                // The as cast gives null if the hosted plugin is not a Plugin, and every forwarded
                // call then throws NullReferenceException.
                return base.PluginInstance as Plugin;
            }
        }

        public bool AuthenticateFabricationManager(out string roles, out string errorDescription)
        {
            // The handler is attached to the current AppDomain, so it serves every later failed
            // assembly load there, not only this login.
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveEventHandler;// Added for the Auth0 integration
            // Auth0 Integration requires TSL 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            // The assignment above replaces any earlier SecurityProtocol flags rather than adding
            // to them, so later ServicePointManager connections in the process offer only TLS 1.2.
            return PluginInstance.AuthenticateFabricationManager(out roles, out errorDescription);
        }

        public bool AuthenticateProWriteS9(out string roles, out string errorDescription)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveEventHandler;// Added for the Auth0 integration
            // Auth0 Integration requires TSL 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            return PluginInstance.AuthenticateProWriteS9(out roles, out errorDescription);
        }

        public bool AuthenticateProWriteD1(out string roles, out string errorDescription)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveEventHandler;// Added for the Auth0 integration
            // Auth0 Integration requires TSL 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            return PluginInstance.AuthenticateProWriteD1(out roles, out errorDescription);
        }

        public bool AuthenticateDesignCalcs(out string roles, out string errorDescription)
        {
            AppDomain.CurrentDomain.AssemblyResolve += AssemblyResolveEventHandler;// Added for the Auth0 integration
                                                                                     // Auth0 Integration requires TSL 1.2
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            return PluginInstance.AuthenticateDesignCalcs(out roles, out errorDescription);
        }

        public void LogoutUser()
        {
            // Logout is forwarded without the resolver or protocol setup.
            PluginInstance.LogoutUser();
        }
        /// Added for the Auth0 integration (Begin)
        private static System.Reflection.Assembly AssemblyResolveEventHandler(object sender, ResolveEventArgs args)
        {

            // AssemblyName parses the full display name, so a request such as "Newtonsoft.Json,
            // Version=..., PublicKeyToken=..." is matched on its simple name alone; whatever
            // version it asks for, it gets the loaded assembly.
            AssemblyName requestingAssemblyName = new AssemblyName(args.Name);

            if (requestingAssemblyName.Name == "Newtonsoft.Json")
            {
                return typeof(Newtonsoft.Json.JsonSerializer).Assembly;
            }
            if (requestingAssemblyName.Name == "System.Text.Encodings.Web")
            {
                return typeof(System.Text.Encodings.Web.UrlEncoder).Assembly;
            }
            if (requestingAssemblyName.Name == "System.Runtime.CompilerServices.Unsafe")
            {
                return typeof(System.Runtime.CompilerServices.Unsafe).Assembly;
            }
            if (requestingAssemblyName.Name == "System.Text.Json")
            {
                return typeof(System.Text.Json.JsonSerializer).Assembly;
            }

            // Null leaves unmatched names to other handlers, or lets the load fail as it would
            // without this resolver.
            return null;
        }
        /// Added for the Auth0 integration (End)

        public string GetAccPassword()
        {
            // The password getters forward without resolver or protocol setup and return the
            // plugin's string unchanged.
            return PluginInstance.GetAccPassword();
        }

        public string GetAccCryptoPassword()
        {
            return PluginInstance.GetAccCryptoPassword();
        }
        public string GetAccCryptoPasswordTemp()
        {
            return PluginInstance.GetAccCryptoPasswordTemp();
        }
    }
}
