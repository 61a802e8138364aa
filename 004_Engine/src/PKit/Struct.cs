namespace PKit
{
    /// <summary>
    /// Base for ObjectK types that are not messages.
    /// </summary>
    public abstract class Struct : ObjectK
    {
    }
}
