// The example host: a short stand-in for the desktop program that loads this Hydra module. It does the
// host's part and no more: it creates the module's controller and the plug-in that a command needs,
// with the wrapper that the plug-in's NeedsManagedWrapper names, calls one interface method and prints
// what came back. Sign-in and news create WPF plug-ins, so they need Windows.
using System;
using System.Linq;
using System.Windows.Forms;
using ProWriteHydraWPFPlugin;
using RemObjects.Hydra.CrossPlatform;
using RemObjects.Hydra.WPF;
using RemObjects.Hydra.WPF.Internal;

namespace Example
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            string command = string.Join(" ", args);
            using (new TheModuleController())
            {
                if (args.Length == 2 && args[0] == "update")
                    return Update(args[1]);
                if (command == "news")
                    return News(plugin => plugin.DisplayCEINews());
                if (command == "news-s9")
                    return News(plugin => plugin.DisplayCEINewsOnS9Startup());
                if (command == "news-d1")
                    return News(plugin => plugin.DisplayCEINewsOnD1Startup());
                if (args.Length == 2 && args[0] == "signin" && "fm s9 d1 dc".Split(' ').Contains(args[1]))
                    return SignIn(args[1]);
            }
            Console.Error.WriteLine("usage: Example.exe update VERSION | news | news-s9 | news-d1 | signin fm|s9|d1|dc");
            return 2;
        }

        /// <summary>
        /// Creates a visual plug-in and the wrapper it names, joined as the Hydra host joins them.
        /// </summary>
        private static T Load<T>(Type pluginType) where T : class
        {
            var plugin = (VisualPlugin)Activator.CreateInstance(pluginType);
            var needsWrapper = (NeedsManagedWrapperAttribute)Attribute.GetCustomAttribute(pluginType, typeof(NeedsManagedWrapperAttribute));
            var wrapper = (VisualPluginWrapper)Activator.CreateInstance(needsWrapper.WrapperType);
            wrapper.PluginInstance = plugin;
            return wrapper as T;
        }

        private static int Update(string installedVersion)
        {
            ICEI_InteropWrapper interop = new CEI_InteropWrapper();
            string message = "", releaseNotesLink = "", downloadLink = "";
            int status = 0;
            bool succeeded = interop.CheckUpdateStatus(installedVersion, ref message, ref releaseNotesLink, ref downloadLink, ref status);
            Console.WriteLine("succeeded: " + succeeded);
            Console.WriteLine("status: " + status);
            Console.WriteLine("message: " + message);
            Console.WriteLine("release notes: " + releaseNotesLink);
            Console.WriteLine("download: " + downloadLink);
            return succeeded ? 0 : 1;
        }

        /// <summary>
        /// Runs the Windows Forms message loop while a news window is visible; a host keeps running.
        /// </summary>
        private static int News(Action<IPWHydraPlugin> display)
        {
            display(Load<IPWHydraPlugin>(typeof(PWHydraPlugin)));
            var timer = new Timer { Interval = 3000 };
            timer.Tick += (sender, e) =>
            {
                if (!Application.OpenForms.Cast<Form>().Any(form => form.Visible))
                    Application.ExitThread();
            };
            timer.Start();
            Application.Run();
            return 0;
        }

        private static int SignIn(string product)
        {
            var authentication = Load<IUserAuthenticationHydra>(typeof(Plugin));
            string roles, errorDescription;
            bool signedIn;
            if (product == "fm")
                signedIn = authentication.AuthenticateFabricationManager(out roles, out errorDescription);
            else if (product == "s9")
                signedIn = authentication.AuthenticateProWriteS9(out roles, out errorDescription);
            else if (product == "d1")
                signedIn = authentication.AuthenticateProWriteD1(out roles, out errorDescription);
            else
                signedIn = authentication.AuthenticateDesignCalcs(out roles, out errorDescription);
            Console.WriteLine(signedIn ? "roles: " + roles : "error: " + errorDescription);
            authentication.LogoutUser();
            return signedIn ? 0 : 1;
        }
    }
}
