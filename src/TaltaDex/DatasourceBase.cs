/*
 * Empty base for data sources implementing DatasourceInterface, with no state.
 */
using System.Data.SqlClient;
using System.Data.Common;

namespace TaltaDex
{
    public class DatasourceBase : DatasourceInterface
    {

        public DatasourceBase()
        {
        }

    }
}
