/*
 * Picks a data template by the exact runtime type of each item. The type-to-template map is filled
 * lazily on first use through the subclass's InitDecodeMap. Derived types are not matched, and
 * unregistered types get null.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;

namespace DorviNor
{
	public abstract class SKFlipTemplateSelector : DataTemplateSelector
	{

		protected Dictionary<Type, DataTemplate> decodeMap;

		protected abstract void InitDecodeMap();
		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (decodeMap == null)
			{
				decodeMap = new Dictionary<Type, DataTemplate>();
				InitDecodeMap();
			}

			if(decodeMap.ContainsKey(item.GetType()))
			{
				return decodeMap[item.GetType()];
			}
			else
			{
				return null;
			}
		}
	}
}
