using TaltaDex;

#region Generated code: NON MODIFICARE
//Generato da MyGeneration giovedi 16 novembre 2023 alle ore 15:42:45
//Come da configurazione, questo file viene creato una sola volta. Una volta cancellato
//verrà rigenerato con la forma iniziale. Da personalizzare in base alle necessità.
namespace TaltaDex
{
    /**
     * Modello FORM della tabella com_partner_event_category_name. 
	 * Da usare tipicamente nei form di edit/inserimento di un item
	 */
	public class Com_partner_event_category_name_form : SKFormBase, SKFormInterface
	{
	    /// <summary>
	    /// A new empty item exists from the start, so getItem never returns null until setItem
	    /// receives one.
	    /// </summary>
	    protected Com_partner_event_category_name com_partner_event_category_name=new Com_partner_event_category_name();

		public Com_partner_event_category_name_form() : base()
		{
		}
		
		/**
		 * Override, un modo il codice generico genera classi di tipo base, qui si può fare il cast 
		 * corretto alla classe che si sta usando in questo caso 
		 */
		public override void copyValue(SKFormInterface copy)
		{
			// The values are those of the item the other form holds.
			Com_partner_event_category_name x=(Com_partner_event_category_name)copy.getItem();
			com_partner_event_category_name.copyValue(x);
		}

		/**
		 * Override, implementazioni usate da pagine generiche per impostare le propietà
		 * togliendo l'elemento in maniera generica
		 */
		public override SKBeanInterface getItem() 
		{
		    return com_partner_event_category_name;
		}

		/**
		 * Override, implementazioni usate da pagine generiche per impostare le propietà
		 * passando l'elemento in maniera generica
		 */
		public override void setItem(SKBeanInterface item)
		{
		    // This keeps the reference that was passed in, so later changes made through the form
		    // affect the caller's object.
		    com_partner_event_category_name=(Com_partner_event_category_name)item;
		}

		/// <summary>
		/// This returns the same instance the form holds, not a copy.
		/// </summary>
		public Com_partner_event_category_name getCom_partner_event_category_name() {
			return com_partner_event_category_name;
		}
	}
}
#endregion
