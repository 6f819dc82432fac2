/*
 * Maps one row of the cms_config table onto a bean, with a separate key class that identifies the
 * row by company_id. The constructor sets the table name the base class works with. setFields then
 * copies each column from an open reader, passing the property's current value as the fallback
 * argument of each read.
 */
using System.Data.Common;

namespace TaltaDex
{
	public class Cms_config : SKBeanBase, SKBeanInterface
	{
        public string company_id { get; set; }
        public string template_path { get; set; }
        public string tags_path { get; set; }
        public string res_path { get; set; }
        public int contact_email_template_id { get; set; }
        public string contact_email_receivers { get; set; }
        public string default_lang { get; set; }
        public Cms_config()
        {
            tableName = "cms_config";
        }
        public override void setFields(DbDataReader rs)
        {
            // A null reader leaves every property as it was.
            if (rs != null)
            {
                // The cast is checked at run time, so a column whose value is not a string throws
                // InvalidCastException here.
                company_id = (string)SKUtils.notNullObject(rs["company_id"], this.company_id);
                template_path = (string)SKUtils.notNullObject(rs["template_path"], this.template_path);
                tags_path = (string)SKUtils.notNullObject(rs["tags_path"], this.tags_path);
                res_path = (string)SKUtils.notNullObject(rs["res_path"], this.res_path);
                // The integer column goes through getDBInteger, which takes the current value as
                // its fallback, in place of notNullObject and a cast.
                contact_email_template_id = rs.getDBInteger("contact_email_template_id", this.contact_email_template_id);
                contact_email_receivers = (string)SKUtils.notNullObject(rs["contact_email_receivers"], this.contact_email_receivers);
                default_lang = (string)SKUtils.notNullObject(rs["default_lang"], this.default_lang);
                
            }
        }
    }

    /// <summary>
    /// The key holds only company_id, so each company has at most one config row under this key.
    /// </summary>
    public class Cms_config_pkey : SKPKeyBase, SKPkeyInterface
    {
        public string company_id { get; set; }
        public Cms_config_pkey() { }
        public Cms_config_pkey(string company_id)
        {
            this.company_id = company_id;
        }
	}
}
