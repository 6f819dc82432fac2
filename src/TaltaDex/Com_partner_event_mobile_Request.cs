/*
 * Pairs a request and a response for the command "Com_partner_event_mobile". The request
 * constructor sets that command along with the class path "TaltaDex" and class name
 * "Com_partner_event_mobile_Action". The request holds one item, a list, a key and a form, and
 * getResponseInterface names Com_partner_event_mobile_Response as the matching reply. The response
 * carries the same item, list and form through setters typed to the concrete classes.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Net.NetworkInformation;


namespace TaltaDex
{
	public class Com_partner_event_mobile_Request:SKRequestBase,SKRequestInterface
	{
		private static String Command= "Com_partner_event_mobile";
		private static String dftClass_path="TaltaDex";
		private static String dftClass_name="Com_partner_event_mobile_Action";
		/// <summary>
		/// Each holder starts as an empty instance, so the getters return a usable object before
		/// any setter is called.
		/// </summary>
		private Com_partner_event_mobile com_partner_event_mobile = new Com_partner_event_mobile();
		private List<Com_partner_event_mobile> com_partner_event_mobile_list = new List<Com_partner_event_mobile>();
		private Com_partner_event_mobile_pkey com_partner_event_mobile_pkey = new Com_partner_event_mobile_pkey();
		private Com_partner_event_mobile_form com_partner_event_mobile_form = new Com_partner_event_mobile_form();

		public Com_partner_event_mobile_Request():base()
		{
			this.command = Command;
			setClass_name(dftClass_name);
			setClass_path(dftClass_path);
		} 

		public Com_partner_event_mobile getItemTable(){return this.com_partner_event_mobile;}
		/// <summary>
		/// setItemTable, setForm and setPkey accept base interfaces but cast to the concrete mobile
		/// types, so passing any other implementation throws InvalidCastException.
		/// </summary>
		public override void setItemTable(SKBeanInterface item){this.com_partner_event_mobile=(Com_partner_event_mobile)item;}
		public List<Com_partner_event_mobile> getItemList(){return this.com_partner_event_mobile_list;}
		public void setItemList(List<Com_partner_event_mobile> itemList){this.com_partner_event_mobile_list=itemList;}
		public Com_partner_event_mobile_pkey getPkey(){return this.com_partner_event_mobile_pkey;}
		public Com_partner_event_mobile_form getForm(){return this.com_partner_event_mobile_form;}
		public override void setForm(SKFormInterface item){this.com_partner_event_mobile_form=(Com_partner_event_mobile_form)item;}
		public override void setPkey(SKPkeyInterface o){this.com_partner_event_mobile_pkey=(Com_partner_event_mobile_pkey)o;}

		/// <summary>
		/// Returns a new, empty response on every call; nothing from this request is copied into
		/// it.
		/// </summary>
		public override SKResponseInterface getResponseInterface(){return new Com_partner_event_mobile_Response();}
	}
	
	/// <summary>
	/// The setters take the concrete types directly, so no cast is involved, and a null is stored
	/// as given.
	/// </summary>
	public class Com_partner_event_mobile_Response:SKResponseBase,SKResponseInterface
	{
		private Com_partner_event_mobile com_partner_event_mobile = new Com_partner_event_mobile();
		private List<Com_partner_event_mobile> com_partner_event_mobile_list = new List<Com_partner_event_mobile>();
		private Com_partner_event_mobile_form com_partner_event_mobile_form = new Com_partner_event_mobile_form();

		public Com_partner_event_mobile_Response(): base()
		{
		} 

		public Com_partner_event_mobile_form getForm(){return this.com_partner_event_mobile_form;}
		public void setForm(Com_partner_event_mobile_form item){this.com_partner_event_mobile_form=item;}
		public List<Com_partner_event_mobile> getItemList(){return this.com_partner_event_mobile_list;}
		public void setItemList(List<Com_partner_event_mobile> items){this.com_partner_event_mobile_list=items;}
		public Com_partner_event_mobile getItemTable(){return this.com_partner_event_mobile;}
		public void setItemTable(Com_partner_event_mobile table){this.com_partner_event_mobile=table;}
	}

}
