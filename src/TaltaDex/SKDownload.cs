/*
 * Downloads one HTTP resource with HttpWebRequest, either through asynchronous callbacks or
 * blocking on the calling thread, optionally sending a HEAD first to learn the size and
 * last-modified date. The status field decides what a completed response means: analyzeDownload
 * sets COLLECT so WebRequestCallback reports the HEAD through headRequestDelegate. startDownload
 * sets PLAY so the same callback starts chained reads that append to streamOut until a read
 * returns zero. Both manageError overloads turn failures into a delegate call carrying an error
 * string.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace TaltaDex
{
	public class SKDownload
	{
		/// <summary>
		/// Upper bound for each read; progress fires once per chunk received, which can be smaller.
		/// </summary>
		protected const int BUFFER_SIZE = 1448;

		// request da eseguire
		protected WebRequest headRequest = null;
		/// <summary>
		/// The GET built at construction; manageError compares a failing request by reference
		/// against this and headRequest to pick the delegate.
		/// </summary>
		protected WebRequest request = null;
		/// <summary>
		/// Overwritten by whichever response arrives last, HEAD or GET, and passed to the delegates
		/// on errors, so it may be null or already closed there.
		/// </summary>
		protected HttpWebResponse response = null;

		protected SKLog log;

		public Uri url { get; protected set; }
		public bool analyzed { get; protected set; }
		public DateTime? lastModified { get; protected set; }
		/// <summary>
		/// Milliseconds, applied to the GET's Timeout and ReadWriteTimeout and to the wait on each
		/// asynchronous read.
		/// </summary>
		public int timeout { get; set; } = 60*1000; // 60 secondi di timeout

		// dimensioni
		public long downloadedBytes { get; protected set; }
		/// <summary>
		/// Taken from ContentLength, which is -1 when the server sends no length.
		/// </summary>
		public long fileSizeBytes { get; protected set; }
		protected DateTime transferStart;

		// le variabili per il download
		protected Stream streamResponse;
		/// <summary>
		/// Callers may set it before starting, for example to a FileStream; otherwise a
		/// MemoryStream is created once the body starts.
		/// </summary>
		public Stream streamOut { get; set; }
		protected byte[] bufferRead;

		// status per gestire lo stato di quello che sta facendo
		protected SK_DOWNLOAD_STATUS status;

		// callback per gestire lo stato di avanzamento del download
		public SKDownloadHeadRequestFinishedDelegate headRequestDelegate { get; set; }
		/// <summary>
		/// Receives the total size, the bytes so far, the percent and the kB per second.
		/// </summary>
		public SKDownloadRequestProgressDelegate progressDelegate { get; set; }
		public SKDownloadRequestFinishedDelegate finishDelegate { get; set; }
		public SKDownloadRequestPlayDelegate playDelegate { get; set; }

		public SKDownload()
		{
			initWithRequest(null);
		}

		/// <summary>
		/// If the URI is malformed or WebRequest.Create returns something other than
		/// HttpWebRequest, the exception is logged and request stays null. The start methods then
		/// report Invalid request, even though url may already be set.
		/// </summary>
		public SKDownload(string urlString)
		{
			HttpWebRequest req = null;
			if (urlString != null)
			{
				try {
					url = new Uri(urlString);
					req = (HttpWebRequest)WebRequest.Create(url);
					req.AllowWriteStreamBuffering = false;
				}
				catch (Exception ex) {
					SKLog.log(ex);
				}
			}
			initWithRequest(req);
		}

		public SKDownload(Uri uri)
		{
			HttpWebRequest req = null;
			if (uri != null)
			{
				try {
					url = uri;
					req = (HttpWebRequest)WebRequest.Create(url);
					req.AllowWriteStreamBuffering = false;
				}
				catch (Exception ex) {
					SKLog.log(ex);
				}
			}
			initWithRequest(req);
		}

		public SKDownload(HttpWebRequest req)
		{
			if (req != null) {
				url = req.RequestUri;
			}
			initWithRequest(req);
		}

		/// <summary>
		/// Shared by every constructor: a fresh logger, UNDEFINED status and zero counters;
		/// analyzed turns true only when a HEAD returns 200.
		/// </summary>
		private void initWithRequest(HttpWebRequest request)
		{
			log = new SKLog(this);
			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_UNDEFINED;
			downloadedBytes = fileSizeBytes = 0;
			analyzed = false;
			this.request = request;
		}

		/// <summary>
		/// Headers that WebHeaderCollection.Add refuses are retried as a property named like the
		/// header without dashes, so User-Agent goes through UserAgent. If that also fails, the
		/// header is dropped silently.
		/// </summary>
		private void CopyHeaders(object rootTo, WebHeaderCollection to, WebHeaderCollection from) {
			foreach (var key in from.AllKeys) {
				try {
					to.Add(key, from[key]);
				}
				catch {
					try {
						rootTo.GetType().GetProperty(key.Replace("-","")).SetValue(rootTo, from[key]);
					}
					catch {
					}
				}
			}
		}

		/// <summary>
		/// Sends a HEAD for the GET's URI without blocking; the outcome reaches headRequestDelegate
		/// later from WebRequestCallback.
		/// </summary>
		public void analyzeDownload()
		{
			downloadedBytes = fileSizeBytes = 0;
			lastModified = null;
			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_COLLECT;
			if (request != null) {
				log.idebug("Head started: " + request.RequestUri.AbsoluteUri);

				// A new request is built on each call, since a WebRequest can be sent only once
				// and the GET must stay unsent.
				headRequest = HttpWebRequest.Create(request.RequestUri);
				CopyHeaders(headRequest, headRequest.Headers, request.Headers);

				headRequest.Method = "HEAD";
				headRequest.BeginGetResponse(WebRequestCallback, headRequest);
			} else {
				manageError("Invalid request", true);
			}
		}

		public void startDownload()
		{
			if (request == null) {
				manageError("Invalid request", false);
				return;
			}

			// Set before BeginGetResponse because WebRequestCallback, which may run at once on
			// another thread, reads status to take the download branch.
			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_PLAY;

			if (request != null) {
				try {
					log.idebug("Download started: " + request.RequestUri.AbsoluteUri);

					// Bypasses any cache, so the body is always fetched from the server and
					// nothing is stored.
					request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
					request.Timeout = timeout;
					if (request is HttpWebRequest) {
						((HttpWebRequest)request).ReadWriteTimeout = timeout;
					}

					request.BeginGetResponse(WebRequestCallback, request);

					if (playDelegate != null) {
						// Fires right after the request is queued, so it may run before or after
						// the response callback.
						playDelegate(this, DateTime.Now);
					}
				}
				catch (Exception ex)
				{
					SKLog.log(ex);
					manageError(request, ex.Message);
				}
			} else {
				manageError("Invalid request", false);
			}
		}

		// analyze for sync connection
		public void analyzeSyncDownload()
		{
			// Blocking form of analyzeDownload. Exceptions from GetResponse are not caught here
			// and reach the caller; a 2xx reply other than 200 goes through manageError like the
			// asynchronous HEAD.
			downloadedBytes = fileSizeBytes = 0;
			lastModified = null;
			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_COLLECT;
			if (request != null) {
				log.idebug("Head started: " + request.RequestUri.AbsoluteUri);

				headRequest = HttpWebRequest.Create(request.RequestUri);
				CopyHeaders(headRequest, headRequest.Headers, request.Headers);

				headRequest.Method = "HEAD";

				response = headRequest.GetResponse() as HttpWebResponse;
				if (response != null) {
					// Kept apart: the delegate, on success or error, may already start the GET.
					HttpWebResponse headResponse = response;
					string responseDescription = response.StatusDescription;
					log.iinfo("RESPONSE: " + responseDescription + (response.IsFromCache ? " (cached)" : " (not cached)"));
					if (response.StatusCode == HttpStatusCode.OK) { // 200
						fileSizeBytes = response.ContentLength;

						try {
							lastModified = response.LastModified;
						}
						catch (Exception ex)
						{
							SKLog.debug(ex);
						}
						analyzed = true;
						// lancio il delegate e chiudo proprio la risposta
						if (headRequestDelegate != null) {
							headRequestDelegate(this, headResponse, null);
						}
						headResponse.Close();
					} else {
						manageError(headRequest, responseDescription);
						headResponse.Close();
					}
				}
			} else {
				manageError("Invalid request", true);
			}
		}

		/// <summary>
		/// Blocking download that returns streamOut rewound to its start. On failure finishDelegate
		/// receives the error and null is returned; on success finishDelegate is not called.
		/// </summary>
		public Stream startSyncDownload()
		{
			if (request == null) {
				manageError("Invalid request", false);
				return null;
			}

			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_PLAY;

			if (request != null) {
				try {
					log.idebug("Download started: " + request.RequestUri.AbsoluteUri);

					request.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
					request.Timeout = timeout;
					if (request is HttpWebRequest) {
						((HttpWebRequest)request).ReadWriteTimeout = timeout;
					}

					response = request.GetResponse() as HttpWebResponse;
					if (response != null) {
						string responseDescription = response.StatusDescription;
						log.iinfo("RESPONSE: " + responseDescription + (response.IsFromCache ? " (cached)" : " (not cached)"));
						if (response.StatusCode == HttpStatusCode.OK) { // 200
							fileSizeBytes = response.ContentLength;

							try {
								lastModified = response.LastModified;
							}
							catch (Exception ex)
							{
								SKLog.debug(ex);
							}

							// scarico i primi dati
							if (progressDelegate != null) {
								progressDelegate(this, fileSizeBytes, 0, 0.00, 0.00);
							}

							streamResponse = response.GetResponseStream();
							bufferRead = new byte[BUFFER_SIZE];
							transferStart = DateTime.Now;

							// std out
							if (streamOut == null) {
								// Without a caller stream the body collects in memory, which grows
								// as chunks arrive.
								streamOut = new MemoryStream();
							}

							// ora eseguo un repeat
							downloadedBytes = 0;
							// Stops once ContentLength bytes have arrived; with an unknown length
							// of -1 it reads until the body ends.
							while (fileSizeBytes < 0 || fileSizeBytes > downloadedBytes) {
								int readed = streamResponse.Read(bufferRead, 0, BUFFER_SIZE);
								if (readed <= 0) {
									break;
								}

								downloadedBytes += readed;
								// Example: 2896 bytes received of 5792 gives 50.0.
								double perc = ((double)downloadedBytes / (double)fileSizeBytes) * 100;

								// note: 1 tick = 100 nanoseconds
								TimeSpan time = DateTime.Now - transferStart;
								double elapsedMillisec = time.TotalMilliseconds;
								// Average rate over the whole transfer so far: 102400 bytes after
								// 500 ms gives 102400000 / 512000 = 200 kB/s.
								double kbS = ((downloadedBytes * 1000) / (elapsedMillisec * 1024));

								if (progressDelegate != null) {
									progressDelegate(this, fileSizeBytes, downloadedBytes, perc, kbS);
								}

								// aggiungo in scrittura
								streamOut.Write(bufferRead, 0, readed);
							}

							// Rewinds so the caller reads the body from the start.
							if (streamOut.CanSeek) {
								streamOut.Seek(0, SeekOrigin.Begin);
							}
						} else {
							// A 2xx answer other than 200 fails as on the asynchronous path.
							manageError(request, responseDescription);
							return null;
						}

						// The returned stream stays open; the finally block closes only the
						// response.
						return streamOut;
					}

					manageError(request, "response si null");
				}
				catch (Exception ex)
				{
					SKLog.log(ex);
					// An error answer (4xx/5xx) comes with the exception and holds its connection too.
					(ex as WebException)?.Response?.Close();
					manageError(request, ex.Message);
				}
				finally
				{
					// Closed once the body is read, or when a failure leaves it unread, so its connection is let go.
					if (response != null) {
						response.Close();
					}
				}
			} else {
				manageError("Invalid request", false);
			}

			return null;
		}

		/// <summary>
		/// Changing status first makes a ReadCallback already in flight return without writing. A
		/// HEAD still waiting is cancelled too, and reports its end as a failed HEAD does.
		/// </summary>
		public void abortDownload()
		{
			status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_ABORT;
			if (request != null) {
				request.Abort();
			}
			if (headRequest != null) {
				headRequest.Abort();
			}
			downloadedBytes = 0;
		}

		/// <summary>
		/// Completion handler for both HEAD and GET. req, taken from AsyncState, identifies which
		/// request finished, and status decides what a 200 reply leads to.
		/// </summary>
		private void WebRequestCallback(IAsyncResult result)
		{
			// ramo diverso in caso di HEAD / GET
			string responseDescription = "Unknown error";

			WebRequest req = result.AsyncState as HttpWebRequest;
			try {
				// EndGetResponse throws WebException for 4xx and 5xx replies; the catch below
				// closes that response and calls manageError.
				response = req.EndGetResponse(result) as HttpWebResponse;
				if (response != null) {
					responseDescription = response.StatusDescription;
					log.iinfo("RESPONSE: " + responseDescription + (response.IsFromCache ? " (cached)" : " (not cached)"));
					if (response.StatusCode == HttpStatusCode.OK) { // 200
						fileSizeBytes = response.ContentLength;

						try {
							lastModified = response.LastModified;
						}
						catch (Exception ex)
						{
							SKLog.debug(ex);
						}

						switch (status) {
						case SK_DOWNLOAD_STATUS.SK_DOWNLOAD_COLLECT:
							analyzed = true;
							// lancio il delegate e chiudo proprio la risposta (il delegate puo' gia' avviare il GET)
							HttpWebResponse headResponse = response;
							if (headRequestDelegate != null) {
								headRequestDelegate(this, headResponse, null);
							}
							headResponse.Close();

							// finish
							break;
						case SK_DOWNLOAD_STATUS.SK_DOWNLOAD_PLAY:
							// scarico i primi dati
							if (progressDelegate != null) {
								progressDelegate(this, fileSizeBytes, 0, 0.00, 0.00);
							}

							// The first BeginRead is registered with executeOnlyOnce true. If it
							// has not completed within timeout ms, TimeoutCallback runs with
							// timedOut true; otherwise it runs once with false and does nothing.
							streamResponse = response.GetResponseStream();
							bufferRead = new byte[BUFFER_SIZE];
							transferStart = DateTime.Now;

							if (streamOut == null) {
								// When the length is known, the MemoryStream is sized to it up
								// front.
								streamOut = fileSizeBytes > 0 ? new MemoryStream((int)fileSizeBytes) : new MemoryStream();
							}

							// attendi
							ThreadPool.RegisterWaitForSingleObject(
								streamResponse.BeginRead(bufferRead, 0, BUFFER_SIZE, ReadCallback, request).AsyncWaitHandle,
								TimeoutCallback,
								request,
								timeout,
								true
							);
							break;
						default:
							log.ierror("No action to perform: unknown status");
							break;
						}
					} else {
						manageError(req, responseDescription);
					}
				} else {
					log.ierror("Empty response");
					manageError(req, "Risposta vuota");
				}
			}
			catch (Exception ex)
			{
				log.ilog(ex);
				(ex as WebException)?.Response?.Close();
				responseDescription = ex.Message;
				manageError(req, ex.Message);
			}
		}

		/// <summary>
		/// Each completed read appends its chunk to streamOut and queues the next BeginRead with a
		/// fresh timeout wait, so reads run one at a time in a chain. A zero-byte read ends the
		/// download.
		/// </summary>
		private void ReadCallback(IAsyncResult asyncResult)
		{
			if (status != SK_DOWNLOAD_STATUS.SK_DOWNLOAD_PLAY) {
				log.iwarning("ReadCallback: illegal state (download aborted?)");
				return;
			}

			try {
				int readed = streamResponse.EndRead(asyncResult);

				if (readed > 0) {
					downloadedBytes += readed;
					double perc = ((double)downloadedBytes / (double)fileSizeBytes) * 100;

					// note: 1 tick = 100 nanoseconds
					TimeSpan time = DateTime.Now - transferStart;
					double elapsedMillisec = time.TotalMilliseconds;
					double kbS = ((downloadedBytes * 1000) / (elapsedMillisec * 1024));

					if (progressDelegate != null) {
						progressDelegate(this, fileSizeBytes, downloadedBytes, perc, kbS);
					}

					// aggiungo in scrittura
					streamOut.Write(bufferRead, 0, readed);

					// ri-attendo habemus recursionem
					ThreadPool.RegisterWaitForSingleObject(
						streamResponse.BeginRead(bufferRead, 0, BUFFER_SIZE, ReadCallback, request).AsyncWaitHandle,
						TimeoutCallback,
						request,
						timeout,
						true
					);
				} else { // read <= 0
					log.iinfo("Download complete");
					status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_FINISH;

					streamResponse.Close();

					// A FileStream is closed before finishDelegate runs, so the delegate gets it
					// closed. Any other stream is rewound, handed over open and closed right
					// after, so the delegate must consume it before returning.
					bool isFileStream = streamOut is FileStream;
					if (isFileStream) {
						streamOut.Close();
					}
					else
					{
						// se potessi effettuare lo stream fin dall'inizio
						if (streamOut.CanSeek) {
							streamOut.Seek(0,SeekOrigin.Begin);
						}
					}

					// finish
					if (finishDelegate != null) {
						finishDelegate(this, response, streamOut, null);
					}

					if (!isFileStream) {
						streamOut.Close();
					}

					response.Close();
				}
			} catch (Exception ex) {
				log.ilog(ex);
				manageError(request, ex.Message);
			}
		}

		/// <summary>
		/// state is the GET request given at registration; on timeout manageError aborts the
		/// download and passes Timeout to finishDelegate.
		/// </summary>
		private void TimeoutCallback(object state, bool timedOut)
		{
			if (timedOut) {
				HttpWebRequest request = state as HttpWebRequest;
				if (request != null) {
					log.iwarning("Timeout: aborting request");
					manageError(request, "Timeout");
				}
			}
		}

		/// <summary>
		/// Sends an error string to the HEAD or GET listener with the current response, which may
		/// be null; the GET listener gets a null stream.
		/// </summary>
		private void manageError(string error, bool isHead)
		{
			if (isHead) {
				if (headRequestDelegate != null) {
					headRequestDelegate(this, response, error);
				}
			} else {
				if (finishDelegate != null) {
					finishDelegate(this, response, null, error);
				}
			}
		}

		/// <summary>
		/// Does nothing when no GET exists. A failing GET aborts both requests and reports to
		/// finishDelegate; a failing HEAD resets status to UNDEFINED, aborts only itself and
		/// reports to headRequestDelegate.
		/// </summary>
		private void manageError(WebRequest req, string error)
		{
			if (request != null) {
				if (req == request) {
					abortDownload();
					manageError(error,false);
				}
				if (req == headRequest) {
					status = SK_DOWNLOAD_STATUS.SK_DOWNLOAD_UNDEFINED;
					req.Abort();
					manageError(error,true);
				}
			}
		}
	}
}
