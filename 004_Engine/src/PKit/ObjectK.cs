/*
 * The contract for serializable objects: a version hash and the flat field metadata that the PKit
 * streams walk.
 */
namespace PKit
{
    public abstract class ObjectK
    {
        public abstract uint versionHash();

        public abstract object[] metaData();
    }
}
