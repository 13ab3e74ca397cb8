/*
 * Declares the sign-in contract: one interactive login per product that reports success,
 * comma-joined roles and error text, a logout, and getters for values from the last successful
 * login.
 */
namespace SelroVan {
    public interface IUserAuthentication {
        bool AuthenticateFabricationManager(out string roles, out string errorDescription);
        bool AuthenticateProWriteS9(out string roles, out string errorDescription);
        bool AuthenticateProWriteD1(out string roles, out string errorDescription);
        bool AuthenticateDesignCalcs(out string roles, out string errorDescription);
        bool AuthenticatePRGStartPro(out string roles, out string errorDescription);
        bool AuthenticateFinglow(out string roles, out string errorDescription);
        void LogoutUser();
        string GetAccPassword();
        string GetAccCryptoPassword();
        string GetAccCryptoPasswordTemp();
        string GetJsonSecureKey();
    }
}
