/*
 * Holds one cms_menu row and turns a flat list of such rows into a tree. setFields reads each
 * column by name and passes the property's current value to the SKUtils helper as its fallback.
 * application_title and application_code come from the columns app_title and app_code, so the
 * query that loads menus must supply those aliases. CreateTreeFromList links each item under the
 * node whose id equals its level_up. CompareTo orders menus by level_order alone.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Xamarin.Forms;

namespace TaltaDex
{
	public class Cms_menu : SKBeanBase, SKBeanInterface, System.IComparable
 	{
        public int id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public int space_id { get; set; }
        public int application_id { get; set; }
        public string menu_type_key { get; set; }
        public bool keyed { get; set; }
        public bool deleted { get; set; }
        public string icon { get; set; }
        public int level_up { get; set; }
        public int level_order { get; set; }
        public string level_path { get; set; }
        public int level_row { get; set; }
        public string level_title { get; set; }
        public string lang_id { get; set; }
        public string ext_code_str { get; set; }
        public int ext_code_int { get; set; }
        public string application_title { get; set; }
        public string application_code { get; set; }

		/// <summary>
		///  Costruttore 
		/// </summary>
		public Cms_menu()
		{
			// tableName is the inherited field that names the bean's table; both constructors set
			// it.
			tableName = "cms_menu";
		}		
		
		/// <summary>
		///  Costruttore per chiave parziale
		/// </summary>
		public Cms_menu(string title, string description)
		{
			tableName = "cms_menu";
			this.title = title;
			this.description = description;
		}
		/// <summary>
		/// Every column is fetched by name through the reader's indexer or an SKUtils helper, so
		/// the query must return all of them, including app_title and app_code.
		/// </summary>
		public override void setFields(DbDataReader rs)   // Vedi NPGSQLDataReader a System.Data.Common.DbDataReader
		{
            if (rs != null)
            {
                this.id = SKUtils.getDBInteger(rs, "id", this.id);
                this.title = (string)SKUtils.notNullObject(rs["title"], this.title);
                this.description = (string)SKUtils.notNullObject(rs["description"], this.description);
                this.space_id = SKUtils.getDBInteger(rs, "space_id", this.space_id);
                this.application_id = SKUtils.getDBInteger(rs, "application_id", this.application_id);
                this.menu_type_key = (string)SKUtils.notNullObject(rs["menu_type_key"], this.menu_type_key);
                this.keyed = SKUtils.getDBBoolean(rs, "keyed", this.keyed);
                this.deleted = SKUtils.getDBBoolean(rs, "deleted", this.deleted);
                this.icon = (string)SKUtils.notNullObject(rs["icon"], this.icon);
                this.level_up = SKUtils.getDBInteger(rs, "level_up", this.level_up);
                this.level_order = SKUtils.getDBInteger(rs, "level_order", this.level_order);
                this.level_path = (string)SKUtils.notNullObject(rs["level_path"], this.level_path);
                this.level_row = SKUtils.getDBInteger(rs, "level_row", this.level_row);
                this.level_title = (string)SKUtils.notNullObject(rs["level_title"], this.level_title);
                this.lang_id = (string)SKUtils.notNullObject(rs["lang_id"], this.lang_id);
                this.ext_code_str = (string)SKUtils.notNullObject(rs["ext_code_str"], this.ext_code_str);
                this.ext_code_int = SKUtils.getDBInteger(rs, "ext_code_int", this.ext_code_int);
                this.application_title = (string)SKUtils.notNullObject(rs["app_title"], this.application_title);
                this.application_code = (string)SKUtils.notNullObject(rs["app_code"], this.application_code);
            }
        }
		
		public override string ToString()
		{
			return string.Format("[Cms_menu: id={0}, title={1}", id, title);
		}

        /// <summary>
        /// Places one pending item per pass. The root is a blank menu stored under key 0, so an
        /// item with level_up 0, or with a parent that is absent from the list, hangs off the root.
        /// An item whose parent is in the list but not yet placed goes to the end and is tried
        /// later. Example: A(id 5, up 0), B(id 7, up 9), C(id 9, up 5). A goes under the root, B is
        /// requeued, C goes under A, then B goes under C. A null list returns null, and an empty
        /// list returns only the root.
        /// </summary>
        public static SKTreeNode<Cms_menu> CreateTreeFromList(List<Cms_menu> items)
        {

            if (items != null)
            {

                Dictionary<int, SKTreeNode<Cms_menu>> nodeMap = new Dictionary<int, SKTreeNode<Cms_menu>>();     // mappa degli id di ogni nodo
                Dictionary<int, int> nodeLevels = new Dictionary<int, int>();  // mappa fra nodo ed il suo livello nell'albero
                SKTreeNode<Cms_menu> root = new SKTreeNode<Cms_menu>(new Cms_menu());  // crea il nodo root  (livello -1)
                nodeMap.Add(0, root);

                List<Cms_menu> pending = new List<Cms_menu>();
                // pending is a copy of items, so the removals below leave the caller's list as it was.
                pending.AddRange(items);

                // Dictionary.Add throws on a repeated id. An item with id 0 also collides with the
                // root entry when it is added to nodeMap.
                Dictionary<int, Cms_menu> itemsMap = new Dictionary<int, Cms_menu>();   // mappa id e datarow
                foreach (Cms_menu r in pending)
                {
                    itemsMap.Add(r.id, r);
                }

                // xloop counts every pass, not only requeues, and the check allows at most 10001
                // passes, so it caps the list size as well. A parent cycle, such as A under B and
                // B under A, keeps requeueing until the guard throws.
                int xloop = 0;
                while (pending.Count > 0)
                {             // ciclo fino a processare tutti i figli

                    if (xloop > 10000)
                    {
                        SKLog.error("Generazione lista dms interrotta per possibile LOOP !!!!");
                        throw new Exception("Generazione lista dms interrotta per possibile LOOP !!!!");
                    }

                    // Only the first pending item is examined. The break ends the foreach right
                    // after pending changes, which keeps the enumerator from throwing on a
                    // modified list.
                    foreach (Cms_menu menu in pending)
                    {

                        SKTreeNode<Cms_menu> nodeParent = null;

                        // nodeMap holds the root and the items placed so far, so a hit here means
                        // the parent node already exists in the tree.
                        if (nodeMap.TryGetValue(menu.level_up, out nodeParent))
                        {
                            SKTreeNode<Cms_menu> newNode = new SKTreeNode<Cms_menu>(menu, nodeParent);
                            nodeMap.Add(menu.id, newNode);
                            int levelParentEl = 0;
                            // The parent's level is one less than the child's level. Root children
                            // get level 0, because a parent missing from nodeLevels (the root)
                            // counts as -1.
                            if (!nodeLevels.TryGetValue(menu.level_up, out levelParentEl))
                            {
                                levelParentEl = -1;
                            }
                            levelParentEl++;
                            nodeLevels.Add(menu.id, levelParentEl);

                            pending.Remove(menu);
                        }
                        else
                        {
                            // verifica se padre figlio
                            Cms_menu parentItem = null;
                            // itemsMap covers the whole input, so a hit means the parent will be
                            // placed on a later pass.
                            if (itemsMap.TryGetValue(menu.level_up, out parentItem))
                            {
                                // mette in fondo alla lista
                                pending.Remove(menu);
                                pending.Add(menu);
                            }
                            else
                            {
                                // The parent id matches neither a placed node nor any input item,
                                // so this item becomes top level at level 0.
                                SKTreeNode<Cms_menu> newNode = new SKTreeNode<Cms_menu>(menu, root);
                                nodeMap.Add(menu.id, newNode);
                                nodeLevels.Add(menu.id, 0);
                                pending.Remove(menu);
                            }
                        }

                        xloop++;
                        break;
                    }
                }

                return root;
            }

            return null;
        }

        /// <summary>
        /// Only level_order is compared, so two menus with equal orders compare as 0, and
        /// List.Sort, being unstable, gives them no fixed relative order.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj is Cms_menu)
            {
                return this.level_order.CompareTo(((Cms_menu)obj).level_order);
            }
            else
            {
                throw new ArgumentException("Can't compare " + this.GetType().FullName + " with " + obj.GetType().FullName);
            }
        }

    }
}
