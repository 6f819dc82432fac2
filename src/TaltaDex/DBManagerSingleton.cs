/*
 * Keeps one process-wide dictionary of SKDBManagerBase objects by key. Instance creates the object
 * lazily with double-checked locking on syncRoot, and the volatile field makes the finished
 * instance visible to other threads. The get and set methods read, add, replace or remove entries.
 */
using System;
using System.Collections.Generic;

namespace TaltaDex
{
	/**
	 * Singleton per accedere alla gestione del database
	 * */
	public class DBManagerSingleton
	{
		private static volatile DBManagerSingleton instance;
		private static Object syncRoot = new Object();
		private Dictionary<string, SKDBManagerBase> dict;

		public static DBManagerSingleton Instance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new DBManagerSingleton();
					}
				}

				return instance;
			}
		}

		public DBManagerSingleton()
		{
			dict = new Dictionary<string, SKDBManagerBase>();
		}

		public SKDBManagerBase getDbManager(string key)
		{
			if (dict.ContainsKey(key)) {
				return dict[key];
			}
			return null;
		}

		public SKDBManagerBase getDbManagerForDb(string fileName)
		{
			if (fileName != null && fileName.Length > 0) {
				foreach (KeyValuePair<string, SKDBManagerBase> value in dict) {
					if (value.Key.Equals(fileName)) {
						return value.Value;
					}
				}
			}
			return null;
		}

		public void setDbManager(string key, SKDBManagerBase value)
		{
			// Passing null removes the key instead of storing a null value.
			if (value == null) {
				dict.Remove(key);
			}
			else {
				SKLog.info("Aggiungo un DbManager al dizionario.");
				dict[key] = value;
			}
		}
	}
}
