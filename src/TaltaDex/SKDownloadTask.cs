using System;
using System.Net;
using TaltaDex.Helpers;
using System.IO;

namespace TaltaDex {
	/// <summary>
	/// One file fetch. The task can run a HEAD analysis, download to a temporary file in the cache,
	/// and then move that file into place. Every callback goes to both taskHandler, which is held
	/// weakly and can be replaced, and taskDelegate, which is the scheduler.
	/// </summary>
	public class SKDownloadTask {
		protected enum SK_TASK_OPERATION {
			SK_TASK_NOP = 0,
			SK_TASK_ANALYZE,
			SK_TASK_DOWNLOAD
		};

		/// <summary>
		/// Progress callbacks are sent only every progressMinSize bytes (100 KB by default), plus
		/// once when the download completes.
		/// </summary>
		public int					progressMinSize { get; set; } = 1024*100;
		public SKDownloadTaskDelegate	taskDelegate { get; set; }
		public SKDownloadTaskDelegate	taskHandler {
			get {
				return (SKDownloadTaskDelegate)SKUtils.getWeakObject(weakHandler);
			}
			set {
				SKUtils.setWeakObject(ref weakHandler, value);
			}
		}

		protected bool					forceDownload {
			get {
				return _internal_forceDownload;
			}
			set {
				_internal_forceDownload = value;
				if(value) {
					// A forced download always refetches, so it never serves the cached copy
					// first.
					downloadInBgIfExists = false;
				}
			}
		}
		
		public SKDownload				download { get; protected set; }
		public string					fileName { get; set; }
		public bool						isFromCache { get; set; }

		protected SKLog					log;
		
		protected bool					cacheEnable;
		private bool					_internal_forceDownload;
		protected bool					analized;
		private WeakReference			weakHandler = new WeakReference(null);
		protected Stream				tmpFileStream = null;
		private SK_TASK_OPERATION		taskOperation;
		protected bool					skipAnalyze = false;
		protected bool					downloadAfterAnalyze = false;
		protected bool					downloadInBgIfExists = true;

		protected long					lastProgressCalled = 0;

		public string					cachePath {
			get {
				return _cachePath;
			}
			set {
				_cachePath = value; 
				if (_cachePath != null && _cachePath.Length > 0) {
					this.cacheEnable = true;
				} else	{
					this.cacheEnable = false;
				}
			}
		}
		protected string				_cachePath;

		public SKDownloadTaskStatus		status { get; protected set; }

		#region Init
		/// <summary>
		///  Costruttore di un task per url
		/// </summary>
		/// <param name="url">Url.</param>
		/// <param name="taskHandler"></param>
		public SKDownloadTask(string url, SKDownloadTaskDelegate taskDelegate, SKDownloadTaskDelegate taskHandler, string cachePath=null, bool forceDownload=false, string fileName=null) {
			this.SKDownloadTaskInitialize();

			this.download = new SKDownload(url);
			this.setupDownload(this.download);
			
			this.taskDelegate = taskDelegate;
			this.taskHandler = taskHandler;
			this.fileName = fileName;
			this.cachePath = cachePath;

			// Chained assignment: a forced download also skips the HEAD analysis. With
			// getCachedIfPresent true, the scheduler passes false here, so the task analyzes and
			// may reuse the cached copy.
			skipAnalyze = this.forceDownload = forceDownload;
		}

		/// <summary>
		///  Costruttore di un task per url
		/// </summary>
		/// <param name="url">Url.</param>
		/// <param name="taskHandler"></param>
		public SKDownloadTask(Uri url, SKDownloadTaskDelegate taskDelegate, SKDownloadTaskDelegate taskHandler, string cachePath=null, bool forceDownload=false, string fileName=null) {
			this.SKDownloadTaskInitialize();

			this.download = new SKDownload(url);
			this.setupDownload(this.download);

			this.taskDelegate = taskDelegate;
			this.taskHandler = taskHandler;
			this.fileName = fileName;
			this.cachePath = cachePath;

			skipAnalyze = this.forceDownload = forceDownload;
		}

