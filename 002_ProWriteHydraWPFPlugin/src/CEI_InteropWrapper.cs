using System;
using System.Runtime.InteropServices;
using RemObjects.Hydra;
using RemObjects.Hydra.CrossPlatform;

namespace ProWriteHydraWPFPlugin
{
	/// <summary>
	/// The Hydra host identifies this interface by this guid; changing it breaks the binding.
	/// </summary>
	[GuidAttribute("8F0A3AB3-BBAA-49CC-A30D-F847A9FA9ADD")]     // interface guid (note missing ')
    public interface ICEI_InteropWrapper : IHYCrossPlatformInterface
    {
        /// <summary>
        /// This function checks to see if an update is available.
        /// </summary>
        /// <param name="updateMessage">Doc String</param>
        /// <param name="releaseNotesLink">Doc String</param>
        /// <param name="downloadLink">Doc String</param>
        /// <param name="updateStatus">Doc String</param>
        /// <returns>bool</returns>
        bool CheckUpdateStatus(
                                    string     installedVersion,
                                    ref string updateMessage,
                                    ref string releaseNotesLink,
                                    ref string downloadLink,
                                    ref Int32  updateStatus
                                );
    }

    [RemObjects.Hydra.Plugin] 
    [NonVisualPlugin()]
    public class CEI_InteropWrapper : NonVisualPlugin, ICEI_InteropWrapper
    {
        /// <summary>
        /// Stays null if Initialize failed; CheckUpdateStatus then throws inside its try and
        /// returns false.
        /// </summary>
        CEI_Interop.Interop cei_interop = null;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Constructor
        /// </summary>
        public CEI_InteropWrapper()
        {
            // The result of Initialize is discarded, so a failed setup shows up only later, as a
            // false return from CheckUpdateStatus.
            InitializeComponent();
            this.Initialize();
        }
        
        /// <summary>
        /// Initialize CEI_Interop
        /// </summary>
        public bool Initialize()
        {
			try
			{
                cei_interop = new CEI_Interop.Interop();
                return true;
			}
		    catch(System.Exception e)
		    {
			    return false;
		    }
        }

        /// <summary>
        /// Constructor used by the component container.
        /// </summary>
        /// <param name="container"></param>
        public CEI_InteropWrapper(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
	    }

        /// <summary>
        /// This function checks to see if an update is available.
        /// </summary>
        /// <param name="updateMessage">Doc String</param>
        /// <param name="releaseNotesLink">Doc String</param>
        /// <param name="downloadLink">Doc String</param>
        /// <param name="updateStatus">Doc String</param>
        /// <returns>bool</returns>
        bool ICEI_InteropWrapper.CheckUpdateStatus( string     installedVersion ,
                                                    ref string updateMessage ,
                                                    ref string releaseNotesLink ,
                                                    ref string downloadLink ,
                                                    ref Int32  updateStatus
                                                  )
        {
		        // The return value reports only whether the call succeeded. The update state
		        // itself comes back through updateStatus, which is 0 on failure.
		        try
		        {
                    // The caller is always reported as PrintWizard, whatever the host is.
                    CEI_Interop.Interop.CallerName callerName = CEI_Interop.Interop.CallerName.PrintWizard;
                    updateStatus = Convert.ToInt32(cei_interop.CheckUpdateStatus( callerName ,
                                                                                  installedVersion , 
                                                                                  out updateMessage ,
                                                                                  out releaseNotesLink ,
                                                                                  out downloadLink));
                    return true;
		        }
		        catch(System.Exception e)
		        {
                    updateStatus = 0;
                    return false;
		        }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
