/*
 * Download states numbered 0 to 6, with SK_DOWNLOAD_UNDEFINED as the zero default.
 */
namespace TaltaDex
{
    public enum SK_DOWNLOAD_STATUS
    {
        SK_DOWNLOAD_UNDEFINED = 0,
        SK_DOWNLOAD_WAIT = 1,
        SK_DOWNLOAD_COLLECT = 2,
        SK_DOWNLOAD_PLAY = 3,
        SK_DOWNLOAD_PAUSE = 4,
        SK_DOWNLOAD_ABORT = 5,
        SK_DOWNLOAD_FINISH = 6,
    }
}
