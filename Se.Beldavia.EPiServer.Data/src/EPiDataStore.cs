/*
 * Holds a SQL Server connection string for EPiServer data access and builds connections from it.
 * The static Instance creates one shared object on first read. It uses the string that
 * EPsConnection reads once from the EPiServer connection settings and then caches.
 */
using EPiServer;
using System.Data.SqlClient;
using EPiServer.DataAccess;

namespace Se.Beldavia.EPiServer.Data
{
    /// <summary>
    /// Data-access class for EPiServer queries.
    /// </summary>
    public class EPiDataStore
    {
        private string EPiSqlConnectionString;

        private static EPiDataStore _instance;
        private static string _ePsConnection;

        #region properties

        /// <summary>
        /// Returns singleton instance.
        /// </summary>
        public static EPiDataStore Instance {
            get {
                if (_instance == null)
                {
                    _instance = new EPiDataStore(EPsConnection);
                }
                return _instance; 
            } 
        }

        public static string EPsConnection
        {
            get
            {
                if (_ePsConnection == null)
                {
                    _ePsConnection = DataAccessBase.ConnectionSettings.ConnectionString;
                }
                return _ePsConnection;
            }
        }

        /// <summary>
        /// Each read builds a new SqlConnection that has not been opened, so the caller owns it and
        /// must open and dispose it.
        /// </summary>
        private SqlConnection DBConnection{
            get{
                return new SqlConnection(EPiSqlConnectionString);
            }
        }

        #endregion properties

        public EPiDataStore(string epiSqlConnectionString) {
            EPiSqlConnectionString = epiSqlConnectionString;
        }

    }
}
