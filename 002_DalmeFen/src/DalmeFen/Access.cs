using System.Data.SqlClient;
using System.Data.Common;
using System.Data;

namespace DalmeFen
{
    /// <summary>
    /// An abstract base class for all Database Access.
    /// </summary>
    public abstract class Access
    {
        /// <summary>
        /// Each derived class must supply the connection its database access uses.
        /// </summary>
        protected abstract IDbConnection DbConnect { get; }

    }
}
