using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
namespace TaltaDex
{
	/// <summary>
	/// Classe TaltaDex.Cms_page_templateDAO de acesso ao banco de dados tabela [cms_page_template]
	/// </summary>
	public class Cms_page_templateDAO : SKDAOBase, SKDAOInterface
	{
		/// <summary>
		/// Retorna SQL para criacao da tabela na base de dados para uso [cms_page_template] 
		/// </summary>
		/// <returns> 
		/// string SQL para criação tabela: 
		/// create table cms_page_template (
		/// id integer primary key not null, -- Id/id
		/// title character varying, -- Title/title
		/// code character varying, -- Code/code
		/// keyed boolean, -- Chave editavel/keyed
		/// html_template character varying, -- Html template/html_template
		/// lang_id character varying, -- Lang_id/lang_id
		/// event_enable boolean)-- Usa Eventos/event_enable
		/// </returns>
		 public static string getTableCreateString(string tableName = null)
		{
			// Only null falls back to "cms_page_template"; any other name is pasted in as given.
			if(tableName == null)
			    tableName = "cms_page_template";
			
			// insertAll writes by position with no column list, so its selects must follow this
			// column order.
			return @"
 create table " + tableName + @" (
id integer primary key not null
, title character varying
, code character varying
, keyed boolean
, html_template character varying
, lang_id character varying
, event_enable boolean
)";
		}
		/// <summary>
		/// Retorna a string select básico a ser utilizada na classe.
		/// Retorna a string básica para select de acordo com os parametros informados
		/// Para utilização interna no DAO.
		/// </summary>
		/// <param name = "sqlOptions">
		/// SKSqlOptions sqlOptions: selectString
		/// 	- filtros [fd:campo] - para uso de campos da tabela primaria
		/// 	- filtros [tb:nome] - para uso de campos de tabelas externas nos filtros  
		/// </param>
		/// <returns> 
		/// string SQL: Select utilizado no getList em branco <code> 
		/// select 
		///  tbl.id as id
		/// , tbl.title as title
		/// , tbl.code as code
		/// , tbl.keyed as keyed
		/// , tbl.html_template as html_template
		/// , tbl.lang_id as lang_id
		/// , tbl.event_enable as event_enable
		///  from cms_page_template tbl
		///  where 1=1
		/// </code>
		/// </returns>
		public static string getTableSelectString(SKSqlOptions sqlOptions)
		{
			// Every column comes from cms_page_template. "where 1=1" lets caller filters start
			// with "and".
			string selectString = @"
 select 
 tbl.id as id
, tbl.title as title
, tbl.code as code
, tbl.keyed as keyed
, tbl.html_template as html_template
, tbl.lang_id as lang_id
, tbl.event_enable as event_enable
 from cms_page_template tbl
 where 1=1";
			// sqlFilter, sqlGroupBy and sqlOrderBy must not be null, since each is trimmed. The
			// filter is appended verbatim, so it has to begin with "and" or "or".
			if(!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlFilter;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				// "[fd:code] = 'home'" becomes "code = 'home'"; the closing bracket is optional
				// and no alias is added.
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\n" + filtro;
			}
			if(!sqlOptions.sqlGroupBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlGroupBy;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\ngroup by " + filtro;
			}
			if(!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlOrderBy;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\norder by " + filtro;
			} else {
				// With no explicit order, rows come back by primary key.
				selectString = selectString + "\norder by tbl.id";
			}
			return selectString;
		}
		
		
		/// <summary>
		/// title, html_template and lang_id come from cms_page_template_translation when the joined
		/// row holds a non-null value, and from cms_page_template otherwise. code, keyed and
		/// event_enable always come from the base table. Unlike the menu version, lang_id switches
		/// too, so a row reports the translation's language when one was joined.
		/// </summary>
		public static string getTableTranslatedSelectString(SKSqlOptions sqlOptions, string lang_id)
		{
			// The language test sits in the ON clause so a template with no translation in that
			// language still comes back, showing its base values. Single quotes in lang_id are
			// doubled: "it's" becomes 'it''s'.
			string selectString = @"
 select 
 tbl.id as id
, case when cptt.title is null then tbl.title else cptt.title end as title
, tbl.code as code
, tbl.keyed as keyed
, case when cptt.html_template is null then tbl.html_template else cptt.html_template end as html_template
, case when cptt.lang_id is null then tbl.lang_id else cptt.lang_id end as lang_id
, tbl.event_enable as event_enable
 from cms_page_template tbl
 left join cms_page_template_translation cptt on cptt.cms_page_template_id = tbl.id AND cptt.lang_id = " + "'" + (lang_id ?? "").Replace("'", "''") + @"'
 where 1=1";
			if(!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlFilter;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				// Maps the translation placeholder to "cptt.", e.g.
				// "[tb:cms_page_template_translation]lang_id" becomes "cptt.lang_id".
				filtro = filtro.Replace("[tb:cms_page_template_translation]", "cptt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\n" + filtro;
			}
			if(!sqlOptions.sqlGroupBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlGroupBy;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				filtro = filtro.Replace("[tb:cms_page_template_translation]", "cptt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\ngroup by " + filtro;
			}
			if(!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlOrderBy;
				filtro = filtro.Replace("[tb:cms_page_template]", "tbl." );
				filtro = filtro.Replace("[tb:cms_page_template_translation]", "cptt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\norder by " + filtro;
			} else {
				selectString = selectString + "\norder by tbl.id";
			}
			return selectString;
		}
		/// <summary>
		/// Função get de acesso a tabela [cms_page_template]
		/// 
		/// Utilizar este metodo para trazer um objeto da tabela [cms_page_template] e que será utilizado
		/// em outros processos como update e delete
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		/// <returns>
		///Bean Cms_page_template - Retorna um bean do Cms_page_template 
		///</returns>
		public static Cms_page_template getItem(SKDBManagerInterface conn, Cms_page_template_pkey table)
		{
		   // Only the integer primary key from the pkey object selects the row.
		   string selectString = getTableSelectString(new SKSqlOptions(){ sqlFilter = "\n and tbl.id = " + table.id.ToString() });
		   return (Cms_page_template)SKDAOBase.getGenericItem(conn, new Cms_page_template(), selectString);
		}
		/// <summary>
		/// Função de acesso que busca uma lista de objetos conforme parametros.
		/// 
		/// Utilizar este metodo para trazer a lista dos objetos que estão no banco de dados passando filtros
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="SKSqlOptions sqlOptions"> define opçoes para retorno do select do [cms_page_template]  
		/// string sqlFilter = "" - 
		///								Para utilização de campos da tabela utilizar sempre [fd:NomeCampo] mesmo da tabela cms_page_template
		///								Para utilização de campos de tabelas externas utilizar sempre [tb:NomeTabela]
		///								utilizar sempre este padrão para montar o select pois os replaces serão feitos no DAO.</param>
		/// <returns>
		///List<Cms_page_template> Lista de Beans
		///</returns>
		public static List<Cms_page_template> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
		{
		   string selectString = getTableSelectString(sqlOptions);
		   // Each element is cast back to Cms_page_template; any other element type would throw
		   // InvalidCastException.
		   return SKDAOBase.getGenericList(conn, new Cms_page_template(), selectString).ConvertAll<Cms_page_template>(x=>(Cms_page_template)x);
		}
		/// <summary>
		/// Método de acesso a tabela [cms_page_template]
		/// 
		/// Utilizar este metodo para deletar do banco de dados uma linha da tabela [cms_page_template]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_page_template table"> objeto do tipo Bean a ser removido  
		/// 
		/// O delete é realizado utilizando a PK (chave primaria) da tabela passada como parametro para o metodo
		///</param>
		/// <returns>
		///int - Retorna linhas afetadas 
		///</returns>
		public static int delete(SKDBManagerInterface conn, Cms_page_template table)
		{
		   // Deletes by id alone, in the table named by the bean's getTableName.
		   string deleteString = @"delete from " + table.getTableName() + @"
 where 1=1
 and id = " + table.id.ToString();
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de acesso para [cms_page_template]
		/// 
		/// Utilizar este metodo para inserir no banco de dados uma linha da tabela [cms_page_template]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_page_template bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// 
		/// O insert é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int - linhas afetadas 
		///</returns>
		public static int insert(SKDBManagerInterface conn, Cms_page_template table)
		{
		   // Columns and values are paired by position. html_template passes through stringToSql
		   // like the other strings and is wrapped in quotes here.
		   string insertString = @"
 insert into " + table.getTableName() + @"
(
id
, title
, code
, keyed
, html_template
, lang_id
, event_enable
)
 values (
  " + table.id.ToString() + @"
,   '" + SKUtils.stringToSql(table.title) + @"'
,   '" + SKUtils.stringToSql(table.code) + @"'
,   " + SKUtils.booleanToSql(table.keyed) + @"
,   '" + SKUtils.stringToSql(table.html_template) + @"'
,   '" + SKUtils.stringToSql(table.lang_id) + @"'
,   " + SKUtils.booleanToSql(table.event_enable) + @"
)";
		  return conn.executeUpdate(insertString);
		}
		/// <summary>
		/// Método de acesso para [cms_page_template]
		/// 
		/// Utilizar este metodo para atualizar uma linha da tabela [cms_page_template] no banco de dados
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_page_template bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// O update é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int linhas afetadas
		///</returns>
		public static int update(SKDBManagerInterface conn, Cms_page_template table)
		{
		   // id is set to itself and used in the where clause, so the row's key never changes.
		   string updateString = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString() + @"
, title =  '" + SKUtils.stringToSql(table.title) + @"'
, code =  '" + SKUtils.stringToSql(table.code) + @"'
, keyed =  " + SKUtils.booleanToSql(table.keyed) + @"
, html_template =  '" + SKUtils.stringToSql(table.html_template) + @"'
, lang_id =  '" + SKUtils.stringToSql(table.lang_id) + @"'
, event_enable =  " + SKUtils.booleanToSql(table.event_enable) + @"
 where 1=1
 and id = " + table.id.ToString();
		  return conn.executeUpdate(updateString);
		}
		/// <summary>
		/// Método de utilidade para delete de todos os registros tabela [cms_page_template]  
		/// deleteAll()
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_page_template
		/// ATENÇÃO será deletado todos os registros da tabela, utilizar com cuidado.  
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="string tableName = null"> configura nova tabela 
		///</param>
		/// <returns>
		///int - linhas afetadas 
		///</returns>
		public static int deleteAll(SKDBManagerInterface conn, string tableName = null)
		{
			if(tableName == null)
			    tableName = "cms_page_template";
			
		   // Removes every row of the named table while keeping the table.
		   string deleteString = @"delete from " +  tableName + @"
 where 1=1";
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de utilidade que faz o drop/delete da tabela [cms_page_template]  
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_page_template
		/// ATENÇÃO será deletado todos os registros da tabela, utilizar com cuidado.  
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="string tableName = null"> configura nova tabela 
		///</param>
		/// <returns>
		///int - sucesso 
		///</returns>
		public static int deleteTable(SKDBManagerInterface conn, string tableName = null)
		{
			if(tableName == null)
			    tableName = "cms_page_template";
			
		   // Drops the table definition, not only its rows.
		   string deleteString = @"DROP TABLE " +  tableName + ";";
		   return conn.executeUpdate(deleteString);
		}
		
		/// <summary>
		/// Insere todos os registro recebidos  
		/// insertAll(SKDBManagerInterface conn, List bean)
		/// 
		/// Utilizar este metodo para inserir todos os registros de uma lista na tabela Cms_page_template
		/// ATENÇÃO será Inserido todos os registros da lista, utilizar com cuidado. 
		/// As pks dos itens são regeradas a partir de startIndex.
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="List itemList"> Lista de itens para inserção 
		///</param>
		///<param name="string tableName = null"> configura nova tabela 
		///</param>
		/// <returns>
		///int - linhas afetadas 
		///</returns>
		public static int insertAll(SKDBManagerInterface conn, List<Cms_page_template> itemList, string tableName = null, int startIndex = 1)
		{
			// Every item's id is overwritten with startIndex + position, on the caller's objects.
			// An empty list sends nothing and returns 0.
			if(tableName == null)
			    tableName = "cms_page_template";
		
			StringBuilder stringBuilder = new StringBuilder();
			
			int count = 0;
			int rows = 0;
			foreach(Cms_page_template c in itemList)
			{
				//nova pk
				c.id = startIndex + count;
				
				// A new INSERT begins at positions 0, 500, 1000 and so on, after the previous
				// batch is sent. For example, 600 items with startIndex 1 give ids 1–500 and
				// 501–600.
				if(count % 500 == 0)
				{
					if(stringBuilder.Length > 0)
					{
						string sql = stringBuilder.ToString();
						rows += conn.executeUpdate(sql); 
						stringBuilder.Clear();
					}
					//quebra a cada 500 registros, para nao quebrar em banco mais restritivos na clausula union
					stringBuilder.AppendFormat("INSERT INTO {0} \n select ", tableName);
					// The INSERT has no column list, so these values fill columns by position.
					stringBuilder.AppendFormat("{0} as id, ", c.id);
					stringBuilder.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0} as code, ", SKUtils.stringToQuotedSql(c.code, false));
					stringBuilder.AppendFormat("{0} as keyed, ", SKUtils.booleanToSql(c.keyed));
					stringBuilder.AppendFormat("{0} as html_template, ", SKUtils.stringToQuotedSql(c.html_template, false));
					stringBuilder.AppendFormat("{0} as lang_id, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0} as event_enable\n ", SKUtils.booleanToSql(c.event_enable));
				}
				else
				{
					
					// Later rows follow the first select's field order. "union" drops duplicates,
					// but distinct ids keep every row.
					stringBuilder.Append("union select ");
					stringBuilder.AppendFormat("{0}, ", c.id);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.code, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.booleanToSql(c.keyed));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.html_template, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0}\n ", SKUtils.booleanToSql(c.event_enable));
				}
				
				count++;
			}
			//insert dos ultimos registros
			if(stringBuilder.Length > 0)
			{
				// Sends the batch left in the builder, which the loop never flushes itself.
				string sql = stringBuilder.ToString();
				rows += conn.executeUpdate(sql); 
				stringBuilder.Clear();
			}
			
			return rows;
		}
		/// <summary>
		/// Coleta a próxima PK da tabela [cms_page_template] 
		/// 
		/// Utilizar este metodo para saber qual a próxima pk em numerico da tabela Cms_page_template
		/// Função criada para utilização em replicações e sqlite onde o autoincrement nao funciona em inserts.  
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="string tableName = null"> configura nova tabela 
		///</param>
		/// <returns>
		///int - codigo pk gerado 
		///</returns>
		public static int getNextId(SKDBManagerInterface conn, string tableName = null)
		{
			if(tableName == null)
			    tableName = "cms_page_template";
			
			int retorno = 0;
			// COALESCE makes an empty table report 0, so 1 is returned. A highest id of 41 gives
			// 42.
			string sqlPKFilter = " select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
			
			DbCommand sql = conn.getSysConn().CreateCommand();
			sql.CommandText = sqlPKFilter;
			
			DbDataReader sqlResult = sql.ExecuteReader();
			if(sqlResult.Read())
			{
			    retorno = SKUtils.getDBInteger(sqlResult, "ultimo", retorno);
			}
			sqlResult.Close();
			sqlResult = null;
			sql.Dispose();
			
			//gera proxima pk
			if(retorno <= 0) {
				// A zero or negative maximum both give 1.
				return 1;
			}
			return retorno + 1;
			
		}
		
		/// <summary>
		/// Builds its own SKSqlOptions, so nothing the caller holds is changed. The id filter comes
		/// first and the language clause follows. Placeholders become "cptt." inside
		/// getTableTranslatedSelectString. With lang_id null or empty, only the id filter applies.
		/// </summary>
		public static Cms_page_template getTranslatedItem(SKDBManagerInterface conn, Cms_page_template_pkey table, string lang_id)
		{
			SKSqlOptions sqlOptions = new SKSqlOptions();
			sqlOptions.sqlFilter = "\n and tbl.id = " + table.id.ToString();

			if (!string.IsNullOrEmpty(lang_id))
			{
				// The parentheses keep these "or" terms from combining with the preceding "and
				// tbl.id" condition.
				sqlOptions.sqlFilter = sqlOptions.sqlFilter + "\n and ([tb:cms_page_template_translation]lang_id = " + "'" + lang_id.Replace("'", "''") + @"'
 or tbl.lang_id = " + "'" + lang_id.Replace("'", "''") + @"'
 or [tb:cms_page_template_translation]lang_id is null)";
			}

			string selectString = getTableTranslatedSelectString(sqlOptions, lang_id);
			// The result is cast to Cms_page_template; the same prototype type is passed in.
			return (Cms_page_template)SKDAOBase.getGenericItem(conn, new Cms_page_template(), selectString);
		}
		
 
	}
}
