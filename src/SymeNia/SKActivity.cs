/*
 * Base activity that sets up process-wide helpers once, keeps the shared progress HUD bound to
 * whichever activity is in front, and reports foreground and background changes to the location
 * manager. OnCreate runs the one-time setup before creating the per-activity log. OnResume rebinds
 * the HUD and marks the app as foregrounded, and OnUserLeaveHint marks it as backgrounded.
 */
using AndroidX.AppCompat.App;
using Android.OS;
using Android.Runtime;
using Android.Content;
using Android.Content.Res;

using TaltaDex;
using TaltaDex.Helpers;

using TaltaDex.UI;

namespace SymeNia
{
  [Android.App.Activity(Label = "SKActivity")]
  public class SKActivity : AppCompatActivity
  {
    /// <summary>
    /// Static, so it is shared by every subclass: the first activity created in the process is the
    /// context the shared instances are built with.
    /// </summary>
    protected static bool initialContextIsCreated = false;
    protected SKLog log;

    protected bool isVisible = false;

    protected override void OnCreate(Bundle bundle)
    {
      base.OnCreate(bundle);
      createInitalContext();
      log = new SKLog(this);
    }

    protected override void OnNewIntent(Intent intent)
    {
      base.OnNewIntent(intent);
      // Replaces the stored intent so later reads of Intent see the newest launch data, not the
      // one the activity was created with.
      this.Intent = intent;
    }

    protected virtual void createInitalContext()
    {
      if (!initialContextIsCreated)
      {
        SKCostants.initSharedInstance(this);
        SKAndroidProgressHud.initSharedInstance(this);
        initialContextIsCreated = true;
      }
    }

    protected virtual void changeHudContext()
    {
      SKProgressHud.SharedInstance.ChangeContext(this);
    }

    protected override void OnResume()
    {
      base.OnResume();
      changeHudContext();
      isVisible = true;
      SKDroidLocationManager.setAppBackgroundStatus(false);
    }

    protected override void OnPause()
    {
      base.OnPause();
      isVisible = false;
    }

    protected override void OnUserLeaveHint()
    {
      base.OnUserLeaveHint();
      SKDroidLocationManager.setAppBackgroundStatus(true);
    }

    public override void OnConfigurationChanged(Configuration newConfig)
    {
      base.OnConfigurationChanged(newConfig);
    }
  }
}
