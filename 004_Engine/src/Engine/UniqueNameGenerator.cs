/*
 * Builds names by putting an instance's own counter and a trailing '#' after a fixed prefix; with
 * prefix "fx", successive Fetch calls return "fx1#", then "fx2#".
 */
namespace Engine
{
    public sealed class UniqueNameGenerator
    {
        private string _prefix;
        private ulong _uid;

        public UniqueNameGenerator(string prefix)
        {
            this._prefix = prefix;
            this._uid = 0L;
        }

        public void Fetch(out string result)
        {
            FetchImpl(this._prefix, ++this._uid, out result);
        }

        public static void FetchImpl(string prefix, ulong id, out string result)
        {
            result = string.Format("{0}{1}#", prefix, id);
        }
    }
}
