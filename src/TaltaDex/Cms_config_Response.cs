/*
 * Holds what the server sends back for a Cms_config request: one Cms_config record, a list of them
 * and a Cms_config_form, each reached through a get/set pair.
 */
using System.Collections.Generic;

namespace TaltaDex
{
    // ---- file: Classes/MyDev/Gen/Cms_config/Cms_config_Response.cs
    // ---- Response from server
    // ----
    public class Cms_config_Response : SKResponseBase, SKResponseInterface
    {
        /// <summary>
        /// Each field starts as an empty instance, so a getter returns a non-null object until a
        /// setter replaces it, including with null.
        /// </summary>
        private Cms_config cms_config = new Cms_config(); // to fill data components
        private List<Cms_config> cms_config_list = new List<Cms_config>();

        // form for parameters
        private Cms_config_form cms_config_form = new Cms_config_form();    // to fill Web components
        
        // default constructor
        public Cms_config_Response()
        {
        }

        public Cms_config_form getForm()
        {
            return this.cms_config_form;
        }
        public void setForm(Cms_config_form item)
        {
            this.cms_config_form = item;
        }

        // ---- Data API
        // list 
        public List<Cms_config> getItemList() {
            return this.cms_config_list;
        }
        public void setItemList(List<Cms_config> items) {
            this.cms_config_list = items;
        }

        // item 
        public Cms_config getItemTable() {
            return this.cms_config;
        }
        public void setItemTable(Cms_config table) {
            this.cms_config = table;
        }

    }
}
