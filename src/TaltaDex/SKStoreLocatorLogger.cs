/*
 * Queues usage events and posts each one as a SOAP request to a store-locator logging service,
 * tagged with the device's last position. The constructor prebuilds the envelope header and
 * footer, registers the logger as a location listener and starts a repeating timer.
 * logUserOperation queues an entry on a worker thread through addLog. Each timer tick runs
 * checkAndSend, which moves waiting entries into the send queue and sends them one by one; a
 * failed entry goes back to the queue until the next tick. Location callbacks update the position
 * and reverse-geocode only after a move of more than 5000 m.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Timers;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using System.Security;
using TaltaDex.Helpers;

namespace TaltaDex
{
	public class SKStoreLocatorLogger : SKLocationManagerListener
	{
		protected string _serviceUsername;
		/// <summary>
		/// Holds the servicePassword argument exactly as it was passed; it is sent inside
		/// &lt;pswhash&gt; in every request.
		/// </summary>
		protected string _servicePasswordHash;

		protected string _companyId;
		protected string _appName;

		//Location data
		protected SKGeoPosition _lastGeoPosition = null;
		protected SKLocation _lastPosition = null;
		protected bool _locationEnabled = false;

		protected string appVersion;
		protected string userAgent;

		protected Timer _ceckTimer;
		/// <summary>
		/// Seconds between send attempts.
		/// </summary>
		protected int _ceckFrequency;
		protected string _endPoint;

		/// <summary>
		/// addLog uses an operation's integer value as an index here, so reordering this array
		/// changes the name each operation sends.
		/// </summary>
		protected string[] LOG_SERVICES = {"appStarted", "appClosed","appBackgrounded", "appForegrounded",
					   "storeView", "storeCall", "storeEmail","StoreDirections", "StoreSocial",
					   "eventView", "eventCall", "eventEmail" , "EventDirections", "EventSocial",
					   "selectedHome", "selectedPlaces","selectedMap", "selectedCredits", "selectedCategory1", "selectedCategory2", "EventListSelected","selectedPlacemark",
					   "linkClicked", "adClicked", "alertSent", "searched", "doLogin", "doLogout", "dbDownload", "dbDownloadFailed",
					   "cmsNodeView", "cmsPageView", "cmsEventView" };
		protected string LogServiceEndpoint = "Almemex_service_storelocator";
		/// <summary>
		/// Inserted after "xmlns:" in the header, producing a namespace declaration for the web
		/// prefix used by LogServiceNamespace.
		/// </summary>
		protected string LogServiceXmlNamespace = "web=\"http://storelocator.webservices.example/\"";
		protected string LogServiceNamespace = "web:InsertMobile_log_Service";

		protected string logHeader;
		protected string logFooter;
		/// <summary>
		/// Scratch builder reused by the constructor and by every sendLog call, which clears it
		/// first.
		/// </summary>
		protected StringBuilder logBuilder;

		/// <summary>
		/// When true, entries created before any position is known go straight to the send queue
		/// with zero coordinates instead of waiting in _incompleteLogs.
		/// </summary>
		public bool SendIncompleteLogs { get; set; }

		#region logging

		protected List<SKStoreLocatorLog> _logs = new List<SKStoreLocatorLog>();
		protected List<SKStoreLocatorLog> _incompleteLogs = new List<SKStoreLocatorLog>();

		#endregion

		public SKStoreLocatorLogger(string serviceBaseUrl,
									string companyId,
									string serviceUsername,
									string servicePassword,
		                            string appName = null,
		                            int ceckFrequency = 20)
		{
			_endPoint = SKFSUtils.AppendPathComponent(serviceBaseUrl, LogServiceEndpoint);
			SKLog.debug("_endPoint: " + _endPoint);

			//store last used logging status parameters
			_companyId = companyId;
			SKLog.debug("_companyId: " + _companyId);
			_serviceUsername = serviceUsername;
			SKLog.debug("_serviceUsername: " + _serviceUsername);
			_servicePasswordHash = servicePassword;

			if (appName != null)
			{
				_appName = appName;
			}
			else
			{
				// Without an app name, the company id is sent as app_id.
				_appName = _companyId;
			}

			_ceckFrequency = ceckFrequency;

			logBuilder = new StringBuilder();
			// The header opens the envelope, the body, the operation element and a <name> element
			// that is left open; sendLog appends the per-entry fields, and the footer closes
			// everything. Every value is XML-escaped.
			logBuilder.AppendFormat("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:{0}> " +
									"<soapenv:Header/> " +
									"<soapenv:Body> " +
									"<{1}>", LogServiceXmlNamespace, LogServiceNamespace);
			logBuilder.AppendFormat("<name> " +
									"<app_id>{0}</app_id>", xmlEscape(_appName));
			logBuilder.AppendFormat("<lang>{0}</lang>", xmlEscape(SKLocalization.Instance.currentLanguageCode));
			logBuilder.AppendFormat("<device_id>{0}</device_id>", xmlEscape(SKCostants.GUID));
			logBuilder.AppendFormat("<device_type>{0}</device_type>", xmlEscape(SKCostants.Device));
			logBuilder.AppendFormat("<device_ver>{0}</device_ver>", xmlEscape(SKCostants.SystemVersion));
			logHeader = logBuilder.ToString();
			logBuilder.Clear();

			// The footer closes <name> and carries the company and credentials, so these travel in
			// every request.
			logBuilder.AppendFormat("</name>" +
									"<company_id>{0}</company_id> " +
									"<username>{1}</username> " +
									"<pswhash>{2}</pswhash> " +
									"</{3}> " +
									"</soapenv:Body> " +
									"</soapenv:Envelope>", xmlEscape(_companyId), xmlEscape(_serviceUsername), xmlEscape(_servicePasswordHash), LogServiceNamespace);
			logFooter = logBuilder.ToString();
			logBuilder.Clear();

			//server request headers
			userAgent = SKCostants.UserAgent;
			appVersion = SKCostants.AppVersion;

			_lastGeoPosition = new SKGeoPosition();

			// If Instance is null, the logger is never registered and _lastPosition stays null, so
			// new entries wait in _incompleteLogs until the next tick moves them without
			// coordinates.
			if (SKLocationManager.Instance != null)
			{
				SKLocationManager.Instance.addListener(this);
				if (!SKLocationManager.Instance.serviceIsAvailable)
				{
					// With no location service, a zero position is used so that entries count as
					// complete; country, district and city stay null because nothing is geocoded.
					_lastPosition = new SKLocation(0, 0, 0);
				}
				else
				{
					// lastLocation may still be null here; manageLocationUpdate ignores null.
					manageLocationUpdate(SKLocationManager.Instance.lastLocation);
				}
			}

			//give a delay in milliseconds
			_ceckTimer = new Timer(ceckFrequency * 1000);
			_ceckTimer.Elapsed += SendTimer_Elapsed;
			_ceckTimer.Start();

		}

		private void SendTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			checkAndSend();
		}

		/// <summary>
		/// Null stays null, which AppendFormat writes as empty, giving for example
		/// &lt;city&gt;&lt;/city&gt;. Other values have &lt;, &gt;, &amp;, quotes and apostrophes
		/// replaced by entities, so "A&amp;B" becomes "A&amp;amp;B".
		/// </summary>
		private static string xmlEscape(object value)
		{
			return value == null ? null : SecurityElement.Escape(value.ToString());
		}


		/// <summary>
		/// Moves every waiting entry to the send queue and fills in coordinates and place only if a
		/// position is now known, so an entry waits at most one tick. Locks are taken _logs first,
		/// then _incompleteLogs; addLog holds only one of them at a time.
		/// </summary>
		protected void completeLogs()
		{
			//complete the logs with the location				
			if (_incompleteLogs != null && _incompleteLogs.Count > 0)
			{
				lock (_logs)
				{
					lock (_incompleteLogs)
					{
						foreach (SKStoreLocatorLog log in _incompleteLogs)
						{
							//complete and move the log on the sendable log
							if (_lastPosition != null)
							{
								log.latitude = _lastPosition.latitude;
								log.longitude = _lastPosition.longitude;
								// These may be null when no reverse geocoding has succeeded yet.
								log.country = _lastGeoPosition.countryCode;
								log.district = _lastGeoPosition.district;
								log.city = _lastGeoPosition.city;
							}
							_logs.Add(log);
						}
						_incompleteLogs.Clear();
					}
				}
			}
		}

		/// <summary>
		/// The timer is stopped while the queue drains and started again afterward, so the next
		/// interval counts from the end of this run. The return value is always false.
		/// </summary>
		protected bool checkAndSend()
		{
			if (_ceckTimer != null)
			{
				_ceckTimer.Stop();
			}

			completeLogs();

			SKStoreLocatorLog log = null;
			do
			{
				log = null;
				lock (_logs)
				{
					//se sto inviando e provo ad mandare ogni altro log, toglie anche quelli che devono ancora essere inviati e li manda a vuoto
					//quindi mando uno alla volta e se la volta successiva non trovo nessun altro log esco dal ciclo

					if (_logs.Count > 0)
					{
						//Take the first and remove it
						log = _logs[0];
						_logs.RemoveAt(0);
					}
				}
				// The send runs outside the lock, so addLog can append entries during a slow
				// request, and this loop picks them up.
				if (log != null)
				{
					// A failed entry goes to the back of the queue. With A, B, C queued and A
					// failing, the queue becomes B, C, A and the loop ends until the next tick. A
					// log without logTime also counts as failed.
					if (!sendLog(log))
					{ //Some error occourred, insert the log again in the queue
						lock (_logs)
						{
							_logs.Add(log);
						}
						log = null; //exit the loop waiting for a new Elapsed
					}
				}
			} while (log != null); //nel caso sia arrivato qualche altro log

			if (_ceckTimer != null)
			{
				_ceckTimer.Start();
			}

			return false;
		}

		#region Service calls

		/// <summary>
		/// Returns an empty string once any response has been received, and null on any exception.
		/// The response body is never read. A non-success HTTP status makes GetResponse throw
		/// WebException, so it is reported as a failure.
		/// </summary>
		protected string sendPostParameters(string endpoint, string postData)
		{

			Byte[] postBytes = null;
			string responseString = ""; //store the body of the response
			try
			{
				//convert all the string to bytes
				postBytes = System.Text.Encoding.UTF8.GetBytes(postData);

				//call the webservice
				SKLog.debug(string.Format("Posting to {0}", endpoint));
				System.Net.HttpWebRequest request = null;
				request = (HttpWebRequest)HttpWebRequest.Create(endpoint);

				request.Accept = "text/xml";
				request.Timeout = 20000; // 20 sec
				request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
				if (!string.IsNullOrWhiteSpace(userAgent))
				{
					request.UserAgent = userAgent;
				}
				request.Method = "POST";
				request.ContentType = "text/xml; charset=utf-8";
				// Content-Length is the UTF-8 byte count, not the character count; for example "è"
				// is two bytes.
				request.ContentLength = postBytes.Length;

				Stream requestStream = request.GetRequestStream();
				requestStream.Write(postBytes, 0, postBytes.Length);
				requestStream.Close();

				//get response
				HttpWebResponse resp = (HttpWebResponse)request.GetResponse();
				resp.Close();

				request = null;

				//clean the postBytes
				postBytes = null;

				postData = null;


			}
			catch (Exception exc)
			{
				SKLog.log(exc);
				return null;
			}
			finally
			{
				postBytes = null;
			}
			return responseString;
		}

		#region New Webservice calls
		/// <summary>
		/// Builds one full envelope from the header, this entry's fields and the footer, then posts
		/// it. It returns true only when the post completes without an exception.
		/// </summary>
		protected bool sendLog(SKStoreLocatorLog log)
		{
			if (log == null || (!log.logTime.HasValue))
			{
				return false;
			}

			try
			{
				logBuilder.Clear();
				logBuilder.Append(logHeader);

				logBuilder.AppendFormat("<city>{0}</city>", xmlEscape(log.city));
				logBuilder.AppendFormat("<subadministrative_area>{0}</subadministrative_area>", xmlEscape(log.district));
				logBuilder.AppendFormat("<country>{0}</country>", xmlEscape(log.country));
				logBuilder.AppendFormat("<latitude>{0}</latitude> " +
										   "<longitude>{1}</longitude>", log.latitude.doubleToSql(), log.longitude.doubleToSql());
				// The time is formatted from DateTime.Now with the device's own offset from UTC.
				logBuilder.AppendFormat("<log_time>{0}</log_time>", log.logTime.Value.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz"));

				logBuilder.AppendFormat("<service_name>{0}</service_name>", xmlEscape(log.serviceName));
				logBuilder.AppendFormat("<service_param>{0}</service_param>", xmlEscape(log.serviceParam));
				logBuilder.AppendFormat("<soft_ver>{0}</soft_ver>", xmlEscape(log.softVer));

				// username appears only when set, and res_code and res_msg are sent only as a
				// pair, keyed on resCode.
				if (!string.IsNullOrEmpty(log.username))
				{
					logBuilder.AppendFormat("<username>{0}</username>", xmlEscape(log.username));
				}

				if (!string.IsNullOrEmpty(log.resCode))
				{
					logBuilder.AppendFormat("<res_code>{0}</res_code> " +
											   "<res_msg>{1}</res_msg>", xmlEscape(log.resCode), xmlEscape(log.resMsg));
				}

				logBuilder.Append(logFooter);

				if (sendPostParameters(_endPoint, logBuilder.ToString()) == null)
				{
					return false;
				}
			}
			catch (Exception exc)
			{
				SKLog.log(exc);
				return false;
			}

			return true;
		}
		#endregion

		#endregion


		#region Logging
		/// <summary>
		/// Turns an operation into its service name, with "UNKNOWN" when the index is out of range,
		/// and turns a null parameter into "". The entry is complete when a position is known;
		/// otherwise it goes to the queue selected by SendIncompleteLogs.
		/// </summary>
		protected void addLog(SKStoreLocatorLogOperation operation, string param)
		{
			string service = "UNKNOWN";
			
			int opInt = (int) operation;
			if (opInt >= 0 && opInt < LOG_SERVICES.Length)
			{
				service = LOG_SERVICES[opInt];
			}

			if (param == null) { param = ""; }

			SKStoreLocatorLog log = null;
			if (_lastPosition != null)
			{
				log = new SKStoreLocatorLog(service, param, "", _lastPosition.latitude, _lastPosition.longitude, _lastGeoPosition.countryCode,_lastGeoPosition.district,_lastGeoPosition.city, appVersion, "", "", DateTime.Now, false);
				lock (_logs)
				{
					_logs.Add(log);
				}
			}
			else
			{
				log = new SKStoreLocatorLog(service, param, "", appVersion, DateTime.Now);
				if (SendIncompleteLogs)
				{
					lock (_logs)
					{
						_logs.Add(log);
					}
				}
				else
				{
					lock (_incompleteLogs)
					{
						_incompleteLogs.Add(log);
					}
				}

			}
		}

		/// <summary>
		/// async void returns to the caller before addLog runs, and the caller cannot observe an
		/// exception from it. A second parameter is joined with a hyphen, so "3" and "7" become
		/// "3-7".
		/// </summary>
		public async void logUserOperation(SKStoreLocatorLogOperation op, string param, string param2 = null)
		{
			if (param2 != null)
			{
				param = string.Format("{0}-{1}", param, param2);
			}

			await Task.Run(() =>
			{
				addLog(op, param);
			});

		}

		/// <summary>
		/// Converts the number to text and takes the same queued path as the string overload.
		/// </summary>
		public void logUserOperation(SKStoreLocatorLogOperation op, int param)
		{
			logUserOperation(op, param.ToString());
		}


		#endregion

		#region SKLocationManagerListener implementation
		/// <summary>
		/// Reverse-geocodes on the first fix, or when the new fix is more than 5000 m from the last
		/// geocoded one, so small moves reuse the cached place. A failed lookup keeps the old place
		/// while _lastPosition still advances. The HTTP call runs synchronously on the notifying
		/// thread.
		/// </summary>
		protected void manageLocationUpdate(SKLocation location)
		{
			if (location != null)
			{
				if (_lastGeoPosition.location == null || _lastGeoPosition.location.distanceFromLocation(location) > 5000)
				{
					SKGeoPosition geoPos = SKLocationManager.reverseGeocode(location);
					if (geoPos != null)
					{
						_lastGeoPosition = geoPos;
					}
				}
				_lastPosition = location;

			}
		}

		/// <summary>
		/// Ready, auth-denied and error events are ignored; only location updates matter here.
		/// </summary>
		public void SKLocationManagerReady(SKLocationManager locationManager)
		{

		}

		public void SKLocationManagerAuthDenied(SKLocationManager locationManager)
		{

		}

		public void SKLocationManagerUpdate(SKLocationManager locationManager, SKLocation location)
		{
			manageLocationUpdate(location);
		}

		public void SKLocationManagerError(SKLocationManager locationManager, int errorCode, string ErrorDescription)
		{

		}

		#endregion

	}
}
