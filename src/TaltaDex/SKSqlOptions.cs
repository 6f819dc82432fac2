namespace TaltaDex
{
	/// <summary>
	/// Options for a DAO select: the filter is appended after "where 1=1", so it begins with "and".
	/// The strings start empty; a limit of 0 means no limit.
	/// </summary>
	public class SKSqlOptions
	{
		public string sqlFilter { get; set; } = "";
		public string sqlGroupBy { get; set; } = "";
		public string sqlOrderBy { get; set; } = "";
		public int sqlQueryLimit { get; set; }
	}
}