		/// <summary>
		/// Costruttore di un task per httprequest
		/// </summary>
		/// <param name="taskDelegate"></param>
		public SKDownloadTask(HttpWebRequest request, SKDownloadTaskDelegate taskDelegate, SKDownloadTaskDelegate taskHandler, string cachePath=null, string fileName=null, bool canAnalyze=false, bool getCachedIfPresent = false) {
			this.SKDownloadTaskInitialize();

			this.download = new SKDownload(request);
			this.setupDownload(this.download);

			this.taskDelegate = taskDelegate;
			this.taskHandler = taskHandler;
			this.fileName = fileName;
			this.cachePath = cachePath;

			// A request that cannot be analyzed is always downloaded. getCachedIfPresent decides
			// whether an existing cached file is handed to the handler at once.
			skipAnalyze = forceDownload = !canAnalyze;
			downloadInBgIfExists = getCachedIfPresent;
		}

		/// <summary>
		///  Inizializazione di un task
		/// </summary>
		protected void SKDownloadTaskInitialize() {
			this.log = new SKLog(this);
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
			this.cachePath = null;
		}

		/// <summary>
		/// Impostazione dei delegate per una sk request
		/// </summary>
		/// <param name="dw">Downloader</param>
		protected void setupDownload(SKDownload dw) {
			dw.headRequestDelegate = new SKDownloadHeadRequestFinishedDelegate(this.headFinishedDelegate);
			dw.progressDelegate = new SKDownloadRequestProgressDelegate(this.requestProgressDelegate);
			dw.finishDelegate = new SKDownloadRequestFinishedDelegate(this.requestFinishedDelegate);
			dw.playDelegate = new SKDownloadRequestPlayDelegate(this.downloadPlayDelegate);
		}

		protected void headFinishedDelegate(SKDownload download, HttpWebResponse response=null, string error=null) {
			log.iinfo("HEAD FINISHED " + (error == null ? "SUCCESSFULLY" : "WITH ERROR: " + error) + " - " + fileName);
			// Whether the analysis succeeded or failed, the callbacks fire and a pending download
			// still goes ahead. Only the analized flag, which validates the cache, records the
			// result.
			this.analized = error == null;
			// Read before the callbacks, as the scheduler may start the task from within them.
			bool downloadNext = this.downloadAfterAnalyze;
			if (this.taskHandler != null) {
				this.taskHandler.SKDownloadTaskFinishedAnalyze(this, DateTime.Now, error);
			}
			if (this.taskDelegate != null) {
				this.taskDelegate.SKDownloadTaskFinishedAnalyze(this, DateTime.Now, error);
			}
			if (error == null) {
				if (downloadNext) {
					this.taskOperation = SK_TASK_OPERATION.SK_TASK_DOWNLOAD;
					this.checkAndStartDownload();
				}
			} else {
				if (downloadNext) {
					this.taskOperation = SK_TASK_OPERATION.SK_TASK_DOWNLOAD;
					this.checkAndStartDownload();
				}
			}
		}

		/// <summary>
		///  Callback richiamato sulla ricezione dello start dell'effettivo download
		/// </summary>
		/// <param name="download">SKDownload.</param>
		/// <param name="atTime">Date time.</param>
		protected void downloadPlayDelegate(SKDownload download, DateTime atTime) {
			if (this.taskHandler != null) {
				this.taskHandler.SKDownloadTaskStartedDownload(this, atTime);
			}
			if (this.taskDelegate != null) {
				this.taskDelegate.SKDownloadTaskStartedDownload(this, atTime);
			}
		}

