/*
 * Reads the EPiServer connection string from DataAccessBase.ConnectionSettings once and caches it
 * in a static field. On the first read of Instance, it builds one shared EPiDataStore around that
 * string. DBConnection builds a new SqlConnection from the stored string on every read.
 */
using System.Data.SqlClient;
using EPiServer.DataAccess;

namespace EPiServer.Installation.Data
{  
  /// <summary>
  /// Holds the connection string of the EPiServer database.
  /// </summary>
  public class EPiDataStore
  {
    private static EPiDataStore _instance = null;
    /// <summary>
    /// Stays null until EPsConnection is first read; after that the cached string is returned and
    /// the settings are not read again.
    /// </summary>
    private static string _ePsConnection = null;

    public static EPiDataStore Instance
    {
      get
      {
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
    
    private string EPiSqlConnectionString;
    
    private SqlConnection DBConnection
    {
      get
      {
        // Each read creates a separate, unopened connection, so whoever takes one owns it and has
        // to dispose it.
        return new SqlConnection(EPiSqlConnectionString);
      }
    }

    public EPiDataStore(string epiSqlConnectionString)
    {
      EPiSqlConnectionString = epiSqlConnectionString;
    }    
  }
}
