/*
 * Holds one saved session (the sid claim value, the local first-login time and the timeout in
 * minutes), which UserControl1 writes to and reads from the session file as JSON.
 */
using System;

namespace SelroVan {
    public class userSessionInfo {
        public string sessionId { get; set; }
        public DateTime initialLoginDate { get; set; }
        public int timeoutMinutes { get; set; }

        public userSessionInfo(string sessionId, DateTime initialLoginDate, int timeoutMinutes) {
            this.sessionId = sessionId;
            this.initialLoginDate = initialLoginDate;
            this.timeoutMinutes = timeoutMinutes;
        }
    }
}