		/// <summary>
		///  Callback richiamato sulla ricezione dei dati durante il download
		/// </summary>
		/// <param name="download">Download.</param>
		/// <param name="totalBytes">Total bytes.</param>
		/// <param name="downloadedBytes">Downloaded bytes.</param>
		/// <param name="pctComplete">Pct complete.</param>
		/// <param name="transferRate">Transfer rate.</param>
		protected void requestProgressDelegate(SKDownload download, long totalBytes, long downloadedBytes, double pctComplete, double transferRate) {
			// downloadedBytes == totalBytes makes sure the final 100% callback is sent, even when
			// the last chunk is smaller than the threshold.
			if(downloadedBytes - lastProgressCalled >= this.progressMinSize || downloadedBytes == totalBytes) {
				lastProgressCalled = downloadedBytes;
				if (this.taskHandler != null) {
					this.taskHandler.SKDownloadTaskProgress(this, totalBytes, downloadedBytes, pctComplete, transferRate);
				}
				if (this.taskDelegate != null) {
					this.taskDelegate.SKDownloadTaskProgress(this, totalBytes, downloadedBytes, pctComplete, transferRate);
				}
			}
		}

		/// <summary>
		/// Callback richiamato al termine del download
		/// </summary>
		/// <param name="download">SKdownload.</param>
		/// <param name="response">Http response.</param>
		/// <param name="stream">Stream.</param>
		/// <param name="error">Error string.</param>
		protected void requestFinishedDelegate(SKDownload download, HttpWebResponse response=null, Stream stream=null, string error=null) {
			if (error == null) {
				// A response that succeeds but reports a size of 0 is treated as a failure.
				if (download.fileSizeBytes == 0) {
					error = "File is corrupted";
				}
			}
			log.iinfo("DOWNLOAD FINISHED " + (error==null? "SUCCESSFULLY" : "WITH ERROR: " + error) + " - " + fileName);

			if (error==null) {
				string filePath = null;
				if(this.isCacheEnabled()) {
					// The temporary stream has to be closed before the move, or the file is still
					// open while it is being renamed.
					if (this.tmpFileStream != null) { this.tmpFileStream.Close(); this.tmpFileStream = null; }
					if (SKFSUtils.MoveFile(this.getTempFilePath(), this.getFilePath(), true)) {
						filePath = this.getFilePath();
						// Once the file is moved into the cache, callers get the path and no
						// stream. The stream is passed on only when the move did not happen.
						stream = null;
						if(download.lastModified != null) {
							// The local file takes the server's date, so that isFileOutOfdate can
							// later compare the two dates for equality.
							System.IO.File.SetLastWriteTime(filePath, (DateTime)download.lastModified);
						}
					}
				}
				if(stream!=null && stream.CanSeek) {
					stream.Seek(0, System.IO.SeekOrigin.Begin);
				}
				if (this.taskHandler != null) {
					this.status = SKDownloadTaskStatus.DownloadStatusCompleted;
					this.taskHandler.SKDownloadTaskCompleted(this, filePath, stream);
				}
				if (this.taskDelegate != null) {
					this.status = SKDownloadTaskStatus.DownloadStatusCompleted;
					this.taskDelegate.SKDownloadTaskCompleted(this, filePath, stream);
				}
			} else {
				// Nothing of a failed download stays in the cache folder.
				this.discardTempFile();
				if (this.taskHandler != null) {
					this.status = SKDownloadTaskStatus.DownloadStatusError;
					this.taskHandler.SKDownloadTaskFailed(this, error);
				}
				if (this.taskDelegate != null) {
					this.status = SKDownloadTaskStatus.DownloadStatusError;
					this.taskDelegate.SKDownloadTaskFailed(this, error);
				}
			}
			// Idle only now: until the scheduler has taken the task off its stack, it must not
			// look free to start again.
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
		}

		/// <summary>
		/// Closes and removes the partial temporary file, if one is open.
		/// </summary>
		protected void discardTempFile() {
			if (this.tmpFileStream != null) { this.tmpFileStream.Close(); this.tmpFileStream = null; SKFSUtils.DeleteFileAtPath(this.getTempFilePath()); }
		}

		/// <summary>
		/// Determina se la cache e' abilitata
		/// </summary>
		/// <returns><c>true</c>, si era abilitata, <c>false</c> non era abilitata.</returns>
		protected bool isCacheEnabled() {
			if (this.cacheEnable && this.fileName != null && this.fileName.Length > 0) {
				return true;
			} else {
				return false;
			}
		}

