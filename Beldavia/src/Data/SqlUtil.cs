using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using log4net;

namespace Beldavia.Data
{
    /// <summary>
    /// SQL Server helpers.
    /// </summary>
    public static class SqlUtil
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SqlUtil));
        private static readonly Regex GoSeparator = new Regex(@"^\s*GO\s*(?:--.*)?$", RegexOptions.IgnoreCase | RegexOptions.Multiline);

        /// <summary>
        /// Runs every *.sql script of <paramref name="scriptFolder"/>, then of its tables/ and procedures/
        /// folders, each in file-name order, on <paramref name="connection"/> (opened if closed), batch by
        /// batch as split by GO lines, all in one transaction. Returns false, with nothing committed, when a batch fails.
        /// </summary>
        public static bool RunInstallationScript(SqlConnection connection, DirectoryInfo scriptFolder)
        {
            bool opened = false;
            try
            {
                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                    opened = true;
                }
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    var folders = new[] { scriptFolder, new DirectoryInfo(Path.Combine(scriptFolder.FullName, "tables")), new DirectoryInfo(Path.Combine(scriptFolder.FullName, "procedures")) };
                    foreach (FileInfo script in folders.Where(d => d.Exists).SelectMany(d => d.GetFiles("*.sql").OrderBy(f => f.Name, StringComparer.OrdinalIgnoreCase)))
                    {
                        foreach (string batch in GoSeparator.Split(File.ReadAllText(script.FullName)))
                        {
                            if (batch.Trim().Length == 0)
                            {
                                continue;
                            }
                            using (var command = new SqlCommand(batch, connection, transaction))
                            {
                                command.CommandTimeout = 0;
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    transaction.Commit();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Running the installation scripts in " + scriptFolder.FullName + " failed.", ex);
                return false;
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
        }
    }
}
