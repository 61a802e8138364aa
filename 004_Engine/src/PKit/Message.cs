/*
 * Base for top-level messages: an ObjectK that also reports a 16-bit ID.
 */
namespace PKit
{
    public abstract class Message : ObjectK
    {
        public abstract ushort messageID();
    }
}
