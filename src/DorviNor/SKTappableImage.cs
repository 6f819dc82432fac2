/*
 * Image that reacts to single taps through a recognizer attached in the constructor. When the
 * image is enabled, a tap runs the bound Command and then raises Tapped. Tag holds an integer for
 * callers to use.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorviNor
{
	public class SKTappableImage : Image
	{
		public int Tag { get; set;}

		public static readonly BindableProperty CommandProperty = 
			BindableProperty.Create(
				propertyName: "Command",
				returnType: typeof(ICommand),
				declaringType: typeof(SKTappableImage),
				defaultValue:null);
		
		public ICommand Command
		{
			get { return (ICommand)GetValue(CommandProperty); }
			set { SetValue(CommandProperty, value); }
		}


		public static readonly BindableProperty CommandParameterProperty =
			BindableProperty.Create(
				propertyName: "CommandParameter",
				returnType: typeof(object),
				declaringType: typeof(SKTappableImage),
				defaultValue: null);
		
		public object CommandParameter
		{
			get { return GetValue(CommandParameterProperty); }
			set { SetValue(CommandParameterProperty, value); }
		}

		public SKTappableImage()
		{
			TapGestureRecognizer tapHandler = new TapGestureRecognizer();
			tapHandler.NumberOfTapsRequired=1;

			tapHandler.Tapped += TapGesture_Tapped;
			GestureRecognizers.Add(tapHandler);
		}

		public event EventHandler Tapped;
		private void TapGesture_Tapped(object sender, EventArgs e)
		{
			// Disabled images ignore taps; the command's CanExecute is not consulted.
			if(!IsEnabled)
			{
				return;
			}
			
			if (Command != null) 
			{
				// Without a CommandParameter, the event's sender is passed to the command instead.
				Command.Execute (CommandParameter ?? sender);
			}
			if(Tapped != null)
			{
				Tapped(this, e);
			}
		}
	}
}
