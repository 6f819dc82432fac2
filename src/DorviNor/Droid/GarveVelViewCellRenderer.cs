/*
 * Before each list cell is built, turns on cell touches in the list view when the cell is an
 * SKSwipeableCell inside an SKAndroidFormsListView. Building the cell is left to the base
 * renderer.
 */
using DorviNor.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Views;
using DorviNor.Droid.Renderers;
using SymeNia;
using Android.Graphics;

[assembly: ExportRenderer(typeof(DorviNor.GarveVelViewCell), typeof(DorviNor.Droid.GarveVelViewCellRenderer))]

namespace DorviNor.Droid
{
	public class GarveVelViewCellRenderer:ViewCellRenderer
	{
		public GarveVelViewCellRenderer()
		{
		}

		protected override global::Android.Views.View GetCellCore(Cell item, global::Android.Views.View convertView, ViewGroup parent, Context context)
		{
			if (item is SKSwipeableCell && parent is SKAndroidFormsListView)
				(parent as SKAndroidFormsListView).CellTouchesAllowed = true;
			return base.GetCellCore(item, convertView, parent, context);
		}
	}
}
