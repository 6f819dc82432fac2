/*
 * Deserializes an XML geocoding response into the model classes below and reduces it to one flat
 * SKGeoPosition. parseSKGeoPositionObject first looks for a street_address result and reads its
 * address components. When there is none, it fills country, district and city from separate
 * country and administrative-area results. Both getResultOfType and getAddressOfType match type
 * names case-insensitively and return the first match or null.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using System.Xml;
using System.Xml.Serialization;

namespace TaltaDex
{
	/// <summary>
	/// Flat result of reverse geocoding. Any field the response does not supply stays null, and
	/// location is set only by the caller that ran the lookup.
	/// </summary>
	public class SKGeoPosition
	{
		public SKLocation location { get; set; }
		public string country { get; set; }
		public string countryCode { get; set; }
		public string district { get; set; }
		public string city { get; set; }
		public string address { get; set; }
		public string streetNumber { get; set; }
		public SKGeoPosition()
		{
		}
	}

	#region Response model
	/// <summary>
	/// The empty namespace lets the deserializer accept a GeocodeResponse root element that carries
	/// no XML namespace; the status element's text is read into the enum.
	/// </summary>
	[XmlRoot(ElementName = "GeocodeResponse", Namespace = "")]
	public class GoogleGeocodeResponse
	{
		[XmlElement(ElementName = "status")]
		public GeocodeResponseStatusCode Status;
		[XmlElement(ElementName = "result")]
		public List<GeocodeResponseResult> Results;

		/// <summary>
		/// Scans results in document order and returns the first one whose type list contains the
		/// given type, ignoring case; for example "Street_Address" matches a result typed
		/// "street_address". It returns null when Results or type is null or nothing matches.
		/// </summary>
		public GeocodeResponseResult getResultOfType(string type)
		{
			if (Results != null && type != null)
			{
				type = type.ToLower();
				foreach (GeocodeResponseResult result in Results)
				{
					if (result.Types != null)
					{
						foreach (string resultType in result.Types)
						{
							if (type.Equals(resultType.ToLower()))
							{
								return result;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Always returns an object, never null; when the status is not OK or there are no results,
		/// every field is null.
		/// </summary>
		public SKGeoPosition parseSKGeoPositionObject()
		{
			SKGeoPosition geoPos = new SKGeoPosition();
			if (Status == GeocodeResponseStatusCode.OK && Results != null)
			{
				GeocodeResponseResult gcResponseResult = getResultOfType("street_address");
				if (gcResponseResult != null)
				{
					//extract the country, the full address, the house number
					if (gcResponseResult.AddressComponents != null)
					{
						// A later component of the same type overwrites an earlier one, so the
						// last country or route component in the list wins.
						foreach (GeocodeResponseAddressComponent addressComponent in gcResponseResult.AddressComponents)
						{
							if (addressComponent.Types != null)
							{
								foreach (string addressType in addressComponent.Types)
								{
									// Each component is tested once for each of its type strings,
									// so a component typed both locality and political still sets
									// city.
									if ("country".Equals(addressType.ToLower()))
									{
										geoPos.country = addressComponent.LongName;
										geoPos.countryCode = addressComponent.ShortName;
									}
									else if ("administrative_area_level_2".Equals(addressType.ToLower()))
									{
										// The street branch takes the short name for district,
										// while the fallback branch below takes the long name.
										geoPos.district = addressComponent.ShortName;
									}
									else if ("locality".Equals(addressType.ToLower()))
									{
										geoPos.city = addressComponent.LongName;
									}
									else if ("route".Equals(addressType.ToLower()))
									{
										geoPos.address = addressComponent.LongName;
									}
									else if ("street_number".Equals(addressType.ToLower()))
									{
										geoPos.streetNumber = addressComponent.LongName;
									}
								}
							}
						}
					}
				}
				else
				{
					//the point doesn't belong to a street, try to find a country address object
					gcResponseResult = getResultOfType("country");
					// The three lookups are independent: each may fill its fields or leave them
					// null without affecting the others.
					if (gcResponseResult != null)
					{
						GeocodeResponseAddressComponent addressCountry = gcResponseResult.getAddressOfType("country");
						if (addressCountry != null)
						{
							geoPos.country = addressCountry.LongName;
							geoPos.countryCode = addressCountry.ShortName;
						}
					}

					gcResponseResult = getResultOfType("administrative_area_level_2");
					if (gcResponseResult != null)
					{
						GeocodeResponseAddressComponent adminArea = gcResponseResult.getAddressOfType("administrative_area_level_2");
						if (adminArea != null)
						{
							geoPos.district = adminArea.LongName;
						}
					}

					gcResponseResult = getResultOfType("administrative_area_level_3");
					if (gcResponseResult != null)
					{
						// In this fallback, a level-3 administrative area supplies the city value.
						GeocodeResponseAddressComponent adminArea = gcResponseResult.getAddressOfType("administrative_area_level_3");
						if (adminArea != null)
						{
							geoPos.city = adminArea.LongName;
						}
					}
				}
			}
			return geoPos;
		}

	}

	[XmlTypeAttribute(Namespace = "")]
	public class GeocodeResponseResult
	{
		[XmlElement(ElementName = "type")]
		public List<string> Types;
		[XmlElement(ElementName = "formatted_address")]
		public string FormattedAddress;
		[XmlElement(ElementName = "address_component")]
		public List<GeocodeResponseAddressComponent> AddressComponents;
		[XmlElement(ElementName = "geometry")]
		public GeocodeResponseResultGeometry Geometry;

		/// <summary>
		/// Uses the same first-match, case-insensitive rule as getResultOfType, but over this
		/// result's address components.
		/// </summary>
		public GeocodeResponseAddressComponent getAddressOfType(string type)
		{
			if (AddressComponents != null && type != null)
			{
				type = type.ToLower();
				foreach (GeocodeResponseAddressComponent result in AddressComponents)
				{
					if (result.Types != null)
					{
						foreach (string resultType in result.Types)
						{
							if (type.Equals(resultType.ToLower()))
							{
								return result;
							}
						}
					}
				}
			}
			return null;
		}
	}

	[XmlTypeAttribute(Namespace = "")]
	public class GeocodeResponseAddressComponent
	{
		[XmlElement(ElementName = "long_name")]
		public string LongName;
		[XmlElement(ElementName = "short_name")]
		public string ShortName;
		[XmlElement(ElementName = "type")]
		public List<string> Types;
	}

	[XmlTypeAttribute(Namespace = "")]
	public class GeocodeResponseResultGeometry
	{
		[XmlElement(ElementName = "location")]
		public GeocodeLocation Location;
		[XmlElement(ElementName = "location_type")]
		public GeocodeResponseResultGeometryLocationType LocationType;
		[XmlElement(ElementName = "viewport")]
		public GeocodeResponseResultGeometryViewport Viewport;
	}

	[XmlTypeAttribute(Namespace = "")]
	public class GeocodeResponseResultGeometryViewport
	{
		[XmlElement(ElementName = "southwest")]
		public GeocodeLocation Southwest;
		[XmlElement(ElementName = "northeast")]
		public GeocodeLocation Northeast;
	}

	[XmlTypeAttribute(Namespace = "")]
	public class GeocodeLocation
	{
		/// <summary>
		/// Coordinates are kept as the raw element text and are not parsed into numbers.
		/// </summary>
		[XmlElement(ElementName = "lat")]
		public string Lat;
		[XmlElement(ElementName = "lng")]
		public string Lng;
	}




	#endregion
}
