/*
 * Queues download tasks and runs at most maxDownloads of them at a time. The scheduler is passed
 * to each task it creates as that task's delegate, so task callbacks come back here to free slots
 * and start the next idle task. checkDownloads drives everything: every push, start, finish and
 * analysis result calls it again. With analyzeAllFirst, each task is first taken off the stack for
 * an analysis pass and then parked in analyzedTasks. Once nothing is active, all parked tasks
 * return to the stack for the download pass. The listener is told of task starts, finishes,
 * overall progress and the end of all work.
 */
using System;
using System.Collections.Generic;
using System.Net;
using TaltaDex.Helpers;
using System.Linq;

namespace TaltaDex {
	public class SKDownloadScheduler : SKDownloadTaskDelegate {
		/// <summary>
		/// Only checkDownloads reads this limit, and it covers analyses as well as downloads.
		/// Lowering it stops no running task.
		/// </summary>
		public int								maxDownloads { get; set; } = 3;

		/// <summary>
		/// The listener is held only through weakListener, and every use checks it for null first.
		/// </summary>
		public SKDownloadSchedulerListener		listener {
			get {
				return (SKDownloadSchedulerListener)SKUtils.getWeakObject(weakListener);
			}
			set {
				SKUtils.setWeakObject(ref weakListener, value);
			}
		}
		
		/// <summary>
		/// Denominator of the count-based progress in SKDownloadTaskProgress.
		/// </summary>
		public ulong							totalDownloads { get; protected set; }
		public ulong							errors { get; protected set; }
		/// <summary>
		/// Sum of the sizes found during the analysis pass. It is the denominator of the sized
		/// progress.
		/// </summary>
		public ulong							totalDownloadSize { get; protected set; }

		protected SKLog							log;

		private WeakReference					weakListener = new WeakReference(null);

		
		/// <summary>
		/// Tasks waiting to start, and downloads still running. Pushed tasks go to the front, so
		/// the latest request runs first, while downloadAll appends. Tasks under analysis are not
		/// in this list.
		/// </summary>
		protected List<SKDownloadTask>			stack;
		/// <summary>
		/// Counts analyses and downloads in flight, and is compared against maxDownloads.
		/// </summary>
		protected int							activeDownloads;

		protected bool							analyzeAllFirst;
		/// <summary>
		/// False during the analysis pass; checkDownloads sets it once every analysis has ended.
		/// </summary>
		protected bool							analyzedAll = false;
		/// <summary>
		/// Bytes of the tasks completed in the download pass, which feeds the sized progress.
		/// </summary>
		protected ulong							downloadedSize;
		/// <summary>
		/// Tasks whose analysis has ended, held back until no analysis is left running.
		/// </summary>
		protected List<SKDownloadTask>			analyzedTasks;


		public SKDownloadScheduler() {
			log = new SKLog(this);
			log.idebug("Init");
			stack = new List<SKDownloadTask>();
			analyzedTasks = new List<SKDownloadTask>();
		}

		/// <summary>
		/// Builds a task with this scheduler as delegate and puts it at the front, where it may
		/// start at once.
		/// </summary>
		public SKDownloadTask pushRequest(HttpWebRequest request, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool canSendHeadRequest = false, bool getCachedIfPresent = false) {
			log.idebug("Pushing Request");
			SKDownloadTask task = this.createRequestTask(request, fileName, cacheFolder, target, canSendHeadRequest, getCachedIfPresent);
			this.addTask(task);
			return task;
		}

		public SKDownloadTask pushUrl(Uri url, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool getCachedIfPresent = true) {
			log.idebug("Pushing Url");
			SKDownloadTask task = this.createUrlTask(url, fileName, cacheFolder, target, getCachedIfPresent);
			this.addTask(task);
			return task;
		}

