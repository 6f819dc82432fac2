using Android.App;

using TaltaDex.UI;

namespace SymeNia
{
    /// <summary>
    /// The shared progress HUD of the Android activities: shown on the activity it was last given.
    /// </summary>
    public class SKAndroidProgressHud : SKProgressHud
    {
        public static SKProgressHud initSharedInstance(Activity activity)
        {
            SharedInstance = new SKAndroidProgressHud();
            SharedInstance.ChangeContext(activity);
            return SharedInstance;
        }
    }
}
