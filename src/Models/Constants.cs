namespace TelneNo.Models
{
    public static class Constants
    {
        #if DEBUG
        public static string baseUrl = "http://203.0.113.10:8077/api/TournamentAPI";
        public static string imgBaseUrl = "http://203.0.113.10:8077/";

        #elif RELEASE
        public static string baseUrl = "http://203.0.113.10:8077/api/TournamentAPI";
        public  static string imgBaseUrl = "http://203.0.113.10:8077/";

        #elif STORE
        public static string baseUrl = "http://203.0.113.10:8077/api/TournamentAPI";
        public  static string imgBaseUrl = "http://203.0.113.10:8077/";

        #endif

        public static string encDecKey = "<ENC_DEC_KEY>";

        public static string apiKey = "<API_KEY>";
        
        public static string faceApiSubKey = "<FACE_API_SUBSCRIPTION_KEY>";

        #region UserDefaults KEYS
        public static string UserPrefs = "UserName";
        public static string PasswordPrefs = "Password";
        public static string TournamentNamePrefs = "TournamentName";
        public static string TournamentIDPrefs = "TournamentID";

        #endregion
    }
}
