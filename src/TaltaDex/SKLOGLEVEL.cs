namespace TaltaDex
{
    /// <summary>
    /// Log levels of SKLog; debug messages are never written.
    /// </summary>
    public enum SKLOGLEVEL
    {
        SKLOGLEVEL_DEBUG = 0,
        SKLOGLEVEL_INFO = 1,
        SKLOGLEVEL_WARNING = 2,
        SKLOGLEVEL_ERROR = 3,
    }
}