		public bool fileExistsInCache() {
			string filePath = this.getFilePath();
			return filePath != null ? SKFSUtils.FileExistsAtPath(filePath) : false;
		}

		protected bool validateFileInCache() {
			return this.analized && !this.isFileOutOfdate();
		}

		/// <summary>
		/// Verifica se il file presente in cache e' aggiornato, o risulta deprecato
		/// </summary>
		/// <returns><c>true</c>, si era deprecato, <c>false</c> se era aggiornato.</returns>
		protected bool isFileOutOfdate() {
			// Returns true, meaning stale, when the sizes differ (unless the server reports 0) or
			// when both dates exist and differ. A missing file is always stale. A matching date
			// marks the file as fresh even if the size check failed, but the size failure still
			// wins because of the fail flag.
			if(this.fileExistsInCache()) {
				bool fail = false;
				bool retVal = false;
				long localFileSize = SKFSUtils.GetFileSizeForFileAtPath(this.getFilePath());
				long remoteFileSize = this.download.fileSizeBytes;
				if(	localFileSize != remoteFileSize && remoteFileSize != 0) {
					log.iinfo(string.Format("{0} NON risulta aggiornato (DIMENSIONE locale:{1:0} remoto:{2:0})", fileName, localFileSize, remoteFileSize));
					fail = true;
				} else {
					log.iinfo(string.Format("{0} risulta aggiornato (DIMENSIONE locale:{1:0} remoto:{2:0})", fileName, localFileSize, remoteFileSize));
					retVal = true;
				}
				DateTime? localDateTime = SKFSUtils.GetNullableLastModifyTimeForFileAtPath(this.getFilePath());
				DateTime? remoteDateTime = this.download.lastModified;
				if(remoteDateTime != null && localDateTime != null) {
					if(remoteDateTime.Value.CompareTo(localDateTime.Value) == 0) {
						log.iinfo(string.Format("{0} risulta aggiornato (DATA locale:{1} remoto:{2})", fileName, localDateTime.Value.ToString(), remoteDateTime.Value.ToString()));
						retVal = true;
					} else {
						log.iinfo(string.Format("{0} NON risulta aggiornato (DATA locale:{1} remoto:{2})", fileName, localDateTime.Value.ToString(), remoteDateTime.Value.ToString()));
						fail = true;
					}
				}
				if(!fail) {
					fail = !retVal;
				}
				log.iinfo(string.Format("{0} {1}è aggiornato", fileName, fail ? "NON " : ""));
				return fail;
			} else {
				log.iinfo(this.fileName +" non esiste in cache");
				return true;
			}
		}

		protected bool deleteFileInCache() {
			if(this.fileExistsInCache()) {
				return SKFSUtils.DeleteFileAtPath(this.getFilePath());
			}
			return true;
		}

		#endregion
		#region Tools
		/// <summary>
		/// Rende una stringa in maniera human readable in basi delle dimensioni
		/// </summary>
		/// <returns>The size.</returns>
		/// <param name="byteSize">Byte size.</param>
		public static String readableSize(long byteSize) {
			// Each step divides by 1024 but switches units at 1023. For example, 1023 bytes prints
			// as "1.00 Kb", and 1536 prints as "1.50 Kb".
			if(byteSize < 1023) {
				return String.Format("{0:0} bytes", byteSize);
			} else {
				double resVal = byteSize / 1024.0;
				if (resVal < 1023) {
					return String.Format("{0:0.00} Kb", resVal);
				} else {
					resVal = resVal / 1024.0;
					if (resVal < 1023) {
						return String.Format("{0:0.00} Mb", resVal);
					} else {
						resVal = resVal / 1024.0;
						return String.Format("{0:0.00} Gb", resVal);
					}
				}
			}
		}
		#endregion
		#region Getters/Setters
		/// <summary>
		/// Ottiene il path del file temporaneo
		/// </summary>
		/// <returns>The temporary file path.</returns>
		protected string getTempFilePath() {
			if (this.cachePath != null && this.cachePath.Length > 0 && this.fileName != null && this.fileName.Length>0) {
				// The temporary file sits next to the target, named with a ".TMP" prefix, so a
				// partial download never replaces a valid cached file.
				return SKFSUtils.AppendPathComponent(this.cachePath, ".TMP" + this.fileName);
			} else {
				return null;
			}
		}

