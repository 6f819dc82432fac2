/*
 * List cell whose content slides sideways to reveal a view behind it. It expects an AbsoluteLayout
 * child with at least two children: the first is the background and the last is the view that
 * slides. A pan recognizer is added if the layout has none. Panning moves the sliding view within
 * the swipe width. On release, the Opened setter snaps the view open or closed against the
 * SwipeCompletion fraction and toggles the background's visibility and input. OffsetX keeps the
 * resting offset so that the appearing and disappearing handlers can restore it.
 */
using System;
using System.Linq;

using Xamarin.Forms;

using TaltaDex;

namespace DorviNor
{
	public class SKSwipeableCell : GarveVelViewCell
	{

		protected View SwipeableView;
		protected View BackgroundView;
		/// <summary>
		/// Resting translation of the sliding view: 0 when closed, minus or plus SwipeWidth when
		/// open, and the base that pan deltas are added to.
		/// </summary>
		protected double OffsetX;
		/// <summary>
		/// Last state reported through OnStatusChanged, so setting Opened to its current value does
		/// not raise that hook again.
		/// </summary>
		protected Boolean LastOpened;
		
		public static readonly BindableProperty SwipeWidthProperty = BindableProperty.Create("SwipeWidth", typeof(int), typeof(SKSwipeableCell), 0, BindingMode.OneWay);
		/// <summary>
		/// Fraction of SwipeWidth the drag must pass on release for the cell to open; the default
		/// is 0.5.
		/// </summary>
		public static readonly BindableProperty SwipeCompletionProperty = BindableProperty.Create("SwipeCompletion", typeof(float), typeof(SKSwipeableCell), 0.5f, BindingMode.OneWay);

		public static readonly BindableProperty SwipeDirectionProperty = BindableProperty.Create("SwipeDirection", typeof(SKSwipeableCellSwipeDirection), typeof(SKSwipeableCell), SKSwipeableCellSwipeDirection.Left, BindingMode.OneWay);

		protected Boolean opened;

		public SKSwipeableCell()
		{

		}

		public Boolean Opened
		{
			get
			{
				return opened;
			}
			set
			{

				opened = value;
				
				switch(SwipeDirection){
					case SKSwipeableCellSwipeDirection.Left:
						// E.g. a left swipe with SwipeWidth 120 gives OffsetX -120 when opened.
						OffsetX = opened ? (-1*SwipeWidth) : 0;
						break;
					case SKSwipeableCellSwipeDirection.Right:
						OffsetX = opened ? (1*SwipeWidth) : 0;
						break;
				}

				// Both views are assigned in OnChildAdded, so Opened can only be set after the
				// layout has been added.
				SwipeableView.TranslationX = OffsetX;
				BackgroundView.IsVisible = opened;

				if(LastOpened!=opened)
				{
					LastOpened = opened;
					ChangeEnableStatus(BackgroundView,opened);
					OnStatusChanged();
				}
			}
		}

		public int SwipeWidth
		{
			get { return (int)this.GetValue(SwipeWidthProperty); }
			set { this.SetValue(SwipeWidthProperty, value); }
		}

		public float SwipeCompletion
		{
			get { return (float)this.GetValue(SwipeCompletionProperty); }
			set { this.SetValue(SwipeCompletionProperty, value); }
		}

		public SKSwipeableCellSwipeDirection SwipeDirection
		{
			get { return (SKSwipeableCellSwipeDirection)this.GetValue(SwipeDirectionProperty); }
			set { this.SetValue(SwipeDirectionProperty, value); }
		}

		protected override void OnChildAdded(Element child)
		{
			base.OnChildAdded(child);

			if(child is AbsoluteLayout)
			{

				AbsoluteLayout layout = (AbsoluteLayout)child;

				if(layout.Children.Count >= 2)
				{
					SwipeableView = layout.Children.Last();

					// Attaches the pan handler only when the layout has no recognizers, so an
					// existing one is kept and no second handler is added.
					if(layout.GestureRecognizers == null || layout.GestureRecognizers.Count() == 0)
					{
						PanGestureRecognizer pan = new PanGestureRecognizer();
						pan.PanUpdated += OnPanUpdated;
						layout.GestureRecognizers.Add(pan);
					}

					BackgroundView = layout.Children.First();
				}

			}

		}

