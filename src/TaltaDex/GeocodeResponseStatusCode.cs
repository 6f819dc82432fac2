namespace TaltaDex
{
	/// <summary>
	/// Names are the texts of the geocode XML answer, read by XmlSerializer.
	/// </summary>
	public enum GeocodeResponseStatusCode
	{
		OK,
		ZERO_RESULTS,
		OVER_DAILY_LIMIT,
		OVER_QUERY_LIMIT,
		REQUEST_DENIED,
		INVALID_REQUEST,
		UNKNOWN_ERROR,
	}

	public enum GeocodeResponseResultGeometryLocationType
	{
		ROOFTOP,
		RANGE_INTERPOLATED,
		GEOMETRIC_CENTER,
		APPROXIMATE,
	}
}
