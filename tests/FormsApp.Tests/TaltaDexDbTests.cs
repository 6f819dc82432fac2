/*
 * Tests the app's SQLite data layer through AppDbManager. Each test gets a database file of its
 * own in the temp folder and creates its tables from a DAO's create string or from raw SQL. It
 * then drives the static DAO methods through insert, read, update, delete, list and next-id calls,
 * checking the returned row counts and the beans read back. Other tests cover the create/update
 * hooks of a versioned manager, the keyed manager registry, building a menu tree from a flat list,
 * and copying a bean from one form into another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FormsApp.Core;
using Microsoft.Data.Sqlite;
using TaltaDex;
using Xunit;

namespace FormsApp.Tests
{
    public class TaltaDexDbTests
    {
        /// <summary>
        /// A GUID in "N" format (32 hex digits, no hyphens) makes each file name unique, so tests
        /// running in parallel don't open the same database.
        /// </summary>
        static string NewPath() { return Path.Combine(Path.GetTempPath(), "tdx-" + Guid.NewGuid().ToString("N") + ".sqlite"); }

        // The app's own manager over a new file, with the given tables created.
        static AppDbManager NewDb(params string[] createSql)
        {
            AppDbManager db = new AppDbManager(NewPath());
            // Statements run in the order given, so a create must come before any insert into its
            // table, as in the pages test.
            foreach (string sql in createSql)
                db.executeUpdate(sql);
            return db;
        }

        /// <summary>
        /// The hook calls go into a static list so that they outlive each instance and the test can
        /// read them after six separate constructions. updateResult lets the test make onUpdateDb
        /// report failure.
        /// </summary>
        class VersionedDb : SKVersionedDBManager
        {
            public static List<string> calls = new List<string>();
            public static bool updateResult = true;
            public VersionedDb(string path, int version) : base(path, version) { }
            protected override void onCreateDb() { calls.Add("create"); }
            protected override bool onUpdateDb(int oldVersion, int newVersion) { calls.Add("update " + oldVersion + "->" + newVersion); return updateResult; }
        }

        [Fact]
        public void VersionedManagerCreatesThenUpdatesByStoredVersion()
        {
            // Trace: version 1 on a new file logs "create". Version 1 again matches the stored
            // version and logs nothing. Version 3 with a failing update logs "update 1->3".
            // Because the next open at 3 logs "update 1->3" again, the failed update left the
            // stored version at 1. That one succeeds, so the open after it at 3 logs nothing, and
            // version 2, below the stored 3, fires no hook either.
            string path = NewPath();
            new VersionedDb(path, 1);
            new VersionedDb(path, 1);
            VersionedDb.updateResult = false;
            new VersionedDb(path, 3);
            VersionedDb.updateResult = true;
            new VersionedDb(path, 3);
            new VersionedDb(path, 3);
            new VersionedDb(path, 2);
            Assert.Equal(new[] { "create", "update 1->3", "update 1->3" }, VersionedDb.calls);

            // With true as its second argument, the base manager throws on a path with no file,
            // while the file made above yields a system connection.
            Assert.Throws<SqliteException>(() => new SKDBManagerBase(NewPath(), true));
            Assert.NotNull(new SKDBManagerBase(path, true).getSysConn());
        }

        [Fact]
        public void DBManagerSingletonKeepsManagersByKey()
        {
            // The singleton is process-wide, so the test removes its entry under "app.sqlite"
            // again at the end by setting it to null.
            AppDbManager db = NewDb();
            DBManagerSingleton.Instance.setDbManager("app.sqlite", db);
            Assert.Same(db, DBManagerSingleton.Instance.getDbManager("app.sqlite"));
            Assert.Same(db, DBManagerSingleton.Instance.getDbManagerForDb("app.sqlite"));
            DBManagerSingleton.Instance.setDbManager("app.sqlite", null);
            Assert.Null(DBManagerSingleton.Instance.getDbManager("app.sqlite"));
        }

        [Fact]
        public void MenusJoinApplicationAndTranslation()
        {
            // Menus are read joined to their application and, for translated lists, to their
            // translation rows, so all three tables are needed.
            AppDbManager db = NewDb(Cms_menuDAO.getTableCreateString(), Cms_menu_applicationDAO.getTableCreateString(), Cms_menu_translationDAO.getTableCreateString());
            Assert.Equal(1, Cms_menu_applicationDAO.insert(db, new Cms_menu_application { id = 4, title = "Sentieri", code = "TRK", enabled = true }));
            // The two menus get ids 1 and 2 in list order. Only the first points at application 4,
            // and the translation below points at menu 2.
            Assert.Equal(2, Cms_menuDAO.insertAll(db, new List<Cms_menu> { new Cms_menu("Percorsi", "a piedi") { application_id = 4, keyed = true }, new Cms_menu("Musei", "") { level_up = 1 } }));
            Assert.Equal(1, Cms_menu_translationDAO.insert(db, new Cms_menu_translation { id = 1, cms_menu_id = 2, lang_id = "en", title = "Museums" }));

            // application_title and application_code are not stored on the menu row; they come
            // from application 4 through the join.
            Cms_menu menu = Cms_menuDAO.getItem(db, new Cms_menu_pkey(1));
            Assert.Equal("Sentieri", menu.application_title);
            Assert.Equal("TRK", menu.application_code);
            Assert.True(menu.keyed);
            Assert.True(Cms_menu_applicationDAO.getItem(db, new Cms_menu_application_pkey(4)).enabled);
            // With "en", menu 1 has no translation row and keeps its own title, while menu 2 takes
            // its translated title, so the list mixes both.
            Assert.Equal(new[] { "Percorsi", "Museums" }, Cms_menuDAO.getTranslatedList(db, new SKSqlOptions(), "en").Select(m => m.title));

            menu.title = "Itinerari";
            Assert.Equal(1, Cms_menuDAO.update(db, menu));
            Assert.Equal("Itinerari", Cms_menuDAO.getList(db, new SKSqlOptions { sqlFilter = " and [tb:cms_menu][fd:level_up = 0" }).Single().title);
            // A level_up of 1 singles out the second menu, and the ordering clause is accepted
            // together with the filter.
            Assert.Equal("Musei", Cms_menuDAO.getList(db, new SKSqlOptions { sqlFilter = " and [tb:cms_menu][fd:level_up] = 1", sqlOrderBy = "[fd:title]" }).Single().title);
            Assert.Equal("Museums", Cms_menuDAO.getTranslatedList(db, new SKSqlOptions { sqlFilter = " and [tb:cms_menu][fd:level_up] = 1" }, "en").Single().title);
            // The next id is one past the highest present: the ids are 1 and 2, so 3.
            Assert.Equal(3, Cms_menuDAO.getNextId(db));
            Assert.Equal(1, Cms_menuDAO.delete(db, menu));
            Assert.Null(Cms_menuDAO.getItem(db, new Cms_menu_pkey(1)));
            // Deleting menu 1 leaves the translation row of menu 2 in place.
            Assert.Equal("Museums", Cms_menu_translationDAO.getList(db, new SKSqlOptions()).Single().title);
        }

        [Fact]
        public void MenuTreeLinksItemsUnderLevelUp()
        {
            // Item 3 comes before its parent 2 in the list. Item 1 has no level_up set, and item 9
            // points at 77, which matches no id.
            List<Cms_menu> items = new List<Cms_menu> {
                new Cms_menu { id = 3, level_up = 2 }, new Cms_menu { id = 1 }, new Cms_menu { id = 2, level_up = 1 }, new Cms_menu { id = 9, level_up = 77 } };
            SKTreeNode<Cms_menu> root = Cms_menu.CreateTreeFromList(items);
            // An item whose level_up matches no id in the list is hung under the root, as item 9
            // is. The ids are sorted because the order of children is not checked.
            Assert.Equal(new[] { 1, 9 }, root.children.Select(n => n.value.id).OrderBy(i => i));
            SKTreeNode<Cms_menu> child = root.children.First(n => n.value.id == 1).children.Single();
            Assert.Equal(2, child.value.id);
            // The chain 1, 2, 3 is complete even though 3 comes first in the input, so linking
            // does not depend on list order.
            Assert.Equal(3, child.children.Single().value.id);
            Assert.Same(child, child.children[0].parent);
            // Building the tree leaves the input list with all four items.
            Assert.Equal(4, items.Count);
            // A null list gives a null root rather than an empty tree.
            Assert.Null(Cms_menu.CreateTreeFromList(null));
        }

        [Fact]
        public void PagesCarryPartnerAndMapPosition()
        {
            // The shlcli row carries both 1 and 7, the page's id and partner id. The page read
            // below gets its coordinates from this row.
            AppDbManager db = NewDb(Cms_pageDAO.getTableCreateString(), Com_partnerDAO.getTableCreateString(),
                "create table shlcli (cliente integer, partner_id integer, geocor_x numeric, geocor_y numeric)",
                "insert into shlcli values (1, 7, 45.5, 9.25)");
            Com_partnerDAO.insert(db, new Com_partner { id = 7, name = "Rifugio Alpe", birthday = new DateTime(1980, 5, 1), customer = true });
            DateTime start = new DateTime(2024, 6, 1, 10, 30, 0);
            Assert.Equal(1, Cms_pageDAO.insert(db, new Cms_page { id = 1, id_com_partner = 7, title = "Alpe", active = true, date_start = start }));
            // The last argument starts the new ids at 2, so the two pages get 2 and 3. The next id
            // of 4 at the end bears this out after page 1 is deleted.
            Assert.Equal(2, Cms_pageDAO.insertAll(db, new List<Cms_page> { new Cms_page { title = "B" }, new Cms_page { title = "C" } }, null, 2));

            Cms_page page = Cms_pageDAO.getItem(db, new Cms_page_pkey(1));
            // The partner's fields, including its date and boolean, are read back through the
            // page's link to partner 7.
            Assert.Equal("Rifugio Alpe", page.com_partner.name);
            Assert.Equal(new DateTime(1980, 5, 1), page.com_partner.birthday);
            Assert.True(page.com_partner.customer);
            Assert.Equal(45.5, page.geocor_x);
            Assert.True(page.hasValidPosition);
            Assert.Equal(start, page.date_start);
            Assert.True(page.active);

            page.title = "Alpe Nuova";
            Assert.Equal(1, Cms_pageDAO.update(db, page));
            List<Cms_page> pages = Cms_pageDAO.getList(db, new SKSqlOptions());
            Assert.Equal(new[] { "Alpe Nuova", "B", "C" }, pages.Select(p => p.title));
            // Pages with no partner id get a null com_partner instead of an empty one.
            Assert.Null(pages[1].com_partner);
            // With no translated rows in place, the "it" list and item come back with the stored
            // titles.
            Assert.Equal(new[] { "Alpe Nuova", "B", "C" }, Cms_pageDAO.getTranslatedList(db, new SKSqlOptions(), "it").Select(p => p.title));
            Assert.Equal("Alpe Nuova", Cms_pageDAO.getTranslatedItem(db, new Cms_page_pkey(1), "it").title);
            Assert.Equal(1, Cms_pageDAO.delete(db, page));
            Assert.Equal(4, Cms_pageDAO.getNextId(db));
        }

        [Fact]
        public void PartnersKeepTypedValues()
        {
            AppDbManager db = NewDb(Com_partnerDAO.getTableCreateString());
            // Neither partner has an id, so they get 1 and 2. The apostrophe in the first name
            // checks that quotes in values survive the insert.
            Assert.Equal(2, Com_partnerDAO.insertAll(db, new List<Com_partner> {
                new Com_partner { name = "O'Hara", credit_line = 1250.75, id_validity = new DateTime(2030, 1, 31), pensioner = true }, new Com_partner { name = "Bianchi" } }));
            Com_partner p = Com_partnerDAO.getItem(db, new Com_partner_pkey(1));
            Assert.Equal("O'Hara", p.name);
            Assert.Equal(1250.75, p.credit_line);
            Assert.Equal(new DateTime(2030, 1, 31), p.id_validity);
            Assert.True(p.pensioner);
            // A date that was never set reads back as null.
            Assert.Null(Com_partnerDAO.getItem(db, new Com_partner_pkey(2)).birthday);

            p.vat_rate = 22;
            Assert.Equal(1, Com_partnerDAO.update(db, p));
            // Descending name order puts the updated partner first, so its new vat_rate of 22 is
            // the value read.
            Assert.Equal(22, Com_partnerDAO.getList(db, new SKSqlOptions { sqlOrderBy = "name desc" }).First().vat_rate);
            Assert.Equal(1, Com_partnerDAO.delete(db, p));
            // Partner 2 remains after the delete, so the next id is 3.
            Assert.Equal(3, Com_partnerDAO.getNextId(db));
        }

        [Fact]
        public void TemplatesTranslateByLanguage()
        {
            // The translation table is created by hand, with one "en" row for template 1.
            AppDbManager db = NewDb(Cms_page_templateDAO.getTableCreateString(),
                "create table cms_page_template_translation (id integer primary key, cms_page_template_id integer, lang_id character varying, title character varying, html_template character varying)",
                "insert into cms_page_template_translation values (1, 1, 'en', 'Hut', '<p>en</p>')");
            // Template 1 gets its "it" title from the base row, since no "it" row exists in the
            // translation table.
            Assert.Equal(1, Cms_page_templateDAO.insert(db, new Cms_page_template { id = 1, title = "Rifugio", html_template = "<p>it</p>", lang_id = "it", event_enable = true }));
            // The last argument starts the ids at 2, so after template 1 is deleted exactly one
            // template remains.
            Assert.Equal(1, Cms_page_templateDAO.insertAll(db, new List<Cms_page_template> { new Cms_page_template { title = "Museo" } }, null, 2));

            Assert.Equal("<p>en</p>", Cms_page_templateDAO.getTranslatedItem(db, new Cms_page_template_pkey(1), "en").html_template);
            Cms_page_template t = Cms_page_templateDAO.getTranslatedItem(db, new Cms_page_template_pkey(1), "it");
            Assert.Equal("Rifugio", t.title);
            Assert.True(t.event_enable);

            t.title = "Baita";
            Assert.Equal(1, Cms_page_templateDAO.update(db, t));
            Assert.Equal("Baita", Cms_page_templateDAO.getItem(db, new Cms_page_template_pkey(1)).title);
            Assert.Equal(1, Cms_page_templateDAO.delete(db, t));
            Assert.Single(Cms_page_templateDAO.getList(db, new SKSqlOptions()));
        }

        [Fact]
        public void ConfigIsKeyedByCompany()
        {
            // The config key is the company string, not an integer id, so its pkey is built from
            // "C1".
            AppDbManager db = NewDb(Cms_configDAO.getTableCreateString());
            Assert.Equal(1, Cms_configDAO.insert(db, new Cms_config { company_id = "C1", default_lang = "it", contact_email_template_id = 5 }));
            Cms_config c = Cms_configDAO.getItem(db, new Cms_config_pkey("C1"));
            Assert.Equal(5, c.contact_email_template_id);
            c.default_lang = "en";
            Assert.Equal(1, Cms_configDAO.update(db, c));
            Assert.Equal("en", Cms_configDAO.getList(db, new SKSqlOptions()).Single().default_lang);
            Assert.Equal(1, Cms_configDAO.delete(db, c));
            Assert.Null(Cms_configDAO.getItem(db, new Cms_config_pkey("C1")));
        }

        [Fact]
        public void BannersReadDatesAndFilter()
        {
            // The dates are stored as "yyyy-mm-dd hh:mm:ss" text in date columns and must come
            // back as DateTime values, midnight included.
            AppDbManager db = NewDb(
                "create table com_partner_banner (id integer primary key, title character varying, img1 character varying, img2 character varying, duration integer, rotation_rate integer, url character varying, date_start date, date_end date)",
                "insert into com_partner_banner values (1, 'Estate', 'a.png', 'b.png', 5, 2, 'u', '2024-06-01 00:00:00', '2024-09-30 00:00:00')",
                "insert into com_partner_banner values (2, 'Inverno', 'c.png', 'd.png', 5, 2, 'u', '2024-12-01 00:00:00', '2025-03-01 00:00:00')");
            Com_partner_banner b = Com_partner_bannerDAO.getItem(db, new Com_partner_banner_pkey(1));
            Assert.Equal(new DateTime(2024, 9, 30), b.date_end);
            Assert.Equal("Estate", Com_partner_bannerDAO.getList(db, new SKSqlOptions { sqlFilter = " and [tb:com_partner_banner][fd:id = 1" }).Single().title);
            Assert.Equal(1, Com_partner_bannerDAO.delete(db, b));
            Assert.Null(Com_partner_bannerDAO.getItem(db, new Com_partner_banner_pkey(1)));
        }

        /// <summary>
        /// setItem returns nothing, so this helper gives back the form, letting a filled source
        /// form be passed inline to copyValue.
        /// </summary>
        static SKFormInterface Holding(SKFormInterface form, SKBeanInterface item) { form.setItem(item); return form; }

        [Fact]
        public void FormsCopyValuesFromAnotherForm()
        {
            // For each form type, copyValue from a second form that holds a bean makes this form's
            // typed getter return a bean with the same value.
            Com_partner_form partner = new Com_partner_form();
            partner.copyValue(Holding(new Com_partner_form(), new Com_partner { name = "Rifugio Alpe" }));
            Assert.Equal("Rifugio Alpe", partner.getCom_partner().name);
            Com_partner_event_mobile_form ev = new Com_partner_event_mobile_form();
            ev.copyValue(Holding(new Com_partner_event_mobile_form(), new Com_partner_event_mobile { title = "Sagra" }));
            Assert.Equal("Sagra", ev.getCom_partner_event_mobile().title);
            Com_partner_event_category_name_form cat = new Com_partner_event_category_name_form();
            cat.copyValue(Holding(new Com_partner_event_category_name_form(), new Com_partner_event_category_name { title = "Feste" }));
            Assert.Equal("Feste", cat.getCom_partner_event_category_name().title);
            Dms_documents_form doc = new Dms_documents_form();
            doc.copyValue(Holding(new Dms_documents_form(), new Dms_documents { title = "Mappa" }));
            Assert.Equal("Mappa", doc.getDms_documents().title);
            Dms_links_form link = new Dms_links_form();
            link.copyValue(Holding(new Dms_links_form(), new Dms_links { path = "doc/a.pdf" }));
            Assert.Equal("doc/a.pdf", link.getDms_links().path);
        }

        [Fact]
        public void PartnerEventsSearchFeatureAndMap()
        {
            AppDbManager db = NewDb(Com_partner_event_mobileDAO.getTableCreateString(), Com_partner_event_category_nameDAO.getTableCreateString());
            DateTime today = DateTime.Today;
            // The ids are 1, 2 and 3 in list order. Events 1 and 3 share group 55, and event 3
            // ended yesterday. Event 2 has a latitude only, and event 3 has no coordinates.
            Assert.Equal(3, Com_partner_event_mobileDAO.insertAll(db, new List<Com_partner_event_mobile> {
                new Com_partner_event_mobile { cate01 = "55", title = "Festa di paese", date_start = today.AddDays(3), date_end = today.AddDays(5), sticky = true, latitude = 45.1, longitude = 9.2, image_1 = "a.jpg" },
                new Com_partner_event_mobile { cate01 = "56", title = "Mostra", date_start = today.AddDays(1), date_end = today.AddDays(9), sticky = true, latitude = 45.2, image_1 = "" },
                new Com_partner_event_mobile { cate01 = "55", title = "Sagra festiva", date_start = today.AddDays(-9), date_end = today.AddDays(-1), sticky = true, image_1 = "c.jpg" } }));

            Com_partner_event_mobile e = Com_partner_event_mobileDAO.getItem(db, new Com_partner_event_mobile_pkey(1));
            Assert.Equal(today.AddDays(3), e.date_start);
            Assert.Equal(45.1, e.latitude);
            Assert.True(e.sticky);
            // Only the two events of group 55 come back. The expected order, 3 then 1, is that of
            // their start dates.
            Assert.Equal(new[] { 3, 1 }, Com_partner_event_mobileDAO.getList_id_gruppo(db, "55").Select(x => x.id));
            // "FEST" matches both "Festa di paese" and "Sagra festiva" whatever their case, and
            // leaves out "Mostra".
            Assert.Equal(new[] { 3, 1 }, Com_partner_event_mobileDAO.getList_titolo(db, "FEST", null).Select(x => x.id));
            // The same search with a true last argument returns the two events in the opposite
            // order.
            Assert.Equal(new[] { 1, 3 }, Com_partner_event_mobileDAO.getList_titolo(db, "fest", "", true).Select(x => x.id));
            // Every event is sticky, and event 1 is the one picked. Once it is no longer sticky,
            // event 2 is picked, even though its image_1 is empty.
            Assert.Equal(1, Com_partner_event_mobileDAO.getItemInRilievo(db).id);
            // Event 3, the one without coordinates, is left out of the map list.
            Assert.Equal(new[] { 1, 2 }, Com_partner_event_mobileDAO.getList_formap(db).Select(x => x.id));
            // Latitude 45.2 beats 45.1 in descending order, and the limit of 1 keeps only event 2.
            Assert.Equal(new[] { 2 }, Com_partner_event_mobileDAO.getList(db, new SKSqlOptions { sqlOrderBy = "latitude desc", sqlQueryLimit = 1 }).Select(x => x.id));

            e.sticky = false;
            Assert.Equal(1, Com_partner_event_mobileDAO.update(db, e));
            Assert.Equal(2, Com_partner_event_mobileDAO.getItemInRilievo(db).id);
            Assert.Equal(1, Com_partner_event_mobileDAO.delete(db, e));
            Assert.Equal(2, Com_partner_event_mobileDAO.getList(db).Count);
            // The highest remaining id is 3, so the next id is 4.
            Assert.Equal(4, Com_partner_event_mobileDAO.getNextId(db));

            // The ids start at 55, so the categories get 55 and 56, and getList_id(55) finds just
            // the first.
            Assert.Equal(2, Com_partner_event_category_nameDAO.insertAll(db, new List<Com_partner_event_category_name> {
                new Com_partner_event_category_name { title = "Feste", keyed = true }, new Com_partner_event_category_name { title = "Mostre" } }, null, 55));
            Com_partner_event_category_name cat = Com_partner_event_category_nameDAO.getList_id(db, 55).Single();
            Assert.True(cat.keyed);
            cat.title = "Sagre";
            Assert.Equal(1, Com_partner_event_category_nameDAO.update(db, cat));
            Assert.Equal("Sagre", Com_partner_event_category_nameDAO.getItem(db, new Com_partner_event_category_name_pkey(55)).title);
            Assert.Equal(1, Com_partner_event_category_nameDAO.delete(db, cat));
            Assert.Equal("Mostre", Com_partner_event_category_nameDAO.getList(db).Single().title);
        }

        [Fact]
        public void ShopCategoriesWithNames()
        {
            // Shop categories have a composite key, a string id plus category_id, so their pkey
            // takes both.
            AppDbManager db = NewDb(
                "create table com_partner_shop_category (id character varying, title character varying, category_id integer, image character varying, sortby integer)",
                "insert into com_partner_shop_category values ('a', 'Zaini', 3, 'z.png', 1), ('b', 'Bastoni', 3, 'b.png', 2), ('c', 'Mappe', 4, 'm.png', 3)",
                "create table com_partner_shop_category_name (id integer primary key, title character varying, sortby integer, keyed boolean, image character varying)",
                "insert into com_partner_shop_category_name values (3, 'Attrezzatura', 1, 1, 'x.png'), (4, 'Libri', 0, 0, 'y.png')");
            // Both rows of category 3 come back in title order, Bastoni before Zaini, not in
            // sortby order, where Zaini has 1 and Bastoni 2.
            Assert.Equal(new[] { "Bastoni", "Zaini" }, Com_partner_shop_categoryDAO.getList_categoryid(db, "3").Select(c => c.title));
            Assert.Equal(new[] { "b", "a" }, Com_partner_shop_categoryDAO.getList_categoryid_banner(db, "3").Select(c => c.id));
            Assert.Equal("Zaini", Com_partner_shop_categoryDAO.getList_categoryid_name(db, "a", "3").Single().title);
            Assert.Equal("Mappe", Com_partner_shop_categoryDAO.getItem(db, new Com_partner_shop_category_pkey("c", 4)).title);
            Assert.Equal(3, Com_partner_shop_categoryDAO.getList(db).Count);
            // Category names come back in sortby order: Libri has 0 and Attrezzatura 1. Their
            // keyed values are stored as the integers 1 and 0.
            Assert.Equal(new[] { "Libri", "Attrezzatura" }, Com_partner_shop_category_nameDAO.getList(db).Select(c => c.title));
            Assert.True(Com_partner_shop_category_nameDAO.getItem(db, new Com_partner_shop_category_name_pkey(3)).keyed);
            Assert.False(Com_partner_shop_category_nameDAO.getList_id(db, 4).Single().keyed);
        }

        [Fact]
        public void DmsLinksAreDictionaryBeans()
        {
            AppDbManager db = NewDb();
            // This table is created by the DAO's own createTable call on the manager, not from a
            // create string.
            Dms_linksDAO.createTable(db);
            DateTime when = new DateTime(2023, 11, 16, 15, 42, 45);
            Assert.Equal(1, Dms_linksDAO.insert(db, new Dms_links { id = 1, document_id = 2979, path = "doc/a.pdf", link_date = when, user = "anna", deleted = true }));
            // The ids start at 2, so the three links have ids 1 to 3 and the next id after
            // deleting link 1 is 4.
            Assert.Equal(2, Dms_linksDAO.insertAll(db, new List<Dms_links> { new Dms_links { path = "b.pdf" }, new Dms_links { path = "c.pdf" } }, null, 2));

            Dms_links link = Dms_linksDAO.getItem(db, new Dms_links_pkey(1));
            Assert.Equal(2979, link.document_id);
            Assert.Equal(when, link.link_date);
            Assert.True(link.deleted);
            Assert.Equal("anna", link.user);
            // A d_time that was never set reads back as null.
            Assert.Null(link.d_time);

            link.path = "doc/a2.pdf";
            Assert.Equal(1, Dms_linksDAO.update(db, link));
            // The limit of 2 returns links 1 and 2, the first with its updated path.
            Assert.Equal(new[] { "doc/a2.pdf", "b.pdf" }, Dms_linksDAO.getList(db, new SKSqlOptions { sqlQueryLimit = 2 }).Select(l => l.path));
            Assert.Equal(1, Dms_linksDAO.delete(db, link));
            Assert.Equal(4, Dms_linksDAO.getNextId(db));
        }
    }
}
