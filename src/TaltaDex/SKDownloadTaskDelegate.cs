/*
 * Declares the callback contracts of the downloads: the events of one task, the listener of the
 * scheduler, the status values of a task and the delegate types for a download's HEAD request,
 * progress, completion and start. No behaviour is defined here, only the shapes of the calls.
 */
using System;
using System.IO;
using System.Net;

namespace TaltaDex
{
	/// <summary>
	/// Receives the events of an SKDownloadTask (the scheduler, and the handler given with the task).
	/// </summary>
	public interface SKDownloadTaskDelegate
	{
		void SKDownloadTaskProgress(SKDownloadTask downloadTask, long totalBytes, long downloadedBytes, double pctComplete, double transferRate);
		/// <summary>
		/// Completion gives both the full path of the file and a stream of the data.
		/// </summary>
		void SKDownloadTaskCompleted(SKDownloadTask downloadTask, string fullFilePath, Stream dataStream);
		void SKDownloadTaskFailed(SKDownloadTask downloadTask, string error);
		void SKDownloadTaskFinishedAnalyze(SKDownloadTask downloadTask, DateTime atTime, string error);
		void SKDownloadTaskStartedDownload(SKDownloadTask downloadTask, DateTime atTime);
	}

	/// <summary>
	/// Events of the scheduler as a whole, apart from any task's own delegate.
	/// </summary>
	public interface SKDownloadSchedulerListener
	{
		void SKDownloadSchedulerStartedTask(SKDownloadScheduler scheduler, SKDownloadTask downloadTask);
		void SKDownloadSchedulerFinishedTask(SKDownloadScheduler scheduler, SKDownloadTask downloadTask);
		void SKDownloadSchedulerFinishedAllTasks(SKDownloadScheduler scheduler);
		void SKDownloadSchedulerOverallProgress(SKDownloadScheduler scheduler, double pctComplete, double transferRate);
	}

	public enum SKDownloadTaskStatus
	{
		/// <summary>
		/// Zero is the default, so a status never set reads as Undefined.
		/// </summary>
		DownloadStatusUndefined = 0,
		DownloadStatusCompleted = 1,
		DownloadStatusError = 2,
	}

	public delegate void SKDownloadHeadRequestFinishedDelegate(SKDownload download, HttpWebResponse response, string error);
	public delegate void SKDownloadRequestProgressDelegate(SKDownload download, long totalBytes, long downloadedBytes, double pctComplete, double transferRate);
	public delegate void SKDownloadRequestFinishedDelegate(SKDownload download, HttpWebResponse response, Stream stream, string error);
	public delegate void SKDownloadRequestPlayDelegate(SKDownload download, DateTime atTime);
}
