/*
 * A horizontal LinearLayout button that holds an ImageView and a TextView, ordered by the
 * requested image position. The constructor builds both children and stores the normal and
 * selected colors and image ids. It then sends the initial text and image through Title and Image,
 * so an empty value hides its view. Overriding Selected swaps in the selected text color, image
 * and background when they were supplied, and puts the normal ones back on deselect.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace SymeNia
{
    public class SKButton : LinearLayout
    {
        protected ImageView _imageView;
        protected TextView _textView;

        public TextView textView
        {
            get { return _textView; }
        }
        public ImageView imageView { get { return _imageView; } }


        /// <summary>
        /// Image resource ids. A value of zero or less means no image: Image hides the view for it,
        /// and Selected skips the swap.
        /// </summary>
        protected int image; protected int selectedImage;
        /// <summary>
        /// The colors are nullable. A null color leaves the view's own default in place and turns
        /// off the matching swap in Selected.
        /// </summary>
        protected Color? textColor;
        protected Color? selectedTextColor;
        protected Color? bgColor;
        protected Color? selectedBgColor;
        public SKButton(Context ctx, int width, int height, string text, int image, SKButtonImagePosition imagePosition, Color? textColor = null, Color? selectedTextColor = null, Color? bgColor = null, Color? selectedBgColor = null, int selectedImage = 0) : base(ctx)
        {
            Clickable = true;
            Orientation = Orientation.Horizontal;
            LayoutParameters = new LinearLayout.LayoutParams(width, height);

            int padding = SKAndroidHelper.dipToPx(5);
            this.SetPadding(padding, padding, padding, padding);

            if (bgColor != null)
            {
                this.SetBackgroundColor(bgColor.Value);
            }

            _textView = new TextView(Context);
            // Width MatchParent with weight 1 lets the text take whatever width the image leaves
            // in the horizontal row.
            _textView.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
            {
                Weight = 1f
            };
            if (textColor != null)
            {
                _textView.SetTextColor(textColor.Value);
            }

            _imageView = new ImageView(Context);
            // With a positive height the image gets a square slot, so a button 48 px tall gives a
            // 48 px wide image slot. Otherwise the image wraps its content. AdjustViewBounds keeps
            // the picture's aspect ratio inside that slot.
            _imageView.LayoutParameters = new LinearLayout.LayoutParams(height > 0 ? height : ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.MatchParent);
            _imageView.SetAdjustViewBounds(true);

            // Any image position other than right puts the image first, on the left.
            if (imagePosition == SKButtonImagePosition.SKButtonImagePositionRight)
            {
                AddView(_textView);
                AddView(_imageView);
            }
            else
            {
                AddView(_imageView);
                AddView(_textView);
            }

            this.image = image;
            this.selectedImage = selectedImage;
            this.textColor = textColor;
            this.selectedTextColor = selectedTextColor;
            this.bgColor = bgColor;
            this.selectedBgColor = selectedBgColor;

            // Title and Image are set last so their setters can hide the text view when the text
            // is blank, or the image view when the id is not positive.
            Title = text;
            Image = image;
        }
        public override bool Selected
        {
            get
            {
                return base.Selected;
            }
            set
            {
                base.Selected = value;
                // Each selected variant is applied only when it was supplied, so a button with no
                // selected colors or image looks the same in both states.
                if (value == true)
                {
                    if (selectedTextColor != null)
                    {
                        _textView.SetTextColor(selectedTextColor.Value);
                    }
                    if (selectedImage > 0)
                    {
                        _imageView.SetImageResource(selectedImage);
                    }
                    if (selectedBgColor != null)
                    {
                        this.SetBackgroundColor(selectedBgColor.Value);
                    }
                }
                else
                {
                    // Restoring needs both the normal and the selected value, because without a
                    // selected value nothing was changed and without a normal value there is
                    // nothing to go back to. The image check requires image above zero and
                    // selectedImage other than zero.
                    if (textColor != null && selectedTextColor != null)
                    {
                        _textView.SetTextColor(textColor.Value);
                    }
                    if (image > 0 && selectedImage != 0)
                    {
                        _imageView.SetImageResource(image);
                    }
                    if (bgColor != null && selectedBgColor != null)
                    {
                        this.SetBackgroundColor(bgColor.Value);
                    }
                }
            }
        }
        public string Title
        {
            get
            {
                return _textView.Text;
            }
            set
            {
                // Blank or whitespace-only text clears the label and collapses it with Gone, so
                // the image takes the whole row, and the getter then returns an empty string.
                if (string.IsNullOrWhiteSpace(value) == false)
                {
                    _textView.Text = value;
                    _textView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _textView.Text = "";
                    _textView.Visibility = ViewStates.Gone;
                }
            }
        }
        public Color TitleColor
        {
            get
            {
                // CurrentTextColor is an ARGB int, which is wrapped back into a Color.
                return new Color(_textView.CurrentTextColor);
            }
            set
            {
                _textView.SetTextColor(value);
            }
        }
        /// <summary>
        /// This property is write-only. It also updates the stored normal image that Selected
        /// restores on deselect. A non-positive id collapses the image view but leaves its previous
        /// drawable set.
        /// </summary>
        public int Image
        {
            set
            {
                image = value;
                if (value > 0)
                {
                    _imageView.SetImageResource(value);
                    _imageView.Visibility = ViewStates.Visible;
                }
                else
                {
                    _imageView.Visibility = ViewStates.Gone;
                }
            }
        }

    }
}
