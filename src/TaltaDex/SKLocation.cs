/*
 * Holds one position fix and measures distances from it through
 * SKLocationManager.distanceBetweenLocations. That method returns metres, or double.MaxValue for a
 * null argument.
 */
namespace TaltaDex
{
	public class SKLocation
	{
		public double latitude { get; set; }
		public double longitude { get; set; }
		public double accuracy { get; set; }
		public double altitude { get; set; }
		public double course { get; set; }
		public double speed { get; set; }

		public SKLocation()
		{
		}

		/// <summary>
		/// Altitude, course and speed default to 0 when only position and accuracy are known.
		/// </summary>
		public SKLocation(double latitude, double longitude, double accuracy, double altitude = 0, double course = 0, double speed = 0)
		{
			this.latitude = latitude;
			this.longitude = longitude;
			this.accuracy = accuracy;
			this.altitude = altitude;
			this.course = course;
			this.speed = speed;
		}

		public double distanceFromLocation(SKLocation location)
		{
			return SKLocationManager.distanceBetweenLocations(this, location);
		}

		public double distanceFromCoordinates(double latitude, double longitude)
		{
			// The coordinates are wrapped in a temporary location with accuracy 0, which the
			// distance formula does not read.
			return SKLocationManager.distanceBetweenLocations(this, new SKLocation(latitude, longitude, 0));
		}
	}
}
