/*
 * Declares Reset contracts for pooled objects, returning either the generic type or the interface
 * itself.
 */
using Engine.Pool;
using Utils;

namespace Engine.Pool
{
	public interface IPool<T>
	{
		T Reset();
	}

	public interface IPool
	{
		IPool Reset();
	}
}
