// Stand-in for Acr.UserDialogs (not served here): Init and Instance.AlertAsync(message, title, okText), as MainActivity,
// AppBaseViewModel and AppMapView call them. The alert is shown as a Forms alert of the current main page, on the main thread;
// the task ends when the user dismisses it.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Acr.UserDialogs
{
    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        // Nothing to keep from the activity: the alerts go through the Forms application.
        public static void Init(global::Android.App.Activity activity)
        {
        }

        public Task AlertAsync(string message, string title, string okText)
        {
            return Device.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(title, message, okText));
        }
    }
}
