/*
 * Entry subclass that declares appearance and keyboard options as bindable properties and lets
 * callers request select-all through an event. The class itself only stores these values and
 * raises the event; any visible effect depends on code that reads the properties or subscribes to
 * SelectAllRequested.
 */
using System;
using Xamarin.Forms;

namespace DorviNor
{
	public class GarveVelEntry : Entry
	{
		

		/// <summary>
		/// Defaults to default(Font) and, like each property here, binds one way from source to
		/// target.
		/// </summary>
		public static readonly BindableProperty FontProperty = BindableProperty.Create ("Font", typeof(Font), typeof(GarveVelEntry), default(Font), BindingMode.OneWay);

		public Font Font {
			get { return (Font)GetValue (FontProperty); }
			set { SetValue (FontProperty, value); }
		}

		public event EventHandler SelectAllRequested;

		/// <summary>
		/// Only raises SelectAllRequested; with no subscriber the null-conditional call does
		/// nothing.
		/// </summary>
		public void SelectAll()
		{
			SelectAllRequested?.Invoke(this, EventArgs.Empty);
		}


		/// <summary>
		/// Defaults to true, so a new entry reports a transparent background until set to false.
		/// </summary>
		public static readonly BindableProperty HasTransparentBackgroundProperty = BindableProperty.Create(
			"HasTransparentBackground",
			typeof(bool),
			typeof(GarveVelEntry),
			true,
			BindingMode.OneWay);

		public bool HasTransparentBackground
		{
			get { return (bool)GetValue(HasTransparentBackgroundProperty); }
			set { SetValue(HasTransparentBackgroundProperty, value); }
		}

		/// <summary>
		/// Defaults to false, as does the accessibility font-size flag below.
		/// </summary>
		public static readonly BindableProperty UsesExtendedNumericKeyboardProperty = BindableProperty.Create(
			"UsesExtendedNumericKeyboard",
			typeof(bool),
			typeof(GarveVelEntry),
			false,
			BindingMode.OneWay);

		public bool UsesExtendedNumericKeyboard
		{
			get { return (bool)GetValue(UsesExtendedNumericKeyboardProperty); }
			set { SetValue(UsesExtendedNumericKeyboardProperty, value); }
		}

		public static readonly BindableProperty UsesFixForBiggerFontSizeInAccessibilityProperty = BindableProperty.Create(
			"UsesFixForBiggerFontSizeInAccessibility",
			typeof(bool),
			typeof(GarveVelEntry),
			false,
			BindingMode.OneWay);

		public bool UsesFixForBiggerFontSizeInAccessibility
		{
			get { return (bool)GetValue(UsesFixForBiggerFontSizeInAccessibilityProperty); }
			set { SetValue(UsesFixForBiggerFontSizeInAccessibilityProperty, value); }
		}

		/// <summary>
		/// Defaults to true, so borders stay off unless a caller sets this to false.
		/// </summary>
		public static readonly BindableProperty NoBordersProperty = BindableProperty.Create(
			"NoBorders",
			typeof(bool),
			typeof(GarveVelEntry),
			true,
			BindingMode.OneWay);

		public bool NoBorders
		{
			get { return (bool)GetValue(NoBordersProperty); }
			set { SetValue(NoBordersProperty, value); }
		}
	}
}
