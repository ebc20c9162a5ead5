// Stand-in for SQL Server: an Entity Framework 6 provider that takes EF's own SQL Server text
// and runs it, rewritten for SQLite, through Microsoft.Data.Sqlite.
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.SqlServer;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    public class SqliteProviderServices : DbProviderServices
    {
        public static readonly SqliteProviderServices Instance = new SqliteProviderServices();

        private const string ManifestToken = "2008";

        /// <summary>
        /// Always gives the 2008 token without opening the connection, whereas SqlProviderServices
        /// reads the server version to choose one.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return ManifestToken;
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return SqlProviderServices.Instance.GetProviderManifest(manifestToken);
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            return new SqliteCommandDefinition(SqlProviderServices.Instance.CreateCommandDefinition(providerManifest, commandTree).CreateCommand());
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            return File.Exists(new SqliteConnectionStringBuilder(connection.ConnectionString).DataSource);
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            using (var sqlite = new SqliteConnection(connection.ConnectionString))
            using (var command = new SqliteCommand(this.DbCreateDatabaseScript(ManifestToken, storeItemCollection), sqlite))
            {
                sqlite.Open();
                command.ExecuteNonQuery();
            }
        }

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            return ToSqlite(SqlProviderServices.Instance.CreateDatabaseScript(providerManifestToken, storeItemCollection));
        }

        /// <summary>
        /// Rewrites the SQL Server text that EF generates into SQLite's dialect.
        /// </summary>
        private static string ToSqlite(string sql)
        {
            Match top = Regex.Match(sql, @"^\s*SELECT TOP \((\w+)\)");
            if (top.Success)
                sql = "SELECT" + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            sql = sql.Replace("[dbo].", "").Replace("(max)", "").Replace("INSERT [", "INSERT INTO [").Replace("DELETE [", "DELETE FROM [");
            return Regex.Replace(sql, @"\bN'", "'");
        }

        private class SqliteCommandDefinition : DbCommandDefinition
        {
            private readonly DbCommand prototype;

            public SqliteCommandDefinition(DbCommand prototype)
            {
                this.prototype = prototype;
            }

            public override DbCommand CreateCommand()
            {
                var command = new SqliteCommand(ToSqlite(this.prototype.CommandText));
                // Only name and value are copied, so the types, sizes and directions that EF's SQL
                // Server provider sets on its parameters are not carried over.
                foreach (DbParameter parameter in this.prototype.Parameters)
                    command.Parameters.AddWithValue(parameter.ParameterName, parameter.Value);
                return command;
            }
        }
    }
}