		/// <summary>
		/// Ottiene il path del file in cache
		/// </summary>
		/// <returns>The file path.</returns>
		public string getFilePath() {
			if (this.cachePath != null && this.cachePath.Length > 0 && this.fileName != null && this.fileName.Length>0) {
				return SKFSUtils.AppendPathComponent(this.cachePath, this.fileName);
			} else {
				return null;
			}
		}

		/// <summary>
		/// Ottiene la dimensione del file in bytes
		/// </summary>
		/// <returns>The size bytes.</returns>
		public long getFileSizeBytes() {
			return this.download.fileSizeBytes;
		}

		/// <summary>
		/// Ottiene i bytes scaricati fino ad ora
		/// </summary>
		/// <returns>The downloaded bytes.</returns>
		public long getDownloadedBytes() {
			return this.download.downloadedBytes;
		}

		/// <summary>
		/// Ottiene il url del target
		/// </summary>
		/// <returns>The URL.</returns>
		public Uri getURL() {
			return this.download.url;
		}
		#endregion
		#region Task Functions
		/// <summary>
		/// Analizza il task
		/// </summary>
		public void analyze() {
			this.downloadAfterAnalyze = false;
			// No result yet: an abort during the analysis marks it as an error.
			this.status = SKDownloadTaskStatus.DownloadStatusUndefined;
			this.download.analyzeDownload();
		}

		/// <summary>
		/// Determines if the task is analyzed
		/// </summary>
		/// <returns><c>true</c> is analyzed, otherwise <c>false</c>.</returns>
		public bool isAnalyzed() {
			return this.analized;
		}

		public bool isActive() {
			// Any task whose operation is not NOP counts as active. The scheduler uses this to
			// skip tasks that are running or still being analyzed.
			return this.taskOperation != SK_TASK_OPERATION.SK_TASK_NOP;
		}

		/// <summary>
		/// Starts the download
		/// </summary>
		public void startDownload() {
			// Calling this again while a download is in progress does nothing.
			if (this.taskOperation == SK_TASK_OPERATION.SK_TASK_DOWNLOAD) {
				return;
			}
			if (this.isCacheEnabled() && this.fileExistsInCache()) {
				// The handler gets the cached file right away and is then dropped. The refresh
				// that follows only informs taskDelegate.
				if(downloadInBgIfExists) {
					this.isFromCache = true;
					if (this.taskHandler != null) {
						this.taskHandler.SKDownloadTaskCompleted(this, this.getFilePath(), null);
					}
					this.taskHandler = null;
				}
			}
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_DOWNLOAD;
			if (skipAnalyze || this.analized) {
				this.checkAndStartDownload();
			} else {
				this.downloadAfterAnalyze = true;
				// The download waits for a HEAD analysis. headFinishedDelegate continues it
				// through downloadAfterAnalyze.
				this.download.analyzeDownload();
			}
		}

		/// <summary>
		/// Starts the sync download
		/// </summary>
		public void startSyncDownload() {
			if (this.taskOperation == SK_TASK_OPERATION.SK_TASK_DOWNLOAD) {
				return;
			}
			if (this.isCacheEnabled() && this.fileExistsInCache()) {
				if (downloadInBgIfExists) {
					this.isFromCache = true;
					if (this.taskHandler != null) {
						this.taskHandler.SKDownloadTaskCompleted(this, this.getFilePath(), null);
					}
					this.taskHandler = null;
				}
			}
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_DOWNLOAD;
			if (skipAnalyze || this.analized) {
				this.checkAndStartSyncDownload();
			} else {
				this.downloadAfterAnalyze = true;
				this.download.analyzeSyncDownload();
			}
		}

