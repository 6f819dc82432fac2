/*
 * Lists the operations that can be logged and the kinds of notification.
 */
namespace TaltaDex
{
	/// <summary>
	/// The value is the index into SKStoreLocatorLogger.LOG_SERVICES: keep the same order.
	/// </summary>
	public enum SKStoreLocatorLogOperation
	{
		/// <summary>
		/// No member has an explicit value, so each is its position from zero: inserting or moving
		/// one shifts every later value.
		/// </summary>
		AppStarted, AppClosed, AppBackgrounded, AppForegrounded,
		StoreView, StoreCall, StoreEmail, StoreDirections, StoreSocial,
		EventView, EventCall, EventEmail, EventDirections, EventSocial,
		SelectedHome, SelectedPlaces, SelectedMap, SelectedCredits, SelectedCategory1, SelectedCategory2, EventListSelected, SelectedPlacemark,
		LinkClicked, AdClicked, AlertSent, Searched, DoLogin, DoLogout, DbDownload, DbDownloadFailed,
		CmsNodeView, CmsPageView, CmsEventView,
	}

	public enum SKStoreLocatorNotificationType
	{
		Unknown = 0,
		Event = 1,
		Shop = 2,
	}
}
