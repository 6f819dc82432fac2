/*
 * Maps one row of cms_menu_translation onto a bean: the title and description for one menu entry
 * (cms_menu_id) in one language (lang_id). setFields copies each column from an open reader,
 * passing the current value as the fallback.
 */
using System.Data.Common;

namespace TaltaDex
{
	public class Cms_menu_translation : SKBeanBase, SKBeanInterface
	{
        public int id { get; set; }
        public int cms_menu_id { get; set; }
        public string lang_id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public Cms_menu_translation()
        {
            tableName = "cms_menu_translation";
        }
        public override void setFields(DbDataReader rs)
        {
            // A null reader leaves every property as it was.
            if (rs != null)
            {
                id = rs.getDBInteger("id", this.id);
                cms_menu_id = rs.getDBInteger("cms_menu_id", this.cms_menu_id);
                lang_id = (string)SKUtils.notNullObject(rs["lang_id"], this.lang_id);
                title = (string)SKUtils.notNullObject(rs["title"], this.title);
                description = (string)SKUtils.notNullObject(rs["description"], this.description);

            }
        }
    }

    /// <summary>
    /// The key is the row's own id, not the menu and language pair.
    /// </summary>
    public class Cms_menu_translation_pkey : SKPKeyBase, SKPkeyInterface
    {
        public int id { get; set; }
        public Cms_menu_translation_pkey() { }
        public Cms_menu_translation_pkey(int id)
        {
            this.id = id;
        }
	}
}
