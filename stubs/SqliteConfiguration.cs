// Stand-in for SQL Server: the EF 6 configuration that puts the program's database in a SQLite file.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Stubs
{
    public class SqliteConfiguration : DbConfiguration
    {
        public const string InvariantName = "Microsoft.Data.Sqlite";

        public SqliteConfiguration()
        {
            this.SetProviderFactory(InvariantName, SqliteFactory.Instance);
            this.SetProviderServices(InvariantName, SqliteProviderServices.Instance);
            this.SetDefaultConnectionFactory(new SqliteConnectionFactory());
        }

        /// <summary>
        /// Turns a connection name such as "PMDB" into the file PMDB.db in the program's folder.
        /// </summary>
        private class SqliteConnectionFactory : IDbConnectionFactory
        {
            public DbConnection CreateConnection(string nameOrConnectionString)
            {
                return new SqliteConnection("Data Source=" + Path.Combine(AppContext.BaseDirectory, nameOrConnectionString + ".db"));
            }
        }
    }
}
