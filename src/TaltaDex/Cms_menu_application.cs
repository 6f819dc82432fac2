/*
 * Maps one row of the cms_menu_application table onto a bean, with a key class holding the integer
 * id. setFields reads string columns through notNullObject and integer and boolean columns through
 * the typed reader helpers, each time passing the property's current value as the fallback.
 */
using System.Data.Common;

namespace TaltaDex
{
	public class Cms_menu_application : SKBeanBase, SKBeanInterface
	{
        public int id { get; set; }
        public string title { get; set; }
        public string code { get; set; }
        public string icon { get; set; }
        public string intranet_path { get; set; }
        public bool enabled { get; set; }
        public bool keyed { get; set; }
        public Cms_menu_application()
        {
            tableName = "cms_menu_application";
        }
        public override void setFields(DbDataReader rs)
        {
            // A null reader leaves every property as it was.
            if (rs != null)
            {
                id = rs.getDBInteger("id", this.id);
                title = (string)SKUtils.notNullObject(rs["title"], this.title);
                code = (string)SKUtils.notNullObject(rs["code"], this.code);
                icon = (string)SKUtils.notNullObject(rs["icon"], this.icon);
                intranet_path = (string)SKUtils.notNullObject(rs["intranet_path"], this.intranet_path);
                // Both flags are read through getDBBoolean rather than a cast, with the current
                // flag value passed as the fallback.
                enabled = rs.getDBBoolean("enabled", this.enabled);
                keyed = rs.getDBBoolean("keyed", this.keyed);

            }
        }
    }

    /// <summary>
    /// Identifies one menu application row by its integer id; the parameterless constructor leaves
    /// id at 0.
    /// </summary>
    public class Cms_menu_application_pkey : SKPKeyBase, SKPkeyInterface
    {
        public int id { get; set; }
        public Cms_menu_application_pkey() { }
        public Cms_menu_application_pkey(int id)
        {
            this.id = id;
        }
	}
}