		/// <summary>
		/// With stopPrevious, a request for a URL already in the stack reuses that task instead of
		/// adding a new one.
		/// </summary>
		public SKDownloadTask pushUrl(string url, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool getCachedIfPresent = true, bool stopPrevious = true) {
			log.idebug("Pushing Url");
			if (stopPrevious) {
				// Only the stack is searched, so tasks under analysis or waiting in analyzedTasks
				// are not found.
				SKDownloadTask previousTask = this.getTask(url);
				if (previousTask != null) {
					if (previousTask.taskHandler!=null) {
						previousTask.taskHandler.SKDownloadTaskFailed(previousTask, "New file request enqueued");
					}
					previousTask.taskHandler = target;
					// An idle task moves to the front to run next. An active one keeps running,
					// and its result goes to the new target.
					if (!previousTask.isActive()) {
						lock (stack) {
							stack.Remove(previousTask);
							stack.Insert(0, previousTask);
						}
					}
					return previousTask;
				}
			}

			SKDownloadTask task = this.createUrlTask(url, fileName, cacheFolder, target, getCachedIfPresent);
			this.addTask(task);
			return task;
		}

		public bool pushTask(SKDownloadTask task) {
			return this.addTask(task);
		}

		/// <summary>
		/// Counts are added after resetStats. For example, 2 tasks still queued plus 5 passed here
		/// gives totalDownloads 7. A null list changes nothing but the stats and returns false.
		/// </summary>
		public bool downloadAll(List<SKDownloadTask> tasks, bool analyzeAllFirst=true, bool resetStats=true) {
			if (resetStats) {
				this.resetStats();
			}
			this.analyzeAllFirst = analyzeAllFirst;
			this.totalDownloadSize = 0;
			this.downloadedSize = 0;
			this.analyzedAll = false;
			if (tasks != null) {
				log.idebug("Adding tasks");
				this.totalDownloads = this.totalDownloads + (ulong)tasks.Count;
				lock (stack) {
					stack.AddRange(tasks);
				}
				this.checkDownloads();
				return true;
			}
			return false;
		}

		public SKDownloadTask createRequestTask(HttpWebRequest request, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool canSendHeadRequest = false, bool getCachedIfPresent = false) {
			return new SKDownloadTask(request, this, target, this.getCachePathFor(cacheFolder), fileName, canSendHeadRequest, getCachedIfPresent);
		}

		public SKDownloadTask createUrlTask(Uri url, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool getCachedIfPresent = true) {
			// getCachedIfPresent is passed inverted as the task's forceDownload, so false forces a
			// fresh fetch.
			return new SKDownloadTask(url, this, target, this.getCachePathFor(cacheFolder), !getCachedIfPresent, fileName);
		}

		public SKDownloadTask createUrlTask(string url, string fileName, string cacheFolder = null, SKDownloadTaskDelegate target = null, bool getCachedIfPresent = true) {
			return new SKDownloadTask(url, this, target, this.getCachePathFor(cacheFolder), !getCachedIfPresent, fileName);
		}

		/// <summary>
		/// With returnNullIfNotPresent, a file missing from the cache gives null rather than a
		/// path.
		/// </summary>
		public string getFullCachePathForFile(string fileName, string cacheFolder = null, bool returnNullIfNotPresent = true) {
			string retPath = SKFSUtils.AppendPathComponent(this.getCachePathFor(cacheFolder), fileName);
			if (returnNullIfNotPresent && !SKFSUtils.FileExistsAtPath(retPath)) {
				return null;
			}
			return retPath;
		}

