using Xamarin.Forms;
using System.IO;

namespace DorviNor
{
    public class GarveVelLabel : Label
    {
        public static bool HasNewBehaviour = false;

        /// <summary>
        /// These are plain properties, not bindable ones, so they cannot be bound and changing them
        /// raises no property-changed notification.
        /// </summary>
        public bool HasUnderline { get; set; }
        public bool IsHtml { get; set; }
        public static readonly BindableProperty AdjustsFontSizeToFitProperty =
          BindableProperty.Create("AdjustsFontSizeToFit", typeof(bool), typeof(GarveVelLabel), false, BindingMode.TwoWay);

        public bool AdjustsFontSizeToFit
        {
            get { return (bool)GetValue(AdjustsFontSizeToFitProperty); }
            set { SetValue(AdjustsFontSizeToFitProperty, value); }
        }
        public bool RemoveImagesFromHtml { get; set; } = true;
        public bool RemoveLinksFromHtml { get; set; } = true;
        /// <summary>
        /// The default is read once, when the static fields initialize; setting HasNewBehaviour
        /// afterwards leaves it unchanged.
        /// </summary>
        public static readonly BindableProperty LinesProperty =
                    BindableProperty.Create("Lines", typeof(int), typeof(GarveVelLabel), HasNewBehaviour ? -1 : 1, BindingMode.TwoWay);

        public int Lines
        {
            get { return (int)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }
    }
}
