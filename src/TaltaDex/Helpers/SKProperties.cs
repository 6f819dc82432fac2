using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Data;
using TaltaDex;

namespace TaltaDex.Helpers
{
    /// <summary>
    /// Helper class used for storing key-value pairs in local storage and permit 
    /// reading/writing operation on an xml file, functions are thread safe
    /// </summary>
    public class SKProperties
    {
        /// <summary>
        /// Shared by every caller for the life of the process, and loaded lazily by initDataTable
        /// on first use.
        /// </summary>
        private static DataSet dataSet = null;
        private static DataTable dataTable = null;

        private static string filePath = null;

        public static bool UseAlternateFolder
        {
            set;
            get;
        } = false;
        
        /// <summary>
        /// Changing to a different path drops the cached table so that the next access reloads from
        /// the new file. The dataset is kept, but initDataTable only rebuilds when both are set.
        /// </summary>
        protected static void setXmlFilePath(string xmlPath)
        {
            if (filePath == null || !filePath.Equals(xmlPath))
            {
                filePath = xmlPath;
                dataTable = null;
            }
        }

        protected static void autoInitFilePath()
        {
            // With UseAlternateFolder false the file is appProps.xml under DocumentsPath, and with
            // true it is under ApplicationSupportPath. Set the flag before the first read or
            // write, because a loaded table is not reloaded when it changes.
            setXmlFilePath(SKFSUtils.AppendPathComponent(UseAlternateFolder == false ? SKCostants.DocumentsPath : SKCostants.ApplicationSupportPath, "appProps.xml"));
        }

        private static XmlSerializer ser = new XmlSerializer(typeof(System.Data.DataSet));

