/*
 * Page view model that hosts a list of child page view models shown one at a time, with
 * FlipPosition naming the current one. Setting the position, directly or through the command's
 * string index, moves the appearing and disappearing calls from the old child to the new one while
 * the page is visible. Activation and deactivation are passed on to every child.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

using TaltaDex;

namespace DorviNor
{
	public class SKFlippablePageViewModel : SKPageViewModel
	{
		protected int flipPosition = 0;

		public int FlipPosition
		{
			set
			{
				// Called before anything changes, so overrides still see the old flipPosition.
				OnFlipPositionChangeRequest(value);       
				// Runs only while visible; both the old and the new index must be valid in
				// FlipItemsSource or the indexer throws.
				if(IsVisible && flipPosition!=value){
					FlipItemsSource[flipPosition].OnDisappearing();
					FlipItemsSource[value].OnAppearing();
				}

				this.SetProperty(ref flipPosition, value);
				OnFlipPositionChanged();
			}
			get { return flipPosition; }
		}

		public List<SKPageViewModel> FlipItemsSource
		{ 
			get; set; }
		
		public ICommand FlipSelectedCommand
		{
			get;
			protected set;
		}

		public int Index
		{
			get; set;
		}


		public SKFlippablePageViewModel(int index) :base()
		{
			Index = index;
			FlipItemsSource = new List<SKPageViewModel>();
			FlipSelectedCommand = new Command((obj) => {
				int newIndex = 0;
				// The parameter must be a string such as "2"; other types or non-numeric text
				// leave the position unchanged.
				if(Int32.TryParse(obj as string,out newIndex)){
					FlipPosition = newIndex;
				}
			});
		}

		public SKFlippablePageViewModel() : base()
		{
			FlipItemsSource = new List<SKPageViewModel>();
			FlipSelectedCommand = new Command((obj) => {
				int newIndex = 0;
				if(Int32.TryParse(obj as string,out newIndex)){
					FlipPosition = newIndex;
				}
			});
		}

		protected virtual void OnFlipPositionChangeRequest(int newIndex)
		{
   
		}

		protected virtual void OnFlipPositionChanged()
		{

		}

		public override void OnActivate()
		{
			base.OnActivate();
			foreach(SKPageViewModel model in FlipItemsSource)
			{
				model.OnActivate();
			}
		}

		public override void OnDeactivate(bool close)
		{
			base.OnDeactivate(close);
			foreach(SKPageViewModel model in FlipItemsSource)
			{
				model.OnDeactivate(close);
			}
		}
		public override void OnAppearing()
		{
			base.OnAppearing();
			// Only the child at the current position is told, so FlipItemsSource must hold that
			// index once the page appears.
			FlipItemsSource[FlipPosition].OnAppearing();
		}
		public override void OnDisappearing()
		{
			base.OnDisappearing();
			FlipItemsSource[FlipPosition].OnDisappearing();
		}
	}
}
