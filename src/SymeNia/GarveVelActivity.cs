/*
 * Forms activity that exposes the running instance through the static Current, set in OnCreate,
 * and routes the result of the Bluetooth enable request back to DroidBluetoothServices.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using Android.Locations;

using SymeNia.SymeNia.dependencyServices;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SymeNia
{
	public class GarveVelActivity :  FormsAppCompatActivity
	{
		public static GarveVelActivity Current
		{
			get; protected set;
		}

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Current = this;
		}

		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			// Always call the superclass first.
			base.OnActivityResult(requestCode, resultCode, data);

			// Bluetooth enabling
			if (requestCode == DroidBluetoothServices.EnableBtCode)
			{
				// The result flag is written before the wait handle is signalled, so the code
				// waiting on that handle reads the user's answer once it resumes.
				DroidBluetoothServices.enabledBluetooth = resultCode == Result.Ok;
				DroidBluetoothServices.stopWaitHandleForBluetooth.Set();
			}
		}
	}
}
