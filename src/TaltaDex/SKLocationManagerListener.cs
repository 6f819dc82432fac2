namespace TaltaDex
{
	/// <summary>
	/// Receives the events of an SKLocationManager; it is held by a weak reference.
	/// </summary>
	public interface SKLocationManagerListener
	{
		void SKLocationManagerReady(SKLocationManager manager);
		void SKLocationManagerAuthDenied(SKLocationManager manager);
		void SKLocationManagerUpdate(SKLocationManager manager, SKLocation location);
		void SKLocationManagerError(SKLocationManager manager, int errorCode, string errorDescription);
	}

	public enum SKLocationAccuracy
	{
		Low = 0,
		Medium = 1,
		Hight = 2,
	}
}
