using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
namespace TaltaDex
{
	/// <summary>
	/// Classe TaltaDex.Cms_menuDAO de acesso ao banco de dados tabela [cms_menu]
	/// </summary>
	public class Cms_menuDAO : SKDAOBase, SKDAOInterface
	{
		/// <summary>
		/// Retorna SQL para criacao da tabela na base de dados para uso [cms_menu] 
		/// </summary>
		/// <returns> 
		/// string SQL para criação tabela: 
		/// create table cms_menu (
		/// id integer primary key not null, -- Id/id
		/// title character varying, -- Título/title
		/// description character varying, -- Descrição/description
		/// space_id integer, -- Espaço/space_id
		/// application_id integer, -- Application/application_id
		/// menu_type_key character varying, -- Menu type key/menu_type_key
		/// keyed boolean, -- Chave editavel/keyed
		/// deleted boolean, -- Removido/deleted
		/// icon character varying, -- Icon/icon
		/// level_up integer, -- Level up/level_up
		/// level_order integer, -- Level order/level_order
		/// level_path character varying, -- Level path/level_path
		/// level_row integer, -- Level row/level_row
		/// level_title character varying, -- Level title/level_title
		/// lang_id character varying, -- Idioma/lang_id
		/// ext_code_str character varying, -- Codigo externo/ext_code_str
		/// ext_code_int integer)-- Codigo externo/ext_code_int
		/// </returns>
		 public static string getTableCreateString(string tableName = null)
		{
			// Only null falls back to "cms_menu". Any other value, including a blank one, is
			// pasted into the statement as given.
			if(tableName == null)
			    tableName = "cms_menu";
			
			// insertAll builds an INSERT with no column list, so it fills columns by position.
			// This column order is the one it relies on, so keep both in step when adding a
			// column.
			return @"
 create table " + tableName + @" (
id integer primary key not null
, title character varying
, description character varying
, space_id integer
, application_id integer
, menu_type_key character varying
, keyed boolean
, deleted boolean
, icon character varying
, level_up integer
, level_order integer
, level_path character varying
, level_row integer
, level_title character varying
, lang_id character varying
, ext_code_str character varying
, ext_code_int integer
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
		/// , tbl.description as description
		/// , tbl.space_id as space_id
		/// , tbl.application_id as application_id
		/// , tbl.menu_type_key as menu_type_key
		/// , tbl.keyed as keyed
		/// , tbl.deleted as deleted
		/// , tbl.icon as icon
		/// , tbl.level_up as level_up
		/// , tbl.level_order as level_order
		/// , tbl.level_path as level_path
		/// , tbl.level_row as level_row
		/// , tbl.level_title as level_title
		/// , tbl.lang_id as lang_id
		/// , tbl.ext_code_str as ext_code_str
		/// , tbl.ext_code_int as ext_code_int
		/// , cma.title as app_title
		/// , cma.code as app_code
		///  from cms_menu tbl
		/// left join cms_menu_application cma on cma.id = tbl.application_id
		///  where 1=1
		/// </code>
		/// </returns>
		public static string getTableSelectString(SKSqlOptions sqlOptions)
		{
			// The left join keeps menus whose application_id has no row in cms_menu_application;
			// for those, app_title and app_code come back null. The closing "where 1=1" lets every
			// caller filter begin with "and".
			string selectString = @"
 select 
 tbl.id as id
, tbl.title as title
, tbl.description as description
, tbl.space_id as space_id
, tbl.application_id as application_id
, tbl.menu_type_key as menu_type_key
, tbl.keyed as keyed
, tbl.deleted as deleted
, tbl.icon as icon
, tbl.level_up as level_up
, tbl.level_order as level_order
, tbl.level_path as level_path
, tbl.level_row as level_row
, tbl.level_title as level_title
, tbl.lang_id as lang_id
, tbl.ext_code_str as ext_code_str
, tbl.ext_code_int as ext_code_int
--cms_menu_application
, cma.title as app_title
, cma.code as app_code
 from cms_menu tbl
 left join cms_menu_application cma on cma.id = tbl.application_id
 where 1=1";
			// sqlFilter, sqlGroupBy and sqlOrderBy must not be null, since Trim is called on each.
			// The filter is appended verbatim after "where 1=1", so it has to start with "and" or
			// "or", as getItem's "\n and tbl.id = 5" does.
			if(!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlFilter;
				// The placeholder is replaced by the alias together with its dot, so
				// "[tb:cms_menu]title" becomes "tbl.title".
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				// "[fd:name]" loses its prefix and brackets, and the closing bracket is optional.
				// Both "[fd:level_row] > 2" and "[fd:level_row > 2" become "level_row > 2". The
				// name is left without an alias.
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\n" + filtro;
			}
			// Group by and order by accept the same placeholders as the filter. The keyword is
			// added here, so callers pass only the column list.
			if(!sqlOptions.sqlGroupBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlGroupBy;
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\ngroup by " + filtro;
			}
			if(!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlOrderBy;
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\norder by " + filtro;
			} else {
				// With no explicit order, rows come back by primary key, so repeated calls list
				// menus in the same order.
				selectString = selectString + "\norder by tbl.id";
			}
			return selectString;
		}
		
		/// <summary>
		/// Same shape as getTableSelectString, but title and description come from
		/// cms_menu_translation when the joined row holds a non-null value, and from cms_menu
		/// otherwise. lang_id and every other column always come from cms_menu.
		/// </summary>
		public static string getTableTranslatedSelectString(SKSqlOptions sqlOptions, string lang_id)
		{
			// The language test sits in the ON clause so that a menu with no translation in that
			// language is still returned, with the cmt columns null. Single quotes in lang_id are
			// doubled to keep it inside the literal: "it's" becomes 'it''s'.
			string selectString = @"
 select 
 tbl.id as id
, case when cmt.title is null then tbl.title else cmt.title end as title
, case when cmt.description is null then tbl.description else cmt.description end as description
, tbl.space_id as space_id
, tbl.application_id as application_id
, tbl.menu_type_key as menu_type_key
, tbl.keyed as keyed
, tbl.deleted as deleted
, tbl.icon as icon
, tbl.level_up as level_up
, tbl.level_order as level_order
, tbl.level_path as level_path
, tbl.level_row as level_row
, tbl.level_title as level_title
, tbl.lang_id as lang_id
, tbl.ext_code_str as ext_code_str
, tbl.ext_code_int as ext_code_int
--cms_menu_application
, cma.title as app_title
, cma.code as app_code
 from cms_menu tbl
 left join cms_menu_application cma on cma.id = tbl.application_id
 left join cms_menu_translation cmt on cmt.cms_menu_id = tbl.id AND cmt.lang_id = " + "'" + (lang_id ?? "").Replace("'", "''") + @"'
 where 1=1";
			if(!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlFilter;
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				// Maps the translation placeholder to its alias, so filters, grouping and ordering
				// can reach cmt columns, e.g. "[tb:cms_menu_translation]lang_id".
				filtro = filtro.Replace("[tb:cms_menu_translation]", "cmt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\n" + filtro;
			}
			if(!sqlOptions.sqlGroupBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlGroupBy;
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				filtro = filtro.Replace("[tb:cms_menu_translation]", "cmt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\ngroup by " + filtro;
			}
			if(!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlOrderBy;
				filtro = filtro.Replace("[tb:cms_menu]", "tbl." );
				filtro = filtro.Replace("[tb:cms_menu_translation]", "cmt." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\norder by " + filtro;
			} else {
				selectString = selectString + "\norder by tbl.id";
			}
			return selectString;
		}
		/// <summary>
		/// Função get de acesso a tabela [cms_menu]
		/// 
		/// Utilizar este metodo para trazer um objeto da tabela [cms_menu] e que será utilizado
		/// em outros processos como update e delete
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		/// <returns>
		///Bean Cms_menu - Retorna um bean do Cms_menu 
		///</returns>
		public static Cms_menu getItem(SKDBManagerInterface conn, Cms_menu_pkey table)
		{
		   // The filter holds only the integer primary key taken from the pkey object.
		   string selectString = getTableSelectString(new SKSqlOptions(){ sqlFilter = "\n and tbl.id = " + table.id.ToString() });
		   return (Cms_menu)SKDAOBase.getGenericItem(conn, new Cms_menu(), selectString);
		}
		/// <summary>
		/// Função de acesso que busca uma lista de objetos conforme parametros.
		/// 
		/// Utilizar este metodo para trazer a lista dos objetos que estão no banco de dados passando filtros
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="SKSqlOptions sqlOptions"> define opçoes para retorno do select do [cms_menu]  
		/// string sqlFilter = "" - 
		///								Para utilização de campos da tabela utilizar sempre [fd:NomeCampo] mesmo da tabela cms_menu
		///								Para utilização de campos de tabelas externas utilizar sempre [tb:NomeTabela]
		///								utilizar sempre este padrão para montar o select pois os replaces serão feitos no DAO.</param>
		/// <returns>
		///List<Cms_menu> Lista de Beans
		///</returns>
		public static List<Cms_menu> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
		{
		   string selectString = getTableSelectString(sqlOptions);
		   // Each element is cast back to Cms_menu; an element of any other type would throw
		   // InvalidCastException.
		   return SKDAOBase.getGenericList(conn, new Cms_menu(), selectString).ConvertAll<Cms_menu>(x=>(Cms_menu)x);
		}
		/// <summary>
		/// Método de acesso a tabela [cms_menu]
		/// 
		/// Utilizar este metodo para deletar do banco de dados uma linha da tabela [cms_menu]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu table"> objeto do tipo Bean a ser removido  
		/// 
		/// O delete é realizado utilizando a PK (chave primaria) da tabela passada como parametro para o metodo
		///</param>
		/// <returns>
		///int - Retorna linhas afetadas 
		///</returns>
		public static int delete(SKDBManagerInterface conn, Cms_menu table)
		{
		   // Only the id is used; the bean's other fields are ignored. The table name comes from
		   // the bean's getTableName.
		   string deleteString = @"delete from " + table.getTableName() + @"
 where 1=1
 and id = " + table.id.ToString();
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de acesso para [cms_menu]
		/// 
		/// Utilizar este metodo para inserir no banco de dados uma linha da tabela [cms_menu]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// 
		/// O insert é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int - linhas afetadas 
		///</returns>
		public static int insert(SKDBManagerInterface conn, Cms_menu table)
		{
		   // Columns and values are listed in the same order and must stay paired. String fields
		   // pass through stringToSql and are wrapped in quotes here. Integers are written with
		   // ToString, and booleans go through booleanToSql.
		   string insertString = @"
 insert into " + table.getTableName() + @"
(
id
, title
, description
, space_id
, application_id
, menu_type_key
, keyed
, deleted
, icon
, level_up
, level_order
, level_path
, level_row
, level_title
, lang_id
, ext_code_str
, ext_code_int
)
 values (
  " + table.id.ToString() + @"
,   '" + SKUtils.stringToSql(table.title) + @"'
,   '" + SKUtils.stringToSql(table.description) + @"'
,   " + table.space_id.ToString() + @"
,   " + table.application_id.ToString() + @"
,   '" + SKUtils.stringToSql(table.menu_type_key) + @"'
,   " + SKUtils.booleanToSql(table.keyed) + @"
,   " + SKUtils.booleanToSql(table.deleted) + @"
,   '" + SKUtils.stringToSql(table.icon) + @"'
,   " + table.level_up.ToString() + @"
,   " + table.level_order.ToString() + @"
,   '" + SKUtils.stringToSql(table.level_path) + @"'
,   " + table.level_row.ToString() + @"
,   '" + SKUtils.stringToSql(table.level_title) + @"'
,   '" + SKUtils.stringToSql(table.lang_id) + @"'
,   '" + SKUtils.stringToSql(table.ext_code_str) + @"'
,   " + table.ext_code_int.ToString() + @"
)";
		  return conn.executeUpdate(insertString);
		}
		/// <summary>
		/// Método de acesso para [cms_menu]
		/// 
		/// Utilizar este metodo para atualizar uma linha da tabela [cms_menu] no banco de dados
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// O update é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int linhas afetadas
		///</returns>
		public static int update(SKDBManagerInterface conn, Cms_menu table)
		{
		   // id is set to its own value and also used in the where clause, so the update never
		   // moves the row to another key.
		   string updateString = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString() + @"
, title =  '" + SKUtils.stringToSql(table.title) + @"'
, description =  '" + SKUtils.stringToSql(table.description) + @"'
, space_id =  " + table.space_id.ToString() + @"
, application_id =  " + table.application_id.ToString() + @"
, menu_type_key =  '" + SKUtils.stringToSql(table.menu_type_key) + @"'
, keyed =  " + SKUtils.booleanToSql(table.keyed) + @"
, deleted =  " + SKUtils.booleanToSql(table.deleted) + @"
, icon =  '" + SKUtils.stringToSql(table.icon) + @"'
, level_up =  " + table.level_up.ToString() + @"
, level_order =  " + table.level_order.ToString() + @"
, level_path =  '" + SKUtils.stringToSql(table.level_path) + @"'
, level_row =  " + table.level_row.ToString() + @"
, level_title =  '" + SKUtils.stringToSql(table.level_title) + @"'
, lang_id =  '" + SKUtils.stringToSql(table.lang_id) + @"'
, ext_code_str =  '" + SKUtils.stringToSql(table.ext_code_str) + @"'
, ext_code_int =  " + table.ext_code_int.ToString() + @"
 where 1=1
 and id = " + table.id.ToString();
		  return conn.executeUpdate(updateString);
		}
		/// <summary>
		/// Método de utilidade para delete de todos os registros tabela [cms_menu]  
		/// deleteAll()
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_menu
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
			    tableName = "cms_menu";
			
		   // "where 1=1" adds no condition, so every row of the named table is removed while the
		   // table itself remains.
		   string deleteString = @"delete from " +  tableName + @"
 where 1=1";
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de utilidade que faz o drop/delete da tabela [cms_menu]  
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_menu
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
			    tableName = "cms_menu";
			
		   // Unlike deleteAll, this removes the table definition. The value returned is whatever
		   // executeUpdate reports for the DROP.
		   string deleteString = @"DROP TABLE " +  tableName + ";";
		   return conn.executeUpdate(deleteString);
		}
		
		/// <summary>
		/// Insere todos os registro recebidos  
		/// insertAll(SKDBManagerInterface conn, List bean)
		/// 
		/// Utilizar este metodo para inserir todos os registros de uma lista na tabela Cms_menu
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
		public static int insertAll(SKDBManagerInterface conn, List<Cms_menu> itemList, string tableName = null, int startIndex = 1)
		{
			// Overwrites the id of every item in the caller's list with startIndex + position,
			// discarding ids already set. An empty list executes nothing and returns 0.
			if(tableName == null)
			    tableName = "cms_menu";
		
			StringBuilder stringBuilder = new StringBuilder();
			
			int count = 0;
			int rows = 0;
			foreach(Cms_menu c in itemList)
			{
				//nova pk
				c.id = startIndex + count;
				
				// A new INSERT starts at positions 0, 500, 1000 and so on, after the batch built
				// so far is sent. At position 0 the builder is still empty, so nothing is sent.
				// For example, 1201 items with startIndex 1 give three statements with ids 1–500,
				// 501–1000 and 1001–1201.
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
					// Because the INSERT has no column list, these values fill the table's columns
					// by position. The aliases only name the first select's columns.
					stringBuilder.AppendFormat("{0} as id, ", c.id);
					stringBuilder.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0} as description, ", SKUtils.stringToQuotedSql(c.description, false));
					stringBuilder.AppendFormat("{0} as space_id, ", c.space_id);
					stringBuilder.AppendFormat("{0} as application_id, ", c.application_id);
					stringBuilder.AppendFormat("{0} as menu_type_key, ", SKUtils.stringToQuotedSql(c.menu_type_key, false));
					stringBuilder.AppendFormat("{0} as keyed, ", SKUtils.booleanToSql(c.keyed));
					stringBuilder.AppendFormat("{0} as deleted, ", SKUtils.booleanToSql(c.deleted));
					stringBuilder.AppendFormat("{0} as icon, ", SKUtils.stringToQuotedSql(c.icon, false));
					stringBuilder.AppendFormat("{0} as level_up, ", c.level_up);
					stringBuilder.AppendFormat("{0} as level_order, ", c.level_order);
					stringBuilder.AppendFormat("{0} as level_path, ", SKUtils.stringToQuotedSql(c.level_path, false));
					stringBuilder.AppendFormat("{0} as level_row, ", c.level_row);
					stringBuilder.AppendFormat("{0} as level_title, ", SKUtils.stringToQuotedSql(c.level_title, false));
					stringBuilder.AppendFormat("{0} as lang_id, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0} as ext_code_str, ", SKUtils.stringToQuotedSql(c.ext_code_str, false));
					stringBuilder.AppendFormat("{0} as ext_code_int\n ", c.ext_code_int);
				}
				else
				{
					
					// Later rows in a batch carry no aliases and must follow the first select's
					// field order. "union" drops duplicate rows, but every row has a distinct id,
					// so none are merged.
					stringBuilder.Append("union select ");
					stringBuilder.AppendFormat("{0}, ", c.id);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.description, false));
					stringBuilder.AppendFormat("{0}, ", c.space_id);
					stringBuilder.AppendFormat("{0}, ", c.application_id);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.menu_type_key, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.booleanToSql(c.keyed));
					stringBuilder.AppendFormat("{0}, ", SKUtils.booleanToSql(c.deleted));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.icon, false));
					stringBuilder.AppendFormat("{0}, ", c.level_up);
					stringBuilder.AppendFormat("{0}, ", c.level_order);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.level_path, false));
					stringBuilder.AppendFormat("{0}, ", c.level_row);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.level_title, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.ext_code_str, false));
					stringBuilder.AppendFormat("{0}\n ", c.ext_code_int);
				}
				
				count++;
			}
			//insert dos ultimos registros
			if(stringBuilder.Length > 0)
			{
				// Sends the batch still held in the builder, since the loop flushes only when a
				// new batch begins. With 1201 items, this is the 201-row batch.
				string sql = stringBuilder.ToString();
				rows += conn.executeUpdate(sql); 
				stringBuilder.Clear();
			}
			
			// The sum of what executeUpdate reported for each batch statement.
			return rows;
		}
		/// <summary>
		/// Coleta a próxima PK da tabela [cms_menu] 
		/// 
		/// Utilizar este metodo para saber qual a próxima pk em numerico da tabela Cms_menu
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
			    tableName = "cms_menu";
			
			int retorno = 0;
			// COALESCE turns the max of an empty table into 0, so the method returns 1. With a
			// highest id of 41, it returns 42.
			string sqlPKFilter = " select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
			
			// A reader is needed to get the value back. It is closed before the command is
			// disposed.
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
				// A zero or negative maximum both yield 1, so the id produced here is never below
				// 1.
				return 1;
			}
			return retorno + 1;
			
		}
		
		/// <summary>
		/// Appends the language clause to the caller's sqlOptions.sqlFilter, so the object passed
		/// in is changed, and reusing it adds the clause again. The placeholders are resolved by
		/// getTableTranslatedSelectString, so they must be appended before it is called. With
		/// lang_id null or empty, no clause is added.
		/// </summary>
		public static List<Cms_menu> getTranslatedList(SKDBManagerInterface conn, SKSqlOptions sqlOptions, string lang_id)
		{
			if (!string.IsNullOrEmpty(lang_id))
			{
				// The clause is wrapped in parentheses so its "or" terms stay apart from any "and"
				// conditions the caller put earlier in the filter.
				sqlOptions.sqlFilter = sqlOptions.sqlFilter + "\n and ([tb:cms_menu_translation]lang_id = " + "'" + lang_id.Replace("'", "''") + @"'
 or tbl.lang_id = " + "'" + lang_id.Replace("'", "''") + @"'
 or [tb:cms_menu_translation]lang_id is null)";
			}

			string selectString = getTableTranslatedSelectString(sqlOptions, lang_id);
			return SKDAOBase.getGenericList(conn, new Cms_menu(), selectString).ConvertAll<Cms_menu>(x=>(Cms_menu)x);
		}
		
 
	}
}
