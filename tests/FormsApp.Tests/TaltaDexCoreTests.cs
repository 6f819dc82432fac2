/*
 * These tests cover several TaltaDex helpers: localized string lookup and its fallbacks, the
 * properties table saved to an XML file and reloaded from it, concurrent property writes during
 * saves, parsing of store-locator notification parameters, culture-independent SQL literals, and
 * aspect-fit sizing with MD5 hex output. SKLocalization.Instance and the SKProperties table are
 * shared static state. Each properties test therefore calls PropertiesFile.Use with its own
 * temporary path before any read or write.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using TaltaDex;
using TaltaDex.Helpers;
using Xunit;

namespace FormsApp.Tests
{
    public class TaltaDexCoreTests
    {
        // Reaches the protected path setter, so the properties table is read again from a file.
        class PropertiesFile : SKProperties
        {
            public static void Use(string path) { setXmlFilePath(path); }
        }

        [Fact]
        public void Localization_LoadsEmbeddedItalianStrings_AndFallsBackToTheKey()
        {
            // Builds the shared instance that SKLocalization.Instance returns, with "it" as both
            // the only listed locale and the current one.
            SKLocalization.initSharedInstance(null, new string[] { "it" }, "it", false, true);
            var loc = SKLocalization.Instance;

            Assert.Equal("it", loc.currentLocale);
            Assert.Equal("Errore", loc.localizedString("alert.error"));
            Assert.Equal("Chiudi", loc.localizedString("alert.close"));
            Assert.Equal("Condividi", loc.localizedString("Share"));
            // A key with no translation comes back unchanged.
            Assert.Equal("alert.missing", loc.localizedString("alert.missing"));
            // When a default is passed, a missing key yields that default instead of the key.
            Assert.Equal("Predefinito", loc.localizedString("no.such.key", "Predefinito"));
        }

        [Fact]
        public void Properties_SurviveAReloadFromDisk()
        {
            // A fresh GUID-named directory keeps a file left over from an earlier run from
            // supplying the values checked below.
            string dir = Path.Combine(Path.GetTempPath(), "taltadex-props-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "appProps.xml");
            var date = new DateTime(2020, 3, 5, 14, 7, 9);

            PropertiesFile.Use(file);
            Assert.True(SKProperties.SetValue("TokenString", "abc", null, true));
            SKProperties.SetInt("Count", 42);
            SKProperties.SetDate("Last", date, null, true);

            // Switching to a file that does not exist yet must give an empty table, which proves
            // the later reads come from disk rather than memory.
            PropertiesFile.Use(Path.Combine(dir, "other.xml"));
            Assert.Null(SKProperties.GetValue("TokenString"));

            // Pointing back at the first file reloads the three values written above.
            PropertiesFile.Use(file);
            Assert.Equal("abc", SKProperties.GetValue("TokenString"));
            Assert.Equal(42, SKProperties.GetInt("Count"));
            Assert.Equal(date, SKProperties.GetDate("Last"));
            // Writing after a reload replaces the loaded value.
            Assert.True(SKProperties.SetValue("TokenString", "def", null, true));
            Assert.Equal("def", SKProperties.GetValue("TokenString"));
        }

        [Fact]
        public void Properties_SetOnOneThread_WhileAnotherSavesAndReads()
        {
            // A unique file per run keeps this test's keys apart from the reload test.
            PropertiesFile.Use(Path.Combine(Path.GetTempPath(), "taltadex-props-" + Guid.NewGuid().ToString("N") + ".xml"));
            Assert.True(SKProperties.SetValue("Start", "1"));
            // 5000 writes run on a pool thread while the loop below keeps saving and reading.
            // Every save must succeed and the key set first must stay readable.
            var writer = Task.Run(() => { for (int i = 0; i < 5000; i++) Assert.True(SKProperties.SetValue("Key" + i, "v" + i)); });
            while (!writer.IsCompleted)
            {
                Assert.True(SKProperties.SaveChanges());
                Assert.Equal("1", SKProperties.GetValue("Start"));
            }
            writer.Wait();
            // After Wait, the last key written shows that no write was lost.
            Assert.Equal("v4999", SKProperties.GetValue("Key4999"));
        }

        [Fact]
        public void StoreLocatorNotification_ParsesItsParameters()
        {
            // The dash-separated parameters give the type prefix, category "3", subcategory
            // "MITTO" and numeric id 3.
            var n = new SKStoreLocatorNotification("Evento", "Com_partner_event-3-MITTO-3");
            Assert.Equal(SKStoreLocatorNotificationType.Event, n.type);
            Assert.Equal("3", n.category);
            Assert.Equal("MITTO", n.subcategory);
            Assert.Equal(3, n.objectIntegerId);

            // The non-numeric id "x" still parses, but objectIntegerId becomes 0.
            Assert.True(n.parseParams("Com_partner_shop-1-A-x"));
            Assert.Equal(SKStoreLocatorNotificationType.Shop, n.type);
            Assert.Equal(0, n.objectIntegerId);

            // With only three parts, parsing fails and the notification is reset to Unknown with
            // an empty objectId.
            Assert.False(n.parseParams("Com_partner_event-3-3"));
            Assert.Equal(SKStoreLocatorNotificationType.Unknown, n.type);
            Assert.Equal("", n.objectId);
        }

        [Fact]
        public void Utils_SqlLiterals_AreInvariantAndQuoted()
        {
            // The culture is restored in finally so later tests run under the original culture.
            var saved = CultureInfo.CurrentCulture;
            try
            {
                // A device culture with another decimal mark and calendar must not change the SQL.
                CultureInfo.CurrentCulture = new CultureInfo("th-TH");
                var date = new DateTime(2020, 3, 5, 14, 7, 9);

                // A single quote is escaped by doubling it.
                Assert.Equal("l''albero", SKUtils.stringToSql("l'albero"));
                Assert.Equal("''", SKUtils.stringToQuotedSql(null));
                // The second argument turns null into the SQL null literal instead of an empty
                // quoted string.
                Assert.Equal("null", SKUtils.stringToQuotedSql(null, true));
                Assert.Equal("'a''b'", SKUtils.stringToQuotedSql("a'b"));
                // A null LIKE pattern becomes '%', which matches any value.
                Assert.Equal("'%'", SKUtils.stringToQuotedLikeSql(null));
                // A TimeSpan is written as whole milliseconds: 1.5 s becomes 1500.
                Assert.Equal("'1500'", SKUtils.stringToSql(TimeSpan.FromSeconds(1.5)));
                Assert.Equal("1", SKUtils.booleanToSql(true));
                Assert.Equal("null", SKUtils.booleanToSql((bool?)null));
                Assert.Equal("1.5", SKUtils.doubleToSql(1.5));
                // The year stays 2020 under th-TH.
                Assert.Equal("'2020-03-05 14:07:09'", SKUtils.dateTimeToSQL(date));
                Assert.Equal("'2020-03-05'", SKUtils.dateToSQL(date));
                Assert.Equal("'14:07'", SKUtils.hourToSQL(date));
                Assert.Equal("null", SKUtils.dateTimeToSQL(null));
            }
            finally
            {
                CultureInfo.CurrentCulture = saved;
            }
        }

        [Fact]
        public void Utils_AspectFitAndMd5()
        {
            // Images are shrunk to fit, never enlarged, keeping their proportions.
            Assert.Equal(new System.Drawing.Size(100, 50), SKUtils.AspectFit(new System.Drawing.Size(400, 200), new System.Drawing.Size(100, 100)));
            // A size already inside the box comes back unchanged.
            Assert.Equal(new System.Drawing.Size(40, 20), SKUtils.AspectFit(new System.Drawing.Size(40, 20), new System.Drawing.Size(100, 100)));
            // 100x200 into 100x100 scales by min(1, 0.5) = 0.5, giving 50x100.
            Assert.Equal(new System.Drawing.SizeF(50, 100), SKUtils.AspectFitF(new System.Drawing.SizeF(100, 200), new System.Drawing.SizeF(100, 100)));
            // With the third argument true, the smaller 10x20 is scaled up by 5 to fill the box.
            Assert.Equal(new System.Drawing.SizeF(50, 100), SKUtils.AspectFitF(new System.Drawing.SizeF(10, 20), new System.Drawing.SizeF(100, 100), true));

            // The cache of API answers is named by it.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", SKUtils.md5("abc"));
            // By default the hex is uppercase; passing true gives lowercase.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", SKUtils.md5("abc", true));
        }
    }
}
