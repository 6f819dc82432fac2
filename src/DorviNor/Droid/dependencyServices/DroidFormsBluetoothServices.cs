/*
 * Registers a DependencyService implementation of the shared Bluetooth interface whose
 * parameterless EnableBluetooth passes the current GarveVelActivity to the inherited method.
 */
using SymeNia.SymeNia.dependencyServices;

[assembly: Xamarin.Forms.Dependency(typeof(DorviNor.Droid.dependencyServices.DroidFormsBluetoothServices))]

namespace DorviNor.Droid.dependencyServices
{
	public class DroidFormsBluetoothServices : DroidBluetoothServices, TaltaDex.TaltaDex.dependencyServices.IBluetoothServices
	{
        public System.Threading.Tasks.Task<bool> EnableBluetooth()
        {
            return EnableBluetooth(SymeNia.GarveVelActivity.Current);
        }
    }
}
