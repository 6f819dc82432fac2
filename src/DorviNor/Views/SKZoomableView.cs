/*
 * A clipping ContentView whose Content can be zoomed by pinch or double tap and panned while
 * zoomed. Content is anchored at its top-left, so its translation is kept between minus its size
 * times (scale minus 1) and 0, which keeps the scaled content covering the view. Pinch and pan
 * write TranslationX/Y while running and copy them into xOffset/yOffset on completion, so each
 * gesture continues from where the last ended. Subclasses supply content in InitContent and react
 * in OnZoomChanged after a pinch ends or a tap toggles zoom.
 */
using System;
using Xamarin.Forms;

namespace DorviNor.Views
{
    public class SKZoomableView :ContentView
    {
        protected bool isPinching = false;
        protected double xOffset = 0;
        protected double yOffset = 0;

        public bool FormTapGestureDisabled { set; get; }

        protected double currentScale = 1;
		/// <summary>
		/// Hides the inherited Scale and reports the zoom applied to Content, not this view's own
		/// scale.
		/// </summary>
		public double Scale { get => currentScale; }
        protected double startScale = 1;
        protected double minScale = 1;
        protected double maxScale = 10;

		public SKZoomableView()
        {
            IsClippedToBounds = true;
            // Runs before the anchor setup below, so content created here gets the top-left
            // anchor; content assigned later gets it in OnParentSet.
            InitContent();
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);

            var doubleClickGesture = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            doubleClickGesture.Tapped += OnDoubleTap;
            GestureRecognizers.Add(doubleClickGesture);
            if (Content != null)
            {
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }

        }

        protected virtual void InitContent()
        {

        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // Also clips the parent layout so enlarged content does not draw outside it.
            if (Parent != null && Parent as Layout != null)
            {
                (Parent as Layout).IsClippedToBounds = true;
            }

            if (Content != null)
            {
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
        }


        protected void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor applied to the wrapped user interface element.
                startScale = Content.Scale;
            }

            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied.
                var _Scale = currentScale + (e.Scale - 1) * startScale;
                // Each running update adds to currentScale: at currentScale 2, startScale 2 and
                // e.Scale 1.1 this gives 2 + 0.1 × 2 = 2.2; results below 1 are raised to 1.
                _Scale = Math.Max(1, _Scale);

                // An out-of-range step is dropped and the previous frame's scale and translation
                // stay; with minScale 1 only values above maxScale 10 are rejected.
                if (_Scale < minScale || _Scale > maxScale)
                {
                    return;
                }

                currentScale = _Scale;
                // Converts the pinch origin, a 0–1 fraction of this view, into a fraction of the
                // content so the translation below keeps that point under the fingers.
                var renderedX = (Content.X + xOffset) / Width;
                var deltaX = Width / (Content.Width * startScale);
                var originX = (e.ScaleOrigin.X - renderedX) * deltaX;

                var renderedY = (Content.Y + yOffset) / Height;
                var deltaY = Height / (Content.Height * startScale);
                var originY = (e.ScaleOrigin.Y - renderedY) * deltaY;


                var targetX = xOffset - (originX * Content.Width) * (currentScale - startScale);
                var targetY = yOffset - (originY * Content.Height) * (currentScale - startScale);
                // Keeps the content covering the view: at width 300 and scale 2, X stays between
                // -300 and 0.
                Content.TranslationX = TaltaDex.NumericExtensions.Clamp(targetX, -Content.Width * (currentScale - 1), 0);
                Content.TranslationY = TaltaDex.NumericExtensions.Clamp(targetY, -Content.Height * (currentScale - 1), 0);
                Content.Scale = currentScale;

            }

            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation applied during the pinch
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
                // Called after the offsets are stored, so overrides see the final translation.
                OnZoomChanged();
            }

        }

        protected void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // At scale 1 there is no room to move, so pans are ignored.
            if (Content.Scale > 1)
            {
                switch (e.StatusType)
                {
                    case GestureStatus.Running:
                        // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                        double translationX = xOffset + e.TotalX;
                        // Maximum leftward shift: content width 300 at scale 3 allows TranslationX
                        // down to -600.
                        double widthT = Content.Width * (currentScale - 1);
                        if (translationX > 0)
                        {
                            translationX = 0;
                        }
                        else if (translationX < -widthT)
                        {
                            translationX = -widthT;
                        }
                        double translationY = yOffset + e.TotalY;
                        double heightT = Content.Height * (currentScale - 1);
                        if (translationY > 0)
                        {
                            translationY = 0;
                        }
                        else if (translationY < -heightT)
                        {
                            translationY = -heightT;
                        }
                        Content.TranslationX = translationX;
                        Content.TranslationY = translationY;
                        break;

                    case GestureStatus.Completed:
                        // Store the translation applied during the pan
                        xOffset = Content.TranslationX;
                        yOffset = Content.TranslationY;
                        break;
                }
            }
        }

        /// <summary>
        /// Method for double tap.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event.</param>
        protected void OnDoubleTap(object sender, EventArgs e)
        {
            // When set, double taps do nothing, but OnTapRecognized can still be called directly.
            if (FormTapGestureDisabled == false)
            {
                // Point.Zero keeps the top-left corner fixed when zooming in.
                OnTapRecognized(Point.Zero);
            }
        }

		/// <summary>
		/// Toggles between scale 2, shifted by -p so the point p lands at the top-left, and scale 1
		/// with no offset.
		/// </summary>
		public void OnTapRecognized(Point p)
		{
            if (currentScale <= 1)
            {
                currentScale = 2;
                Content.TranslationX = xOffset = -p.X;
                Content.TranslationY = yOffset = -p.Y;
            }
            else
            {
                currentScale = 1;
                Content.TranslationX =xOffset =0;
                Content.TranslationY = yOffset = 0;
            }

            Content.Scale = currentScale;
            OnZoomChanged();
        }

        protected virtual void OnZoomChanged()
        {

        }
    }
}
