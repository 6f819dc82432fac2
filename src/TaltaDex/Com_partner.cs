/*
 * Each property reads and writes one entry of the base class dictionary, under a key spelled like
 * the property. A missing entry reads back as the default passed to the getter: 0, empty string,
 * false, or null for dates. The two constructors differ only in where values come from, none or a
 * row dictionary with an optional prefix, and both set the table name. Com_partner_pkey holds just
 * the id.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
	/// <summary>
	/// Record for one com_partner row, kept in the dictionary of the base class under the column
	/// names. Cms_page builds one from the cp_ columns of its own row.
	/// </summary>
	public class Com_partner: SKDictionaryBean, SKBeanInterface
	{
		/// <summary>
		/// Getter and setter must use the same key text. If they differ, a stored value never reads
		/// back. With no id entry, a new partner reads id 0.
		/// </summary>
		public int id {
			get { return getIntegerForKey("id", 0); }
			set { setObject("id", value); }
		}
		
		public String name {
			get { return getStringForKey("name", ""); }
			set { setObject("name", value); }
		}
		
		public String address {
			get { return getStringForKey("address", ""); }
			set { setObject("address", value); }
		}
		
		public String city {
			get { return getStringForKey("city", ""); }
			set { setObject("city", value); }
		}
		
		public String region {
			get { return getStringForKey("region", ""); }
			set { setObject("region", value); }
		}
		
		public String state {
			get { return getStringForKey("state", ""); }
			set { setObject("state", value); }
		}
		
		public String cap {
			get { return getStringForKey("cap", ""); }
			set { setObject("cap", value); }
		}
		
		public String country {
			get { return getStringForKey("country", ""); }
			set { setObject("country", value); }
		}
		
		public String vat_country {
			get { return getStringForKey("vat_country", ""); }
			set { setObject("vat_country", value); }
		}
		
		public String vat_code {
			get { return getStringForKey("vat_code", ""); }
			set { setObject("vat_code", value); }
		}
		
		public String fiscal_code {
			get { return getStringForKey("fiscal_code", ""); }
			set { setObject("fiscal_code", value); }
		}
		
		/// <summary>
		/// The key is the property name exactly as written, so the dictionary entry and the
		/// property keep the same spelling.
		/// </summary>
		public String iban_county {
			get { return getStringForKey("iban_county", ""); }
			set { setObject("iban_county", value); }
		}
		
		public String iban_iban {
			get { return getStringForKey("iban_iban", ""); }
			set { setObject("iban_iban", value); }
		}
		
		public String iban_bban {
			get { return getStringForKey("iban_bban", ""); }
			set { setObject("iban_bban", value); }
		}
		
		public String iban_abi {
			get { return getStringForKey("iban_abi", ""); }
			set { setObject("iban_abi", value); }
		}
		
		public String iban_cab {
			get { return getStringForKey("iban_cab", ""); }
			set { setObject("iban_cab", value); }
		}
		
		/// <summary>
		/// An int, so a fractional rate cannot be held. A missing entry reads 0.
		/// </summary>
		public int vat_rate {
			get { return getIntegerForKey("vat_rate", 0); }
			set { setObject("vat_rate", value); }
		}
		
		public int vat_register {
			get { return getIntegerForKey("vat_register", 0); }
			set { setObject("vat_register", value); }
		}
		
		/// <summary>
		/// The only double here. A missing entry reads 0.
		/// </summary>
		public double credit_line {
			get { return getDoubleForKey("credit_line", 0); }
			set { setObject("credit_line", value); }
		}
		
		public int payment_code {
			get { return getIntegerForKey("payment_code", 0); }
			set { setObject("payment_code", value); }
		}
		
		public String web {
			get { return getStringForKey("web", ""); }
			set { setObject("web", value); }
		}
		
		public String email {
			get { return getStringForKey("email", ""); }
			set { setObject("email", value); }
		}
		
		public String mobile {
			get { return getStringForKey("mobile", ""); }
			set { setObject("mobile", value); }
		}
		
		public String fax {
			get { return getStringForKey("fax", ""); }
			set { setObject("fax", value); }
		}
		
		public String phone {
			get { return getStringForKey("phone", ""); }
			set { setObject("phone", value); }
		}
		
		/// <summary>
		/// Customer, supplyer and employee are independent flags. With none stored, a partner reads
		/// as none of the three.
		/// </summary>
		public bool customer {
			get { return getBooleanForKey("customer", false); }
			set { setObject("customer", value); }
		}
		
		public bool supplyer {
			get { return getBooleanForKey("supplyer", false); }
			set { setObject("supplyer", value); }
		}
		
		public bool employee {
			get { return getBooleanForKey("employee", false); }
			set { setObject("employee", value); }
		}
		
		public String iban_num {
			get { return getStringForKey("iban_num", ""); }
			set { setObject("iban_num", value); }
		}
		
		public String facebook {
			get { return getStringForKey("facebook", ""); }
			set { setObject("facebook", value); }
		}
		
		public String twitter {
			get { return getStringForKey("twitter", ""); }
			set { setObject("twitter", value); }
		}
		
		public bool social_security {
			get { return getBooleanForKey("social_security", false); }
			set { setObject("social_security", value); }
		}
		
		public bool pensioner {
			get { return getBooleanForKey("pensioner", false); }
			set { setObject("pensioner", value); }
		}
		
		/// <summary>
		/// Nullable, so a missing entry reads null rather than a DateTime value. Assigning null
		/// passes null to setObject.
		/// </summary>
		public DateTime? birthday {
			get { return getDateTimeForKey("birthday", null); }
			set { setObject("birthday", value); }
		}
		
		public String birthplace {
			get { return getStringForKey("birthplace", ""); }
			set { setObject("birthplace", value); }
		}
		
		public String nationality {
			get { return getStringForKey("nationality", ""); }
			set { setObject("nationality", value); }
		}
		
		public String identity_card_number {
			get { return getStringForKey("identity_card_number", ""); }
			set { setObject("identity_card_number", value); }
		}
		
		public String id_released_by {
			get { return getStringForKey("id_released_by", ""); }
			set { setObject("id_released_by", value); }
		}
		
		/// <summary>
		/// Same nullable handling as birthday: a missing entry reads null.
		/// </summary>
		public DateTime? id_validity {
			get { return getDateTimeForKey("id_validity", null); }
			set { setObject("id_validity", value); }
		}
		
		public String gender {
			get { return getStringForKey("gender", ""); }
			set { setObject("gender", value); }
		}
		
		public String id_card {
			get { return getStringForKey("id_card", ""); }
			set { setObject("id_card", value); }
		}
		
		public String avatar {
			get { return getStringForKey("avatar", ""); }
			set { setObject("avatar", value); }
		}
		
		public String delivery_code {
			get { return getStringForKey("delivery_code", ""); }
			set { setObject("delivery_code", value); }
		}
		
		public String email_for_invoice {
			get { return getStringForKey("email_for_invoice", ""); }
			set { setObject("email_for_invoice", value); }
		}
		
		public String name_extension {
			get { return getStringForKey("name_extension", ""); }
			set { setObject("name_extension", value); }
		}
		
		public String country_adm {
			get { return getStringForKey("country_adm", ""); }
			set { setObject("country_adm", value); }
		}

		/// <summary>
		/// Nothing is filled here, so every property reads its default until set.
		/// </summary>
		public Com_partner()
		{
			Com_partnerInit();
		}
		
		/// <summary>
		/// The base constructor receives the row and prefix before Com_partnerInit runs, so the
		/// table name is set after the values are loaded.
		/// </summary>
		public Com_partner (Dictionary<string, object> dbValues, string prefix = ""): base(dbValues, prefix)
		{
			Com_partnerInit ();
		}
		
		/// <summary>
		/// Shared by both constructors, so tableName is the same however the record is built.
		/// </summary>
		protected void Com_partnerInit()
		{
			//Nome da tabela
			tableName="com_partner";
		}
	}

	/// <summary>
	/// Key holding only the id of a com_partner row.
	/// </summary>
	public class Com_partner_pkey: SKPKeyBase, SKPkeyInterface
	{
		/// <summary>
		/// The parameterless constructor leaves id at 0.
		/// </summary>
		public int id{ get; set; }
		public Com_partner_pkey ()
		{
		}

		public Com_partner_pkey (int id)
		{
			this.id=id;
		}
	}
}
