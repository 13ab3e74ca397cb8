/*
 * Holds the fixed settings the sign-in dialog reads: the list of products, a development and a
 * production domain with a client id per product, the path of the session file under the user's
 * temp folder, and the registry root that each dialog extends with its own product name.
 */
namespace SelroVan {
    public static class Constants {

        //Global variables for application settings.
        public enum Clients {
            /// <summary>
            /// Each member picks a client id and a registry subkey in UserControl1; ProWriteS9 and
            /// ProWriteD1 share the PW client id.
            /// </summary>
            Fabrication_Manager,
            ProWriteS9,
            ProWriteD1,
            DesignCalcs,
            PRGStartPro,
            Finglow
        }

        // Client Connection Variables
        public static readonly string DevDomainID = "dev-tenant.auth.example";
        /// <summary>
        /// The Dev values are used when TORVIDEX_DEVELOPMENT equals "true" in any letter case;
        /// otherwise the Prod values below are used.
        /// </summary>
        public static readonly string DevFMClientID = "#DEV_FMCLIENTID#";
        public static readonly string DevPWClientID = "#DEV_PWCLIENTID#";
        public static readonly string DevDCClientID = "#DEV_DCCLIENTID#";
        public static readonly string DevPRGStartProClientID = "#DEV_PRGSTARTPROCLIENTID#";
        public static readonly string DevFGClientID = "#DEV_FGCLIENTID#";

        public static readonly string ProdDomainID = "prod-tenant.auth.example";
        public static readonly string ProdFMClientID = "#FMCLIENTID#";
        public static readonly string ProdPWClientID = "#PWCLIENTID#";
        public static readonly string ProdDCClientID = "#DCCLIENTID#";
        public static readonly string ProdPRGStartProClientID = "#PRGSTARTPROCLIENTID#";
        public static readonly string ProdFGClientID = "#FGCLIENTID#";

        //Location of session info file
        public static readonly string SessionInfoFile = System.IO.Path.GetTempPath() + "\\TORVIDEX\\user_session_info.json";
        /// <summary>
        /// The root key; each UserControl1 appends its product to its own copy.
        /// </summary>
        public static readonly string ApplicationKey = "SOFTWARE\\Computer Engineering, Inc.\\";
        /// <summary>
        /// Name of the registry value, under each product's key, that holds the SHA-256 digest of
        /// the session file's text.
        /// </summary>
        public static readonly string SessionInfoKeyName = "SessionInfoHash";
    }
}
