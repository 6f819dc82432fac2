using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
namespace TaltaDex
{
	/// <summary>
	/// Classe TaltaDex.Cms_menu_translationDAO de acesso ao banco de dados tabela [cms_menu_translation]
	/// </summary>
	public class Cms_menu_translationDAO : SKDAOBase, SKDAOInterface
	{
		/// <summary>
		/// Retorna SQL para criacao da tabela na base de dados para uso [cms_menu_translation] 
		/// </summary>
		/// <returns> 
		/// string SQL para criação tabela: 
		/// create table cms_menu_translation (
		/// id integer primary key not null, -- Id/id
		/// cms_menu_id integer, -- Cms_menu/cms_menu_id
		/// lang_id character varying, -- Lang_id/lang_id
		/// title character varying, -- Title/title
		/// description character varying)-- Description/description
		/// </returns>
		 public static string getTableCreateString(string tableName = null)
		{
			// Only null falls back to "cms_menu_translation"; any other name is used exactly as
			// given.
			if(tableName == null)
			    tableName = "cms_menu_translation";
			
			// insertAll fills columns by position, so its selects must follow this column order.
			return @"
 create table " + tableName + @" (
id integer primary key not null
, cms_menu_id integer
, lang_id character varying
, title character varying
, description character varying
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
		/// , tbl.cms_menu_id as cms_menu_id
		/// , tbl.lang_id as lang_id
		/// , tbl.title as title
		/// , tbl.description as description
		///  from cms_menu_translation tbl
		///  where 1=1
		/// </code>
		/// </returns>
		public static string getTableSelectString(SKSqlOptions sqlOptions)
		{
			// No join here: every column comes from cms_menu_translation. "where 1=1" lets caller
			// filters begin with "and".
			string selectString = @"
 select 
 tbl.id as id
, tbl.cms_menu_id as cms_menu_id
, tbl.lang_id as lang_id
, tbl.title as title
, tbl.description as description
 from cms_menu_translation tbl
 where 1=1";
			// None of the three option strings may be null, since each is trimmed. Only
			// "[tb:cms_menu_translation]" and "[fd:...]" are rewritten; any other "[tb:...]"
			// placeholder reaches the SQL unchanged.
			if(!sqlOptions.sqlFilter.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlFilter;
				filtro = filtro.Replace("[tb:cms_menu_translation]", "tbl." );
				// "[fd:cms_menu_id] = 7" becomes "cms_menu_id = 7"; the closing bracket is
				// optional.
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\n" + filtro;
			}
			if(!sqlOptions.sqlGroupBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlGroupBy;
				filtro = filtro.Replace("[tb:cms_menu_translation]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\ngroup by " + filtro;
			}
			if(!sqlOptions.sqlOrderBy.Trim().Equals(""))
			{
				string filtro = sqlOptions.sqlOrderBy;
				filtro = filtro.Replace("[tb:cms_menu_translation]", "tbl." );
				filtro = Regex.Replace(filtro, @"\[fd:(\w*)\]?", "$1" );
				selectString = selectString + "\norder by " + filtro;
			} else {
				// The default order by primary key keeps results in the same order between calls.
				selectString = selectString + "\norder by tbl.id";
			}
			return selectString;
		}
		/// <summary>
		/// Função get de acesso a tabela [cms_menu_translation]
		/// 
		/// Utilizar este metodo para trazer um objeto da tabela [cms_menu_translation] e que será utilizado
		/// em outros processos como update e delete
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		/// <returns>
		///Bean Cms_menu_translation - Retorna um bean do Cms_menu_translation 
		///</returns>
		public static Cms_menu_translation getItem(SKDBManagerInterface conn, Cms_menu_translation_pkey table)
		{
		   // Only the integer primary key from the pkey object selects the row.
		   string selectString = getTableSelectString(new SKSqlOptions(){ sqlFilter = "\n and tbl.id = " + table.id.ToString() });
		   return (Cms_menu_translation)SKDAOBase.getGenericItem(conn, new Cms_menu_translation(), selectString);
		}
		/// <summary>
		/// Função de acesso que busca uma lista de objetos conforme parametros.
		/// 
		/// Utilizar este metodo para trazer a lista dos objetos que estão no banco de dados passando filtros
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="SKSqlOptions sqlOptions"> define opçoes para retorno do select do [cms_menu_translation]  
		/// string sqlFilter = "" - 
		///								Para utilização de campos da tabela utilizar sempre [fd:NomeCampo] mesmo da tabela cms_menu_translation
		///								Para utilização de campos de tabelas externas utilizar sempre [tb:NomeTabela]
		///								utilizar sempre este padrão para montar o select pois os replaces serão feitos no DAO.</param>
		/// <returns>
		///List<Cms_menu_translation> Lista de Beans
		///</returns>
		public static List<Cms_menu_translation> getList(SKDBManagerInterface conn, SKSqlOptions sqlOptions)
		{
		   string selectString = getTableSelectString(sqlOptions);
		   // Each element is cast back to Cms_menu_translation; an element of any other type would
		   // throw InvalidCastException.
		   return SKDAOBase.getGenericList(conn, new Cms_menu_translation(), selectString).ConvertAll<Cms_menu_translation>(x=>(Cms_menu_translation)x);
		}
		/// <summary>
		/// Método de acesso a tabela [cms_menu_translation]
		/// 
		/// Utilizar este metodo para deletar do banco de dados uma linha da tabela [cms_menu_translation]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu_translation table"> objeto do tipo Bean a ser removido  
		/// 
		/// O delete é realizado utilizando a PK (chave primaria) da tabela passada como parametro para o metodo
		///</param>
		/// <returns>
		///int - Retorna linhas afetadas 
		///</returns>
		public static int delete(SKDBManagerInterface conn, Cms_menu_translation table)
		{
		   // Deletes by id alone, in the table named by the bean's getTableName.
		   string deleteString = @"delete from " + table.getTableName() + @"
 where 1=1
 and id = " + table.id.ToString();
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de acesso para [cms_menu_translation]
		/// 
		/// Utilizar este metodo para inserir no banco de dados uma linha da tabela [cms_menu_translation]
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu_translation bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// 
		/// O insert é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int - linhas afetadas 
		///</returns>
		public static int insert(SKDBManagerInterface conn, Cms_menu_translation table)
		{
		   // Columns and values are paired by position. cms_menu_id is written as a plain integer
		   // and is not checked against cms_menu here.
		   string insertString = @"
 insert into " + table.getTableName() + @"
(
id
, cms_menu_id
, lang_id
, title
, description
)
 values (
  " + table.id.ToString() + @"
,   " + table.cms_menu_id.ToString() + @"
,   '" + SKUtils.stringToSql(table.lang_id) + @"'
,   '" + SKUtils.stringToSql(table.title) + @"'
,   '" + SKUtils.stringToSql(table.description) + @"'
)";
		  return conn.executeUpdate(insertString);
		}
		/// <summary>
		/// Método de acesso para [cms_menu_translation]
		/// 
		/// Utilizar este metodo para atualizar uma linha da tabela [cms_menu_translation] no banco de dados
		/// </summary>
		///<param name="SKDBManagerInterface conn"> passar a conexão gerada no manager atravez da instância  SKDatabaseManager.getInstance(); 
		///</param>
		///<param name="Cms_menu_translation bean"> objeto do tipo Bean para acessar os campos da tabela  
		/// O update é realizado utilizando os campos da tabela e na classe Bean
		/// </param>
		/// <returns>
		///int linhas afetadas
		///</returns>
		public static int update(SKDBManagerInterface conn, Cms_menu_translation table)
		{
		   // id appears in both the set list and the where clause with the same value, so the
		   // row's key never changes.
		   string updateString = @"
 update " + table.getTableName() + @"
 set id =  " + table.id.ToString() + @"
, cms_menu_id =  " + table.cms_menu_id.ToString() + @"
, lang_id =  '" + SKUtils.stringToSql(table.lang_id) + @"'
, title =  '" + SKUtils.stringToSql(table.title) + @"'
, description =  '" + SKUtils.stringToSql(table.description) + @"'
 where 1=1
 and id = " + table.id.ToString();
		  return conn.executeUpdate(updateString);
		}
		/// <summary>
		/// Método de utilidade para delete de todos os registros tabela [cms_menu_translation]  
		/// deleteAll()
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_menu_translation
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
			    tableName = "cms_menu_translation";
			
		   // Every row of the named table is removed; the table stays.
		   string deleteString = @"delete from " +  tableName + @"
 where 1=1";
		   return conn.executeUpdate(deleteString);
		}
		/// <summary>
		/// Método de utilidade que faz o drop/delete da tabela [cms_menu_translation]  
		/// 
		/// Utilizar este metodo para deletar todos os registros da tabela Cms_menu_translation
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
			    tableName = "cms_menu_translation";
			
		   // Drops the table itself, not just its rows.
		   string deleteString = @"DROP TABLE " +  tableName + ";";
		   return conn.executeUpdate(deleteString);
		}
		
		/// <summary>
		/// Insere todos os registro recebidos  
		/// insertAll(SKDBManagerInterface conn, List bean)
		/// 
		/// Utilizar este metodo para inserir todos os registros de uma lista na tabela Cms_menu_translation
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
		public static int insertAll(SKDBManagerInterface conn, List<Cms_menu_translation> itemList, string tableName = null, int startIndex = 1)
		{
			// Each item's id is replaced by startIndex + position, on the caller's own objects. An
			// empty list sends nothing and returns 0.
			if(tableName == null)
			    tableName = "cms_menu_translation";
		
			StringBuilder stringBuilder = new StringBuilder();
			
			int count = 0;
			int rows = 0;
			foreach(Cms_menu_translation c in itemList)
			{
				//nova pk
				c.id = startIndex + count;
				
				// A new INSERT begins every 500 items, after the previous batch is sent. For
				// example, 750 items with startIndex 10 give two statements with ids 10–509 and
				// 510–759.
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
					// The INSERT has no column list, so values map to columns by position, in the
					// order of getTableCreateString.
					stringBuilder.AppendFormat("{0} as id, ", c.id);
					stringBuilder.AppendFormat("{0} as cms_menu_id, ", c.cms_menu_id);
					stringBuilder.AppendFormat("{0} as lang_id, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0} as title, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0} as description\n ", SKUtils.stringToQuotedSql(c.description, false));
				}
				else
				{
					
					// "union" removes duplicate rows, but each row has its own id, so none are
					// lost.
					stringBuilder.Append("union select ");
					stringBuilder.AppendFormat("{0}, ", c.id);
					stringBuilder.AppendFormat("{0}, ", c.cms_menu_id);
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.lang_id, false));
					stringBuilder.AppendFormat("{0}, ", SKUtils.stringToQuotedSql(c.title, false));
					stringBuilder.AppendFormat("{0}\n ", SKUtils.stringToQuotedSql(c.description, false));
				}
				
				count++;
			}
			//insert dos ultimos registros
			if(stringBuilder.Length > 0)
			{
				// Sends the batch still in the builder; the loop flushes only when a new batch
				// starts.
				string sql = stringBuilder.ToString();
				rows += conn.executeUpdate(sql); 
				stringBuilder.Clear();
			}
			
			return rows;
		}
		/// <summary>
		/// Coleta a próxima PK da tabela [cms_menu_translation] 
		/// 
		/// Utilizar este metodo para saber qual a próxima pk em numerico da tabela Cms_menu_translation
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
			    tableName = "cms_menu_translation";
			
			int retorno = 0;
			// On an empty table, COALESCE yields 0 and the method returns 1. A highest id of 41
			// gives 42.
			string sqlPKFilter = " select COALESCE(max(id), 0)   as ultimo from " + tableName + ";";
			
			DbCommand sql = conn.getSysConn().CreateCommand();
			sql.CommandText = sqlPKFilter;
			
			DbDataReader sqlResult = sql.ExecuteReader();
			if(sqlResult.Read())
			{
			    retorno = SKUtils.getDBInteger(sqlResult, "ultimo", retorno);
			}
			// The reader is closed before the command is disposed.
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
		
 
	}
}
