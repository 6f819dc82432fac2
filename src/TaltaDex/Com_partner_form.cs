using System.Data.Common;
using Xamarin.Forms;

namespace TaltaDex
{
#region FORMS
	//FORM GENERATA
	public class Com_partner_form : SKFormBase, SKFormInterface
	{
		/// <summary>
		/// The form starts with an empty record, so getItem never returns null before setItem is
		/// called.
		/// </summary>
		protected Com_partner com_partner = new Com_partner();
		public Com_partner_form ()
		{
		}

		/// <summary>
		/// The values of the record the other form holds are copied into the current record and
		/// the reference is not replaced.
		/// </summary>
		override public void copyValue(SKFormInterface copy){
			Com_partner app = (Com_partner)copy.getItem();
			com_partner.copyValue(app);
		}
		
		override public SKBeanInterface getItem (){
			return com_partner;
		}
		override public void setItem (SKBeanInterface item){
			com_partner = (Com_partner)item;
		}
		public Com_partner getCom_partner ()
		{
			return com_partner;
		}
	}
#endregion FORMS
}