		/// <summary>
		/// Tasks under analysis are in neither list, so their handler is kept.
		/// </summary>
		public void unregisterDelegate(SKDownloadTaskDelegate target) {
			if (target != null) {
				lock (stack) {
					// Also the tasks waiting, analyzed, for the download pass.
					lock (analyzedTasks) {
						foreach (SKDownloadTask task in stack.Concat(analyzedTasks)) {
							if (task.taskHandler == target) {
								task.taskHandler = null;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Only an active task still in the stack lowers activeDownloads; its place goes to the
		/// next queued task. An analyzed task leaves the list of those waiting for the download
		/// pass, and one being analyzed gives its place back when its HEAD ends.
		/// </summary>
		public bool abortTask(SKDownloadTask task) {
			log.idebug("Task Aborted");
			if (task != null) {
				bool freed = false;
				lock (stack) {
					if (stack.Contains(task)) {
						this.removeTask(task);
						if (task.isActive()) { this.activeDownloads--; freed = true; }
					}
				}
				lock (analyzedTasks) { analyzedTasks.Remove(task); }
				// abortDownload sets the task status to error, which taskAnalyzed checks to keep
				// the task out of the download pass.
				task.abortDownload();
				if (freed) { this.checkDownloads(); }
				return true;
			}
			return false;
		}

		public bool isDownloading() {
			// Tasks under analysis or parked in analyzedTasks are off the stack, so they do not
			// count here.
			return !(stack.Count <= 0);
		}

		public void resetStats() {
			// Only tasks still queued stay counted, and the error count starts again from zero.
			totalDownloads = (ulong)stack.Count;
			errors = 0;
		}

		protected SKDownloadTask getTask(string url) {
			if (!String.IsNullOrEmpty(url)) {
				lock (stack) {
					foreach (SKDownloadTask task in stack) {
						Uri taskUrl = task.getURL();
						// The match is an exact string comparison with AbsoluteUri, so the given
						// url must be in that form. The first match wins.
						if (taskUrl != null && url.Equals(taskUrl.AbsoluteUri)) {
							return task;
						}
					}
				}
			}
			return null;
		}

		protected bool addTask(SKDownloadTask task) {
			log.idebug("Adding task");
			this.totalDownloads = this.totalDownloads + 1;
			if(task!=null) {
				lock (stack) {
					stack.Insert(0, task);
				}
				this.checkDownloads();
				return true;
			}
			return false;
		}

		protected bool removeTask(SKDownloadTask task) {
			log.idebug("Removing Task");
			lock (stack) {
				return stack.Remove(task);
			}
		}

		protected void taskFinished(SKDownloadTask task) {
			log.idebug("Task Finished");
			// A task that abortTask already took off the stack has given its place back there.
			lock (stack) { if (this.removeTask(task)) { this.activeDownloads -= 1; } }
			// The listener is told after the task has left the stack, so a new check from it sees
			// the freed slot.
			if(this.listener!=null) {
				this.listener.SKDownloadSchedulerFinishedTask(this, task);
			}
			this.checkDownloads();
		}

		protected void taskStart(SKDownloadTask task) {
			log.idebug("Task Start");
			// Counted before startDownload, because a task may report completion synchronously
			// (for example from the cache), and taskFinished then lowers the count again.
			this.activeDownloads++;
			if (this.listener != null) {
				this.listener.SKDownloadSchedulerStartedTask(this, task);
			}
			task.startDownload();
			this.checkDownloads();
		}

		protected void taskAnalyzed(SKDownloadTask task) {
			log.idebug("Task Analyzed");
			this.removeTask(task);
			// The slot is freed even though the task was already off the stack since taskAnalyze.
			lock (stack) { this.activeDownloads -= 1; }
			lock (analyzedTasks) {
				// An aborted task is not downloaded.
				if (task.status != SKDownloadTaskStatus.DownloadStatusError) { analyzedTasks.Add(task); }
			}
			this.checkDownloads();
		}

		protected void taskAnalyze(SKDownloadTask task) {
			log.idebug("Task Start");
			this.activeDownloads++;
			// Off the stack while it is analyzed, so that no other check picks it again.
			this.removeTask(task);
			task.analyze();
			this.checkDownloads();
		}

		protected bool checkDownloads() {
			log.idebug("Check Downloads");
			lock (stack) {
				if (this.activeDownloads < this.maxDownloads) {
					// Starting a task calls checkDownloads again while this lock is held. Monitor
					// locks are reentrant, so each call fills one more slot. For example, with
					// maxDownloads 3, one task active and four idle, two more start and then the
					// limit check fails.
					foreach (SKDownloadTask task in stack) {
						if (!task.isActive()) {
							if(analyzeAllFirst && !analyzedAll) {
								taskAnalyze(task);
							} else {
								taskStart(task);
							}
							return true;
						}
					}
				}
			}
			// The analysis pass ends only when nothing is active and something was analyzed. If
			// every analysis was aborted, the list is empty and the code falls through to
			// finishing.
			if (analyzeAllFirst && this.activeDownloads <= 0 && analyzedTasks.Count>0) {
				analyzedAll = true;

				lock (stack) {
					lock (analyzedTasks) {
						stack.AddRange(analyzedTasks);
						analyzedTasks.Clear();
					}
				}
				this.checkDownloads();
				return true;
			}
			// This may be sent by every check that finds nothing active, not only once.
			if (this.activeDownloads<= 0 && this.listener != null) {
				this.listener.SKDownloadSchedulerFinishedAllTasks(this);
			}
			return false;
		}

		protected string getCachePathFor(string path) {
			if(path != null) {
				// A leading '/' or a drive letter followed by ':' counts as an absolute path and
				// is used as is, with no directory created.
				if ((path.Length > 0 && path[0] == '/') || (path.Length > 1 && path[1] == ':')) {
					return path;
				} else {
					string serverCachePath = SKFSUtils.AppendPathComponent(SKCostants.CachePath, path);
					try {
						System.IO.Directory.CreateDirectory(serverCachePath);
					} catch (Exception e) {
						log.ilog(e);
						// A null path means the task has no cache path, so its cache is disabled.
						return null;
					}
					return serverCachePath;
				}
			}
			return null;
		}

		public void SKDownloadTaskProgress(SKDownloadTask downloadTask, long totalBytes, long downloadedBytes, double pctComplete, double transferRate) {
			if (this.listener != null) {
				double overallProgress = 0;
				// In sized mode, progress is bytes done over the total size found during analysis.
				// For example, 30 MB finished plus 10 MB in flight out of 80 MB gives 50. If no size
				// was found, progress is counted by tasks as below.
				if (analyzedAll && this.totalDownloadSize > 0) {
					ulong totalDownloadedBytes = this.downloadedSize;
					lock (stack) {
						foreach (SKDownloadTask task in stack) {
							if (task.isActive()) {
								totalDownloadedBytes += (ulong)task.download.downloadedBytes;
							}
						}
					}
					overallProgress = ((double)totalDownloadedBytes / (double)this.totalDownloadSize) * 100;
				} else {
					// Otherwise each task is worth an equal share. For example, with 4 tasks and 2
					// left in the stack, the share is 25 and progress is 50. An active task
					// halfway done adds 12.5, giving 62.5.
					double percentForTask = 100 / (double)this.totalDownloads;
					lock (stack) {
						overallProgress = (percentForTask * ((int)this.totalDownloads- this.stack.Count));
						foreach (SKDownloadTask task in stack) {
							// A task whose size is not known yet (no answer so far) adds nothing.
							if (task.isActive() && task.download.fileSizeBytes > 0) {
								overallProgress += (percentForTask * ((double)task.download.downloadedBytes / (double)task.download.fileSizeBytes));
							}
						}
					}
				}
				this.listener.SKDownloadSchedulerOverallProgress(this, overallProgress, transferRate);
			}
		}

		public void SKDownloadTaskCompleted(SKDownloadTask downloadTask, string fullFilePath, System.IO.Stream dataStream) {
			log.idebug("SKDownloadTaskCompleted");
			if(this.analyzeAllFirst && this.analyzedAll) {
				// The downloaded size is only tracked in the download pass of analyze-all mode,
				// where the sized progress uses it.
				lock (stack) { this.downloadedSize += (ulong)Math.Max(0, downloadTask.getFileSizeBytes()); }
			}
			this.taskFinished(downloadTask);
		}

		public void SKDownloadTaskFailed(SKDownloadTask downloadTask, string error) {
			log.idebug("SKDownloadTaskFailed");
			// A failure during the analysis pass is not counted as an error. The task still moves
			// to the analyzed list, so it gets downloaded later, unless it was aborted.
			if (analyzeAllFirst && !analyzedAll) {
				this.taskAnalyzed(downloadTask);
			} else {
				// Errors are counted only in the download pass or when no analysis pass is used.
				lock (stack) { this.errors++; }
				this.taskFinished(downloadTask);
			}
		}

		public void SKDownloadTaskFinishedAnalyze(SKDownloadTask downloadTask, DateTime atTime, string error) {
			log.idebug("SKDownloadTaskFinishedAnalyze");
			// Analysis results arriving outside the analysis pass are ignored here.
			if (this.analyzeAllFirst && !this.analyzedAll) {
				// Adds the size reported by the server for this task. A failed HEAD request, or one
				// with no length, adds 0 here.
				lock (stack) { this.totalDownloadSize += (ulong)Math.Max(0, downloadTask.getFileSizeBytes()); }
				this.taskAnalyzed(downloadTask);
			}
		}

		public void SKDownloadTaskStartedDownload(SKDownloadTask downloadTask, DateTime atTime) {
			// Nothing else happens here: the slot was already taken in taskStart.
			log.idebug("SKDownloadTaskStartedDownload ");
		}
	}
}
