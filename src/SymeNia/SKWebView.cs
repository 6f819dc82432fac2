/*
 * WebView that runs script through EvaluateJavascript on KitKat and later, falls back to a
 * javascript: URL on older systems, and ignores touches while disabled.
 */
#region

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;

#endregion

namespace SymeNia
{
    public class SKWebView : WebView
    {
        public SKWebView(Context context) : base(context)
        {
        }

        public void EvaluateJavascript(string script)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                base.EvaluateJavascript(script, null);
            }
            else
            {
                LoadUrl($"javascript:{script}");
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // When disabled, short-circuits to false without passing the event to the base view,
            // so the touch is not handled.
            return Enabled && base.OnTouchEvent(e);
        }
    }
}
