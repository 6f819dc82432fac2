/*
 * XAML markup extension that looks up its Key in the shared localization instance and returns the
 * translated string, or null when no key is set.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DorviNor
{
	[ContentProperty("Key")]
	public class TranslateExtension: IMarkupExtension
	{
		public string Key { get; set; }

		public object ProvideValue(IServiceProvider serviceProvider)
		{

			if(Key==null)
				return null;
			return TaltaDex.SKLocalization.Instance.localizedString(Key, null, null);
		}
	}
}