        /// <summary>
        /// Merges the "appDataTable" table from the reader into the loaded table. Rows with an
        /// existing key replace the stored values through the primary key. The reader is closed
        /// only when deserialization succeeds.
        /// </summary>
        protected static bool addFromXmlStreamReader(TextReader reader)
        {
            if (reader != null)
            {
                var ds = (System.Data.DataSet)ser.Deserialize(reader);
                DataTable tmpTable = ds.Tables["appDataTable"];
                lock (ser)
                {
                    dataTable.Merge(tmpTable);
                }
                reader.Close();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The stored properties are loaded before merging, so the merged rows join what is already
        /// on disk. Any deserialization failure returns false.
        /// </summary>
        public static bool addFromXmlStream(Stream stream)
        {
            if (stream == null || !initDataTable())
            {
                return false;
            }
            try
            {
                SKLog.debug("[SKProperties] Adding xml from stream");
                return SKProperties.addFromXmlStreamReader(new StreamReader(stream));
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// A missing file returns false without touching the table. The merged rows stay in memory
        /// until SaveChanges is called.
        /// </summary>
        public static bool addFromXmlFilePath(string xmlPath)
        {
            if (xmlPath == null || !initDataTable())
            {
                return false;
            }
            try
            {
                SKLog.debug("[SKProperties] Adding xml from file: " + xmlPath);
                if (SKFSUtils.FileExistsAtPath(xmlPath))
                {
                    using (StreamReader reader = new StreamReader(xmlPath))
                    {
                        return addFromXmlStreamReader(reader);
                    }
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Returns true once both the dataset and the table are set. Otherwise it loads the XML
        /// file, or builds an empty table with a unique "key" primary key and "value" and
        /// "description" columns.
        /// </summary>
        private static bool initDataTable()
        {
            // Return true if already initialized
            if (dataSet != null && dataTable != null)
            {
                return true;
            }
            // try to auto init file path
            if (filePath == null)
            {
                autoInitFilePath();
                // check if file path has been set
                if (filePath == null)
                {
                    return false;
                }
            }
            try
            {
                // Lock xml serializer, then create DataTable, create columns
                // and add the before table to the dataset for serialization
                lock (ser)
                {
                    // First try to read existing xml file
                    if (SKFSUtils.FileExistsAtPath(filePath))
                    {
                        // The table name "appDataTable" must match the one written by SaveChanges.
                        // A file without it leaves dataTable null, and the call then reports
                        // success.
                        using TextReader reader = new StreamReader(filePath);
                        dataSet = (DataSet)ser.Deserialize(reader);
                        dataTable = dataSet.Tables["appDataTable"];
                        reader.Close();
                    }
                    else
                    {
                        dataSet = new DataSet("appDataSet");
                        dataTable = new DataTable("appDataTable");
                        // add columns
                        DataColumn keyCol = new DataColumn("key", typeof(string));
                        keyCol.Unique = true;
                        DataColumn valueColumn = new DataColumn("value", typeof(string));
                        DataColumn descriptionColumn = new DataColumn("description", typeof(string));
                        dataTable.Columns.Add(keyCol);
                        dataTable.Columns.Add(valueColumn);
                        dataTable.Columns.Add(descriptionColumn);
                        DataColumn[] keys = new DataColumn[1];
                        keys[0] = dataTable.Columns["key"];
                        dataTable.PrimaryKey = keys;
                        dataSet.Tables.Add(dataTable);
                    }
                }
            }
            catch (Exception e)
            {
                // A corrupt file is deleted so that the next call starts from an empty table
                // instead of failing forever. Other exceptions, such as IO errors, keep the file.
                if (e is DataException)
                {
                    // Data is corrupt, delete file
                    SKFSUtils.DeleteFileAtPath(filePath);
                }
                if (e is System.Xml.XmlException)
                {
                    // Data is corrupt, delete file on disk
                    SKFSUtils.DeleteFileAtPath(filePath);
                }
                return false;
            }
            return true;
		}

        private static DataRow GetRow(string key)
        {
            // Find relies on the primary key set when the table is created. Looking up a null key
            // will throw.
            return dataTable.Rows.Find(key);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value.</param>
        public static string GetValue(string key, string defaultValue = null)
        {
            if (!initDataTable())
            {
                return defaultValue;
            }
            lock (ser)
            {
                DataRow row = GetRow(key);
                if (row != null)
                {
                    // Column 1 is "value". Column 0 is the key and column 2 is the description.
                    return (string)row[1];
                }
            }
            return defaultValue;
        }
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <returns><c>true</c>, if value was set, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        /// <param name="description">Description.</param>
        /// <param name="save">If set to <c>true</c> save.</param>
        public static bool SetValue(string key, string value, string description = null, bool save = false)
        {
            // A null value deletes an existing row, and does nothing for a missing key. Without
            // save the change stays only in memory.
            if (key == null || !initDataTable())
            {
                return false;
            }
            try
            {
                lock (ser)
                {
                    DataRow row = GetRow(key);
                    bool insertedRow = false;
                    if (row == null)
                    {
                        row = dataTable.NewRow();
                        insertedRow = true;
                    }
                    if (value != null)
                    {
                        row[0] = key;
                        row[1] = value;
                        if (description == null)
                        {
                            // An empty string is stored instead of null, so every row written here has
                            // a non-null description.
                            description = "";
                        }
                        row[2] = description;
                        if (insertedRow)
                        {
                            dataTable.Rows.Add(row);
                        }
                    }
                    // Remove if value and description are nil
                    else if (!insertedRow)
                    {
                        // Unless save is true, a removed row reappears after restart.
                        dataTable.Rows.Remove(row);
                    }
                    // Should save?
                    if (save)
                    {
                        return SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                SKLog.error("[SKProperties] SetStoredValue error: " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <returns>The date.</returns>
        /// <param name="key">Key.</param>
        public static DateTime? GetDate(string key)
        {
            if (!initDataTable())
            {
                return null;
            }
            // Dates are stored as "yyyy-MM-dd HH:mm:ss", for example "2020-03-05 14:07:09". A
            // value in another format makes ParseExact throw, and nothing here catches it.
            string text = SKProperties.GetValue(key);
            if (text != null)
            {
                return DateTime.ParseExact(text, "yyyy-MM-dd HH:mm:ss", null);
            }
            return null;
        }

        /// <summary>
        /// Sets the date.
        /// </summary>
        /// <returns><c>true</c>, if date was set, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        /// <param name="description">Description.</param>
        /// <param name="save">If set to <c>true</c> save.</param>
        public static bool SetDate(string key, DateTime? value, string description = null, bool save = false)
        {
            string text = null;
            if (value != null)
            {
                // Must match the format GetDate parses. Seconds are kept and fractions of a second
                // are dropped.
                text = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            return SetValue(key, text, description, save);
        }

        /// <summary>
        /// Gets the int.
        /// </summary>
        /// <returns>The int.</returns>
        /// <param name="key">Key.</param>
        /// <param name="defaultValue">Default value.</param>
        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!initDataTable())
            {
                return defaultValue;
            }
            try
            {
                // Convert string to int
                string text = SKProperties.GetValue(key);
                if (text != null)
                {
                    // Non-numeric or out-of-range text falls back to defaultValue through the
                    // catch below.
                    return Convert.ToInt32(text);
                }
            }
            catch (Exception e)
            {
            }
            return defaultValue;
        }

        /// <summary>
        /// Sets the int.
        /// </summary>
        /// <returns><c>true</c>, if int was set, <c>false</c> otherwise.</returns>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        /// <param name="description">Description.</param>
        /// <param name="save">If set to <c>true</c> save.</param>
        public static bool SetInt(string key, int value, string description = null, bool save = false)
        {
            string text = value.ToString();
            return SKProperties.SetValue(key, text, description, save);
        }

        /// <summary>
        /// Saves the changes.
        /// </summary>
        /// <returns><c>true</c>, if changes were saved, <c>false</c> otherwise.</returns>
        public static bool SaveChanges()
        {
            // Writes the whole dataset, overwriting the file, under the same lock used for
            // reading. It is called when SetValue has save true, or directly after a batch of
            // in-memory changes.
            try
            {
                lock (ser)
                {
                    TextWriter writer = new StreamWriter(filePath);
                    ser.Serialize(writer, dataSet);
                    writer.Close();
                }
            }
            catch (Exception e)
            {
                SKLog.error("[SKProperties] Serialize error: " + e.ToString());
                return false;
            }
            return true;
        }
    }
}