		protected override void OnAppearing()
		{
			SKLog.debug(ToString() + " APPEARING");
			base.OnAppearing();

			//necessario per risolvere il problema sull'animazione di swipe e visualizzazione del background
			SwipeableView.TranslationX = OffsetX;

			ChangeEnableStatus(BackgroundView, Opened);
		}

		protected override void OnDisappearing()
		{
			SKLog.debug(ToString() + " DISAPPEARING");
			base.OnDisappearing();

			//necessario per risolvere il problema sull'animazione di swipe e visualizzazione del background
			SwipeableView.TranslationX = 0;

			// After a 20 ms delay the view returns to just beside its resting offset; the .001
			// shift keeps the value distinct from OffsetX.
			DeviceHelper.Defer(20, () => {
				SwipeableView.TranslationX = OffsetX - .001;
			}, true);
		}


		protected void ChangeEnableStatus(View view, Boolean status)
		{
			if (view == null)
			{
				return;
			}

			// Input passes through a disabled view, and the recursion reaches every view nested in
			// containers.
			view.InputTransparent = !status;
			if (view is IViewContainer<View>)
			{
				IViewContainer<View> cont = (IViewContainer<View>)view;
				foreach (View childView in cont.Children)
				{
					ChangeEnableStatus(childView, status);
				}
			}
		}
		void OnPanUpdated(object sender, PanUpdatedEventArgs e)
		{

			if(SwipeableView != null)
			{

				if(e.StatusType == GestureStatus.Started)
				{
					// The background is shown as soon as a drag starts, so it is visible under the
					// moving view.
					BackgroundView.IsVisible = true;
				}
				
				if(e.StatusType == GestureStatus.Running)
				{
				
					// The drag is measured from the resting offset: a cell opened to -120 and
					// dragged +30 gives -90.
					double tmp = OffsetX + e.TotalX;

					switch(SwipeDirection){
						case SKSwipeableCellSwipeDirection.Left:
							// Positions outside the open range (-SwipeWidth, 0) are ignored, so
							// the view stays at its last position inside that range.
							if(tmp < 0 && tmp > -SwipeWidth)
							{
								SwipeableView.TranslationX = tmp;
							}
							break;
						
						case SKSwipeableCellSwipeDirection.Right:
							if(tmp > 0 && tmp < SwipeWidth)
							{
								SwipeableView.TranslationX = tmp;
							}
							break;
					}

				}
				
				if(e.StatusType == GestureStatus.Completed || e.StatusType == GestureStatus.Canceled )
				{

					switch(SwipeDirection){
						case SKSwipeableCellSwipeDirection.Left:
							// With width 120 and completion 0.5, a release at -70 opens (past -60)
							// and one at -50 closes; canceled gestures snap the same way.
							if (SwipeableView.TranslationX < -(SwipeWidth * SwipeCompletion))
							{
								Opened = true;
							}
							else
							{
								Opened = false;
							}
							break;
						
						case SKSwipeableCellSwipeDirection.Right:
							if (SwipeableView.TranslationX > (SwipeWidth * SwipeCompletion))
							{
								Opened = true;
							}
							else
							{
								Opened = false;
							}
							break;
					}					

				}
				
			}

		}

		protected override void OnBindingContextChanged()
		{
			SKLog.debug(ToString() + " CHANGING");
			base.OnBindingContextChanged();
			SKLog.debug(ToString() + " CHANGED");
		}

		protected virtual void OnStatusChanged()
		{

		}

		public override string ToString()
		{
			return string.Format("[SKSwipeableCell: Opened={0}, ID={1}, Context={2}]", Opened,Id,BindingContext);
		}
	}

}
