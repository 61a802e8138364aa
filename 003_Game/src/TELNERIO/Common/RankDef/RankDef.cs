namespace TELNERIO.Common.RankDef
{
	/// <summary>
	/// Rank categories, used as the period key of a billboard template. Only the level category
	/// is read (the ranking reward mail); it is the realtime board, as TextParser looks role boards up.
	/// </summary>
	public enum ERankCategory
	{
		ERankCategory_Level = BillboardDef.BillboardPeriodType.REALTIME,
	}
}
