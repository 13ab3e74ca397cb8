using System.Runtime.InteropServices;
using RemObjects.Hydra.CrossPlatform;

namespace ProWriteHydraWPFPlugin
{
    #region "UserAuthenticationPlugin"
    /// <summary>
    /// Interface : IUserAuthenticationHydra
    /// Description : User authentication exposed to the host through Hydra.
    /// Inputs : None.
    /// Outputs : None.
    /// </summary>
    [GuidAttribute("406F9502-1CA6-4C51-BA3A-261B2A114245")] // interface guid for hydra (note missing ')
    public interface IUserAuthenticationHydra : IHYCrossPlatformInterface
    {
        /// <summary>
        /// The guid identifies this interface to the Hydra host and must match what the host
        /// expects.
        /// </summary>
        bool AuthenticateFabricationManager(out string roles , out string errorDescription);
        bool AuthenticateProWriteS9(out string roles, out string errorDescription);
        bool AuthenticateProWriteD1(out string roles, out string errorDescription);
        bool AuthenticateDesignCalcs(out string roles, out string errorDescription);
        void LogoutUser();
        string GetAccPassword();
        string GetAccCryptoPassword();
        string GetAccCryptoPasswordTemp();        

    } //end of interface : IUserAuthenticationHydra
    #endregion

}//end of namespace
