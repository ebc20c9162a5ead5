using System;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using PasswordManager.ViewModel;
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

        /// <summary>
        /// Runs a job that starts a Refresh and waits for IsLoading to go back to false.
        /// </summary>
        public static void WaitRefresh(PasswordInfoViewModel vm, Action job)
        {
            using (var done = new ManualResetEventSlim())
            {
                PropertyChangedEventHandler handler = (s, e) => { if (e.PropertyName == "IsLoading" && !vm.IsLoading) done.Set(); };
                vm.PropertyChanged += handler;
                try
                {
                    job();
                    Assert.True(done.Wait(TimeSpan.FromSeconds(30)), "Refresh did not end");
                }
                finally
                {
                    vm.PropertyChanged -= handler;
                }
            }
        }
    }
}
