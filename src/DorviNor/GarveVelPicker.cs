/*
 * BindablePicker subclass that adds a public click callback field and a float TextSize property,
 * like GarveVelDatePicker.
 */
using System;
using JPC.BindablePicker;

using Xamarin.Forms;

namespace DorviNor
{
    public class GarveVelPicker : BindablePicker
    {
		public Action callOnClick;
		public float TextSize { get; set; }

		public GarveVelPicker() : base()
		{
		}    
    }
}
