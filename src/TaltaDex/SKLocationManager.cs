/*
 * Base for a platform location provider: subclasses implement start and stop and push fixes
 * through the lastLocation setter. The setter logs each fix and notifies every live listener.
 * Listeners are held through weak references in one list, guarded by a lock on that list, and dead
 * entries are pruned whenever the list is searched. Static helpers reverse-geocode a location over
 * HTTP and compute great-circle distances in metres.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;
using System.Xml.Serialization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TaltaDex
{
	public abstract class SKLocationManager
	{

		/// <summary>
		/// Shared instance. It is filled only through the Instance setter, and volatile makes a
		/// write from one thread visible to readers on others.
		/// </summary>
		protected static volatile SKLocationManager instance = null;
		/// <summary>
		/// Mean Earth radius in metres, which makes distanceBetweenLocations return metres.
		/// </summary>
		protected static double earthRadius = 6371000;

		public abstract void start();
		public abstract void stop();

		public SKLocationAccuracy accuracy
		{
			get;
			protected set;
		}
		public bool updateOnBackground
		{
			get;
			protected set;
		}

		protected SKLocation _lastLocation = null;
		public SKLocation lastLocation
		{
			get
			{
				return _lastLocation;
			}
			// The value must be non-null, because its coordinates are logged before listeners are
			// notified. Notification runs on whichever thread assigns the fix.
			protected set
			{
				_lastLocation = value;
				SKLog.debug(string.Format("[SKLocationManager] Location updated: {0}, {1}", value.latitude.doubleToSql(), value.longitude.doubleToSql()));
				notifyLocationManagerUpdate(value);
			}
		}

		/// <summary>
		/// Builds the request URL from the SK_GEOCODING_BASE_URL environment variable, or the
		/// default host, downloads the whole XML body into memory, deserializes it and flattens it.
		/// Any exception, from the network or from parsing, is logged and gives null. The input
		/// location is attached to the result so callers can later measure how far they have moved
		/// from it.
		/// </summary>
		public static SKGeoPosition reverseGeocode(SKLocation location)
		{
			try
			{
				string endpoint = string.Format("{2}/maps/api/geocode/xml?latlng={0},{1}&sensor=false", location.latitude.doubleToSql(), location.longitude.doubleToSql(), Environment.GetEnvironmentVariable("SK_GEOCODING_BASE_URL") ?? "http://maps.google.com");
				MemoryStream stream;
				using (WebClient client = new WebClient())
				{
					stream = new MemoryStream(client.DownloadData(endpoint));
				}


				XmlSerializer serializer = new XmlSerializer(typeof(GoogleGeocodeResponse));
				GoogleGeocodeResponse response = (GoogleGeocodeResponse)serializer.Deserialize(stream);
				stream = null;
				if (response != null)
				{
					SKGeoPosition position = response.parseSKGeoPositionObject();
					position.location = location;

					return position;
				}
			}
			catch (Exception e) { SKLog.log(e); }
			return null;
		}

		public static SKLocationManager Instance
		{
			// initSharedInstance returns null and assigns nothing, so Instance stays null until a
			// value is assigned through the setter.
			get
			{
				if (instance == null)
				{
					initSharedInstance();
				}

				return instance;
			}
			set
			{
				instance = value;
			}
		}


		#region Listeners
		/// <summary>
		/// Weak references keep the manager from holding listeners alive; entries whose target has
		/// been collected are removed by searchListener.
		/// </summary>
		protected List<WeakReference> _listeners = new List<WeakReference>();
		#endregion

		public SKLocationManager()
		{

		}

		public static SKLocationManager initSharedInstance(SKLocationAccuracy accuracy = SKLocationAccuracy.Medium, bool enableBackgroundUpdates = false)
		{
			return null;
		}

		/// <summary>
		/// Haversine distance in metres. For example, two points one degree of latitude apart on
		/// the same meridian give dLat of about 0.017453 rad and a central angle of the same size;
		/// times 6371000 that is about 111195 m. A null argument or an exception gives
		/// double.MaxValue, so such a pair compares as farther than any real distance.
		/// </summary>
		public static double distanceBetweenLocations(SKLocation loc1, SKLocation loc2)
		{
			if (loc1 != null && loc2 != null)
			{
				try
				{
					///Haversine formula
					double lat1 = loc1.latitude.ToRadians();
					double lat2 = loc2.latitude.ToRadians();
					double dLat = (loc2.latitude - loc1.latitude).ToRadians();
					double dLon = (loc2.longitude - loc1.longitude).ToRadians();
					double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
					return Math.Abs(2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a)) * earthRadius);
				}
				catch (Exception e) { SKLog.log(e); }
			}
			return double.MaxValue;
		}

		/// <summary>
		/// Adding a listener that is already registered does nothing, because searchListener
		/// matches by reference.
		/// </summary>
		public void addListener(SKLocationManagerListener listener)
		{
			lock (_listeners)
			{
				if (searchListener(listener) == null)
				{
					_listeners.Add(new WeakReference(listener));
				}
			}
		}

		public void removeListener(SKLocationManagerListener listener)
		{
			lock (_listeners)
			{
				WeakReference weakRef = searchListener(listener);
				if (weakRef != null)
				{
					_listeners.Remove(weakRef);
				}
			}
		}

		/// <summary>
		/// Also removes dead entries while it searches. The lock is re-entrant, so calls from
		/// addListener and removeListener, which already hold it, do not block.
		/// </summary>
		protected WeakReference searchListener(SKLocationManagerListener listener)
		{
			WeakReference foundRef = null;
			lock (_listeners)
			{
				List<WeakReference> deadRefs = new List<WeakReference>();
				foreach (WeakReference weakRef in _listeners)
				{
					if (!weakRef.IsAlive || weakRef.Target == null)
					{
						deadRefs.Add(weakRef);
					}
					else
					{
						// The comparison is by object reference, so two equal but distinct
						// listener objects count as different.
						if ((foundRef == null) && (weakRef.Target == listener))
						{
							foundRef = weakRef;
						}
					}
				}

				foreach (WeakReference weakRef in deadRefs)
				{
					_listeners.Remove(weakRef);
				}
			}
			return foundRef;
		}

		/// <summary>
		/// Callbacks run while the listener lock is held, over a copy of the list, so a listener
		/// may add or remove listeners from a callback.
		/// </summary>
		protected void notifyLocationManagerReady()
		{
			lock (_listeners)
			{
				foreach (WeakReference weakRef in _listeners.ToArray())
				{
					if (weakRef.IsAlive && weakRef.Target != null)
					{
						((SKLocationManagerListener)weakRef.Target).SKLocationManagerReady(this);
					}
				}
			}
		}

		protected void notifyLocationManagerAuthDenied()
		{
			lock (_listeners)
			{
				foreach (WeakReference weakRef in _listeners.ToArray())
				{
					if (weakRef.IsAlive && weakRef.Target != null)
					{
						((SKLocationManagerListener)weakRef.Target).SKLocationManagerAuthDenied(this);
					}
				}
			}
		}

		/// <summary>
		/// Runs on the thread that set lastLocation, so a slow listener delays the provider that
		/// reported the fix.
		/// </summary>
		protected void notifyLocationManagerUpdate(SKLocation location)
		{
			lock (_listeners)
			{
				foreach (WeakReference weakRef in _listeners.ToArray())
				{
					if (weakRef.IsAlive && weakRef.Target != null)
					{
						((SKLocationManagerListener)weakRef.Target).SKLocationManagerUpdate(this, location);
					}
				}
			}
		}

		protected void notifyLocationManagerError(int errorCode, string ErrorDescription)
		{
			lock (_listeners)
			{
				foreach (WeakReference weakRef in _listeners.ToArray())
				{
					if (weakRef.IsAlive && weakRef.Target != null)
					{
						((SKLocationManagerListener)weakRef.Target).SKLocationManagerError(this, errorCode, ErrorDescription);
					}
				}
			}
		}

		/// <summary>
		/// The base reports false; SKStoreLocatorLogger uses this to choose between a zero position
		/// and the manager's last fix.
		/// </summary>
		public virtual bool serviceIsAvailable
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// By default pausing and resuming just stop and restart updates; subclasses may override
		/// either.
		/// </summary>
		public virtual void pause()
		{
			stop();
		}

		public virtual void resume()
		{
			start();
		}

	}

	/// <summary>
	/// ToRadians multiplies by pi/180, so 180 becomes pi. Clamp tests min first, so when min
	/// exceeds max the result is min.
	/// </summary>
	public static class NumericExtensions
	{
		public static double ToRadians(this double val)
		{
			return (Math.PI / 180) * val;
		}

		public static int Clamp(this int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static double Clamp(this double value, double min, double max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}
}
