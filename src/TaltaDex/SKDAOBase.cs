using System;
using System.Collections.Generic;
using System.Data.Common;

namespace TaltaDex
{
	public interface SKDAOInterface
	{
	}

	/// <summary>
	/// Runs a DAO's select and turns the rows into beans of the prototype's class.
	/// </summary>
	public class SKDAOBase : SKDAOInterface
	{
		public SKDAOBase()
		{
		}

		/// <summary>
		/// Fills the given bean from the first row and returns it; null when there is no row.
		/// </summary>
		public static SKBeanInterface getGenericItem(SKDBManagerInterface conn, SKBeanInterface bean, string sql)
		{
			List<SKBeanInterface> list = readBeans(conn, bean, sql, true);
			return list.Count > 0 ? list[0] : null;
		}

		/// <summary>
		/// One new bean of the prototype's class for each row.
		/// </summary>
		public static List<SKBeanInterface> getGenericList(SKDBManagerInterface conn, SKBeanInterface bean, string sql)
		{
			return readBeans(conn, bean, sql, false);
		}

		private static List<SKBeanInterface> readBeans(SKDBManagerInterface conn, SKBeanInterface proto, string sql, bool firstOnly)
		{
			List<SKBeanInterface> list = new List<SKBeanInterface>();
			using (DbCommand cmd = conn.getSysConn().CreateCommand())
			{
				cmd.CommandText = sql;
				using (DbDataReader rs = new SKDataReader(cmd.ExecuteReader()))
				{
					while (rs.Read())
					{
						SKBeanInterface bean = firstOnly ? proto : (SKBeanInterface)Activator.CreateInstance(proto.GetType());
						// i valori per colonna servono prima di setFields (vedi Cms_page)
						if (bean is SKDictionaryBean)
						{
							((SKDictionaryBean)bean).setValues(rs);
						}
						bean.setFields(rs);
						list.Add(bean);
						if (firstOnly)
						{
							break;
						}
					}
				}
			}
			return list;
		}
	}
}
