/*
 * DatePicker subclass that adds a public click callback field and a float TextSize property.
 */
using System;

using Xamarin.Forms;

namespace DorviNor
{
    public class GarveVelDatePicker : DatePicker
    {
		public Action callOnClick;
		public float TextSize { get; set; }

		public GarveVelDatePicker() : base()
		{
		}
    }
}
