using System;
using System.Data.Entity;
using System.IO;
using System.Runtime.CompilerServices;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PasswordManager.Tests
{
    /// <summary>
    /// One database file for the whole run, on the SQLite stand-in, as the program's start selects it.
    /// </summary>
    internal static class Database
    {
        public static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PMDB.db");

        [ModuleInitializer]
        internal static void Setup()
        {
            File.Delete(FilePath);
            DbConfiguration.SetConfiguration(new SqliteConfiguration());
        }
    }
}
