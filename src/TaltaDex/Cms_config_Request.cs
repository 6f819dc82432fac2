/*
 * Carries a client request for the Cms_config command: one Cms_config item, a list of them, a
 * primary key object and a form, plus the action class name and namespace to run. Base-class
 * setters typed to shared interfaces are overridden here and cast down to the Cms_config types,
 * and getResponseInterface supplies the matching Cms_config_Response.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
    // ---- file: Classes/MyDev/Gen/Cms_config/Cms_config_Request.cs
    // ---- Request passed by client
    // ----
    public class Cms_config_Request : SKRequestBase, SKRequestInterface
    {
        /// <summary>
        /// The constructor copies this into the inherited command field, so every instance reports
        /// the command Cms_config.
        /// </summary>
        private static String Command = "Cms_config";

        private static String dftClass_path = "TaltaDex";
        private static String dftClass_name = "Cms_config_Action";

        /// <summary>
        /// The fields start as empty objects, so the getters return a usable instance even if no
        /// setter has been called.
        /// </summary>
        private Cms_config cms_config = new Cms_config();
        private List<Cms_config> cms_config_list = new List<Cms_config>();

		private Cms_config_pkey cms_config_pkey = new Cms_config_pkey();

        // form for parameters
		private Cms_config_form cms_config_form = new Cms_config_form();

        // ---- constructor
        public Cms_config_Request()
        {
            this.command = Command;
			setClass_name(dftClass_name);
            setClass_path(dftClass_path);
        }

        // ---- get data
        public Cms_config getItemTable()
        {
            return cms_config;
        }
        public override void setItemTable(SKBeanInterface item)
        {
            // The cast throws InvalidCastException if item is not a Cms_config; setForm and
            // setPkey behave the same way with their own types.
            this.cms_config = (Cms_config) item;
        }
        public List<Cms_config> getItemList()
        {
            return cms_config_list;
        }
        public void setItemList(List<Cms_config> itemList)
        {
            this.cms_config_list = itemList;
        }
        public Cms_config_pkey getPkey()
        {
            return cms_config_pkey;
        }
        // Form
        public Cms_config_form getForm()
        {
            return cms_config_form;
        }
        public override void setForm(SKFormInterface item)
        {
            this.cms_config_form = (Cms_config_form) item;
        }



        // ---- Utility method

		// set primary keys of the request from Item Table
		public override void setPkey(SKPkeyInterface o)
        {
            this.cms_config_pkey = (Cms_config_pkey) o;
        }

        public override SKResponseInterface getResponseInterface() 
        {
            return new Cms_config_Response();
        }

    }
}
