using Android.App;

namespace TaltaDex.UI
{
    /// <summary>
    /// The progress HUD on Android: a dialog over the activity it was last given, shown and
    /// hidden on that activity's main thread.
    /// </summary>
    public class SKAndroidProgressHud : SKProgressHud
    {
        protected Dialog dialog;

        public static SKProgressHud initSharedInstance(Activity activity)
        {
            SharedInstance = new SKAndroidProgressHud();
            SharedInstance.ChangeContext(activity);
            return SharedInstance;
        }

        public override void ChangeContext(object context)
        {
            // A HUD on the screen moves to the new activity.
            if (dialog != null && context != this.context)
            {
                dialog.Dismiss();
                dialog = null;
            }
            base.ChangeContext(context);
            if (isVisible)
            {
                Show(false);
            }
        }

        public override void Show(bool animated)
        {
            base.Show(animated);
            Activity activity = context as Activity;
            activity?.RunOnUiThread(() =>
            {
                if (isVisible)
                {
                    dialog = dialog ?? new Dialog(activity);
                    dialog.Show();
                }
            });
        }

        public override void Hide(bool animated)
        {
            base.Hide(animated);
            (context as Activity)?.RunOnUiThread(() =>
            {
                if (!isVisible && dialog != null)
                {
                    dialog.Dismiss();
                }
            });
        }
    }
}
