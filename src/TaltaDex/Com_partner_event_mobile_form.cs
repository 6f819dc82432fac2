using TaltaDex;

#region Generated code: NON MODIFICARE
//Generato da MyGeneration martedi 3 novembre 2020 alle ore 15:02:43
//Come da configurazione, questo file viene creato una sola volta. Una volta cancellato
//verrà rigenerato con la forma iniziale. Da personalizzare in base alle necessità.
namespace TaltaDex
{
    /**
     * Modello FORM della tabella com_partner_event_mobile. 
	 * Da usare tipicamente nei form di edit/inserimento di un item
	 */
	public class Com_partner_event_mobile_form : SKFormBase, SKFormInterface
	{
	    /// <summary>
	    /// A new empty item exists from the start, so getItem never returns null until setItem
	    /// receives one.
	    /// </summary>
	    protected Com_partner_event_mobile com_partner_event_mobile=new Com_partner_event_mobile();

		public Com_partner_event_mobile_form() : base()
		{
		}
		
		/**
		 * Override, un modo il codice generico genera classi di tipo base, qui si può fare il cast 
		 * corretto alla classe che si sta usando in questo caso 
		 */
		public override void copyValue(SKFormInterface copy)
		{
			// The values are those of the item the other form holds.
			Com_partner_event_mobile x=(Com_partner_event_mobile)copy.getItem();
			com_partner_event_mobile.copyValue(x);
		}

		/**
		 * Override, implementazioni usate da pagine generiche per impostare le propietà
		 * togliendo l'elemento in maniera generica
		 */
		public override SKBeanInterface getItem() 
		{
		    return com_partner_event_mobile;
		}

		/**
		 * Override, implementazioni usate da pagine generiche per impostare le propietà
		 * passando l'elemento in maniera generica
		 */
		public override void setItem(SKBeanInterface item)
		{
		    // This keeps the reference that was passed in, so later changes made through the form
		    // affect the caller's object.
		    com_partner_event_mobile=(Com_partner_event_mobile)item;
		}

		/// <summary>
		/// This returns the same instance the form holds, not a copy.
		/// </summary>
		public Com_partner_event_mobile getCom_partner_event_mobile() {
			return com_partner_event_mobile;
		}
	}
}
#endregion
