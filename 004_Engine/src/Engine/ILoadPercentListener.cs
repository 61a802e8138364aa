/*
 * Declares a read-only float load weight and a settable float load percent.
 */
namespace Engine
{
	public interface ILoadPercentListener
	{
		float loadWeight
		{
			get;
		}

		float loadPercent
		{
			get;
			set;
		}
	}
}
