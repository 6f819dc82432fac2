/*
 * Extends ListView with bindable settings for scroll position, selection type and a transparent
 * cell selector. It also adds a bindable flag whose changes are copied into HasUnevenRows.
 */
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelListView : ListView
	{
		public GarveVelListView()
		{
		}

		/// <summary>
		/// Passes the caching strategy to the base, because ListView only takes it at construction.
		/// </summary>
		public GarveVelListView(ListViewCachingStrategy strategy) : base(strategy)
		{
		}

		public SKListViewScrollPosition ScrollPosition
		{
			get { return (SKListViewScrollPosition)GetValue(ScrollPositionProperty); }
			set { SetValue(ScrollPositionProperty, value); }
		}

		public static readonly BindableProperty ScrollPositionProperty =
			BindableProperty.Create<GarveVelListView, SKListViewScrollPosition>(p => p.ScrollPosition,
				SKListViewScrollPosition.Default);

		public SKListViewSelectionType SelectionType
		{
			get { return (SKListViewSelectionType)GetValue(SelectionTypeProperty); }
			set { SetValue(SelectionTypeProperty, value); }
		}

		public static readonly BindableProperty SelectionTypeProperty =
			BindableProperty.Create<GarveVelListView, SKListViewSelectionType>(p => p.SelectionType,
				SKListViewSelectionType.Default);

		public bool HasTransparentCellSelector
		{
			get { return (bool)GetValue (HasTransparentCellSelectorProperty); }
			set { SetValue (HasTransparentCellSelectorProperty, value); }
		}

		/// <summary>
		/// Defaults to true.
		/// </summary>
		public static readonly BindableProperty HasTransparentCellSelectorProperty =
			BindableProperty.Create ("HasTransparentCellSelector", typeof(bool), typeof(GarveVelListView), true);

		/// <summary>
		/// No CLR property wraps this flag, so set it from XAML or a binding by this property
		/// object; each change is pushed to HasUnevenRows by HasUnevenRowsBindableChanged.
		/// </summary>
		public static readonly BindableProperty HasUnevenRowsBindableProperty =
			BindableProperty.Create ("HasUnevenRowsBindable", typeof(bool), typeof(GarveVelListView), false, 
				BindingMode.OneWay, null, HasUnevenRowsBindableChanged);

		/// <summary>
		/// Runs only when the value actually changes, so the default false is never pushed and
		/// HasUnevenRows keeps its own value until the first change.
		/// </summary>
		private static void HasUnevenRowsBindableChanged (BindableObject bindable, object oldValue, object newValue)
		{
			var ctrl = (GarveVelListView)bindable;
			ctrl.HasUnevenRows = (bool)newValue;
		}

	}
}
