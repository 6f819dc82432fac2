/*
 * Page view model carrying an index, with a SelectItemAtIndex hook that returns false unless a
 * subclass overrides it.
 */
using System;

using Xamarin.Forms;

using TaltaDex;

namespace DorviNor
{
	public class SKFlippableViewModel : SKPageViewModel
	{
		public int Index
		{
			get; set;
		}

		public SKFlippableViewModel(int index) : base()
		{
			Index = index;
		}

		public virtual bool SelectItemAtIndex(int index)
		{
			return false;
		}
	}
}