		/// <summary>
		///  sospende un download
		/// </summary>
		public void stopDownload() {
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
			this.download.abortDownload();
			// As after a failure, the partial temporary file is closed and removed.
			this.discardTempFile();
		}

		/// <summary>
		/// Abort a download and remove the task handler
		/// </summary>
		public void abortDownload() {
			this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
			this.taskHandler = null;
			// Set before the abort, so that a scheduler told of the analysis it cuts short keeps
			// the task out of its download pass.
			this.status = SKDownloadTaskStatus.DownloadStatusError;
			this.download.abortDownload();
			this.discardTempFile();
		}

		/// <summary>
		/// Se il file in cache e' valido lo restituisce, altrimenti avvia il download
		/// (su file temporaneo se la cache e' abilitata)
		/// </summary>
		protected void checkAndStartDownload() {
			// The cached file is reused only when it exists, an analysis that succeeded found it
			// not stale and the download is not forced. Otherwise it is fetched again into the
			// temporary file.
			if(this.fileExistsInCache() && this.validateFileInCache() && !this.forceDownload) {
				this.isFromCache = true;
				if (this.taskHandler != null) {
					this.taskHandler.SKDownloadTaskCompleted(this, this.getFilePath(), null);
				}
				if (this.taskDelegate != null) {
					this.taskDelegate.SKDownloadTaskCompleted(this, this.getFilePath(), null);
				}
				// Idle again, as at the end of a download.
				this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
			} else {
				if (this.isCacheEnabled()) {
					// Any leftover temporary file is deleted first, so the new download starts
					// from an empty file.
					SKFSUtils.DeleteFileAtPath(this.getTempFilePath());
					this.tmpFileStream = System.IO.File.Create(this.getTempFilePath());
					this.download.streamOut = this.tmpFileStream;
				}

				this.download.startDownload();
			}
		}

		/// <summary>
		/// Se il file in cache e' valido lo restituisce, altrimenti avvia il download sincrono
		/// (su file temporaneo se la cache e' abilitata)
		/// </summary>
		protected void checkAndStartSyncDownload() {
			if (this.fileExistsInCache() && !this.isFileOutOfdate() && !this.forceDownload) {
				this.isFromCache = true;
				if (this.taskHandler != null) {
					this.taskHandler.SKDownloadTaskCompleted(this, this.getFilePath(), null);
				}
				if (this.taskDelegate != null) {
					this.taskDelegate.SKDownloadTaskCompleted(this, this.getFilePath(), null);
				}
				this.taskOperation = SK_TASK_OPERATION.SK_TASK_NOP;
			} else {
				if (this.isCacheEnabled()) {
					SKFSUtils.DeleteFileAtPath(this.getTempFilePath());
					this.tmpFileStream = System.IO.File.Create(this.getTempFilePath());
					this.download.streamOut = this.tmpFileStream;
				}
				Stream stream = this.download.startSyncDownload();
				// A failed download has already been reported as failed through finishDelegate.
				if (stream == null) {
					return;
				}
				if (this.isCacheEnabled()) {
					// stream is set to null because the data is now in the cached file, and
					// callers read it by path.
					if (this.tmpFileStream != null) { this.tmpFileStream.Close(); this.tmpFileStream = null; stream = null; }
					if (SKFSUtils.MoveFile(this.getTempFilePath(), this.getFilePath(), true)) {
						string filePath = this.getFilePath();
						if (this.download.lastModified != null) {
							System.IO.File.SetLastWriteTime(filePath, (DateTime)this.download.lastModified);
						}
					}
				}
				if (stream != null && stream.CanSeek) {
					stream.Seek(0, System.IO.SeekOrigin.Begin);
				}
				if (this.taskHandler != null) {
					this.taskHandler.SKDownloadTaskCompleted(this, this.getFilePath(), stream);
				}
				if (this.taskDelegate != null) {
					this.taskDelegate.SKDownloadTaskCompleted(this, this.getFilePath(), stream);
				}
			}
		}
		#endregion
	}
}
