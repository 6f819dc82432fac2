/*
 * Tappable menu cell: a tap runs the bound TappedCommand and then raises Tapped, and a disabled
 * cell ignores taps entirely.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace FormsApp.Views
{
    public partial class AppMenuCellView : ContentView
    {
        public event EventHandler Tapped;
        public static readonly BindableProperty TappedCommandProperty = BindableProperty.Create(nameof(TappedCommand), typeof(ICommand), typeof(AppMenuCellView), default(object));

        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }
        public static readonly BindableProperty TappedCommandParameterProperty = BindableProperty.Create(nameof(TappedCommandParameter), typeof(Object), typeof(AppMenuCellView), default(object));

        public Object TappedCommandParameter
        {
            get { return GetValue(TappedCommandParameterProperty); }
            set { SetValue(TappedCommandParameterProperty, value); }
        }

        public AppMenuCellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The command receives TappedCommandParameter, or the tapped sender when no parameter is
        /// bound; the Tapped event fires after the command.
        /// </summary>
        void TapGesture_Tapped(object sender, EventArgs e)
        {
            if (!IsEnabled) return;
            TappedCommand?.Execute(TappedCommandParameter ?? sender);
            Tapped?.Invoke(this, e);
        }
    }
}
