/*
 * Places a numeric GarveVelEntry and an SKStepper in a two-column grid and keeps their values in
 * step. Stepper changes rewrite the entry text, and entry text that parses as a number moves the
 * stepper and raises EntryValueChanged. Limits and colors are private and read only while
 * setupView builds the controls, so StepperWidth must be set first and configureEventHandlers must
 * run after.
 */
using System;
using Xamarin.Forms;


namespace DorviNor
{
	public class SKNumericUpDown : ContentView
	{
		Grid mainLayout;
		GarveVelEntry entry;
		SKStepper stepper;

		double Minimum { get; set; }

		double Increment { get; set; } = 1;

		double Maximum { get; set; } = 1e10;

		double StepperWidth { get; set; } = 44;

		Color EntryBackgroundColor { get; set; } = Color.Gray;

		Color EntryTextColor { get; set; } = Color.Black;

		Color StepperBackgroundColor { get; set; } = Color.Black;

		Color StepperTextColor { get; set; } = Color.White;

		public double entryValue
		{
			get {
					if (entry != null)
					{
						// Blank or unparsable text reads as the stepper's value, the last number entered.
						double value;
						return double.TryParse(entry.Text, out value) ? value : stepper.Value;
					}
					else
					{
						return 0;
					}
			}
			// The new text goes through OnEntryTextChanged, so it also moves the stepper and
			// raises EntryValueChanged.
			set 
					{
						if (entry != null)
						{
							entry.Text = value.ToString();
						}
					}
		}

		public event EventHandler EntryValueChanged; 
		public void OnEntryValueChanged()
		{
			EntryValueChanged?.Invoke(this, EventArgs.Empty);
		}

		public SKNumericUpDown(double stepperWidth = 44)
		{

			StepperWidth = stepperWidth;

			setupView();
			configureEventHandlers();
		}

		private void setupView()
		{
			entry = new GarveVelEntry
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				HorizontalTextAlignment = TextAlignment.Center,
				BackgroundColor = EntryBackgroundColor,
				FontSize = Device.OS == TargetPlatform.iOS ? 14 : 13,
				Keyboard = Keyboard.Numeric
				
			};

			stepper = new SKStepper
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Minimum = Minimum,
				Increment = Increment,
				Maximum = Maximum
			};

			mainLayout = new Grid { VerticalOptions = LayoutOptions.FillAndExpand, HorizontalOptions = LayoutOptions.FillAndExpand, RowSpacing = 0, ColumnSpacing = 0, BackgroundColor = Device.OS == TargetPlatform.iOS ? Color.Transparent : EntryBackgroundColor
			};

			mainLayout.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength(1, GridUnitType.Star)
			});

			mainLayout.ColumnDefinitions.Add(new ColumnDefinition
			{
				Width = new GridLength(StepperWidth)
			});

			mainLayout.Children.Add(entry, 0, 0);
			mainLayout.Children.Add(stepper, 1, 0);

			Content = mainLayout;
		}

		private void configureEventHandlers()
		{
			// Assigned before the handlers attach, so this first value is not written back into
			// the entry.
			stepper.Value = Convert.ToDouble(entry.Text);
			stepper.ValueChanged += OnStepperValueChanged;
			entry.TextChanged += OnEntryTextChanged;
		}

		private void OnStepperValueChanged(object sender, ValueChangedEventArgs e)
		{
			// OnEntryTextChanged then writes the same value back to the stepper; an unchanged
			// value raises no further event, which ends the round trip.
			entry.Text = e.NewValue.ToString();
		}

		private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
		{
			double parsedValue;
			// Partial input such as "-" fails to parse and is ignored. An out-of-range number is
			// clamped by the stepper: -3 with Minimum 0 becomes 0, and "0" is written back into
			// the entry.
			if (!String.IsNullOrWhiteSpace(entry.Text) && double.TryParse(entry.Text, out parsedValue))
			{
				stepper.Value = parsedValue;

				OnEntryValueChanged();
			} 
		}
	}
}
