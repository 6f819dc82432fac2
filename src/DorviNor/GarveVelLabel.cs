/*
 * Extends the Xamarin.Forms Label with text settings: plain flags for underline and HTML handling,
 * plus bindable properties for font fitting and line count. The static HasNewBehaviour switch
 * feeds the Lines default.
 */
using Xamarin.Forms;
using System.IO;

namespace DorviNor
{
    public class GarveVelLabel : Label
    {
        /// <summary>
        /// Shared by all labels and read only by the Lines default creator.
        /// </summary>
        public static bool HasNewBehaviour = false;

        public bool HasUnderline { get; set; }
        public bool IsHtml { get; set; }
        /// <summary>
        /// TwoWay mode lets changes flow back to a bound source; the default is false.
        /// </summary>
        public static readonly BindableProperty AdjustsFontSizeToFitProperty =
          BindableProperty.Create("AdjustsFontSizeToFit", typeof(bool), typeof(GarveVelLabel), false, BindingMode.TwoWay);

        public bool AdjustsFontSizeToFit
        {
            get { return (bool)GetValue(AdjustsFontSizeToFitProperty); }
            set { SetValue(AdjustsFontSizeToFitProperty, value); }
        }
        /// <summary>
        /// These HTML flags default to true and are plain properties, so they cannot be binding
        /// targets.
        /// </summary>
        public bool RemoveImagesFromHtml { get; set; } = true;
        public bool RemoveLinksFromHtml { get; set; } = true;
        /// <summary>
        /// The default is read for each label, so HasNewBehaviour set at start-up gives -1.
        /// </summary>
        public static readonly BindableProperty LinesProperty =
                    BindableProperty.Create("Lines", typeof(int), typeof(GarveVelLabel), 1, BindingMode.TwoWay, defaultValueCreator: b => HasNewBehaviour ? -1 : 1);

        public int Lines
        {
            get { return (int)GetValue(LinesProperty); }
            set { SetValue(LinesProperty, value); }
        }
    }
}
