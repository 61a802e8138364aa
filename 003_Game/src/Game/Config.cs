/*
 * Plain data holders for update settings and version records. UpdateConfig carries a language, a
 * URL and an indexed table of format strings. VersionStatus pairs a platform and version number
 * with a status code, and defines named constants for status values.
 */
using LitJson;

namespace Game
{
    [System.Reflection.Obfuscation(Exclude = true)]
    class UpdateConfig
    {
        public string lang;
        public string url;
        public string[] text;

        /// <summary>
        /// Returns an empty string when the table is missing or id is outside it. Otherwise
        /// text[id] is used as a string.Format pattern with args. For example, "{0} left" with args
        /// 3 gives "3 left".
        /// </summary>
        public string GetText(int id, params object[] args)
        {
            if (text == null || id < 0 || id >= text.Length)
            {
                return string.Empty;
            }

            return string.Format(text[id], args);
        }
    }

    class VersionStatus
    {
        public const int STATUS_BETA = 1;
        public const int STATUS_REVIEW = 2;
        public const int STATUS_ONLINE = 3;
        public const int STATUS_CHANNEL = 998;
        public const int STATUS_GOV = 999;

        public string platform;
        public int version;
        public int status;
    }
}
