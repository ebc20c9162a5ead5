/*
 * Tests PasswordInfoViewModel against the shared SQLite file. One test adds, edits and deletes
 * entries and checks both the view model and the stored rows. The other makes the file unopenable
 * and checks that the failures are logged and shown while loading still ends. Reloads run through
 * Program.WaitRefresh so that the assertions see finished results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using PasswordManager.Model;
using PasswordManager.ViewModel;
using Xunit;

namespace PasswordManager.Tests
{
    public class PasswordInfoTests
    {
        private static PasswordInfo Entry(string no, string name)
        {
            return new PasswordInfo { ID = Guid.NewGuid().ToString(), NO_Show = no, Name_Show = name, PSWD_Show = "p" + no, URL_Show = "http://" + name, Remark_Show = "r" + no };
        }

        private static List<PasswordInfo> Ours(PasswordInfoViewModel vm, params PasswordInfo[] added)
        {
            // Keeps only the given entries, matched by ID and kept in Records' order, so rows left
            // by other tests don't affect the checks.
            return vm.Records.Cast<PasswordInfo>().Where(r => added.Any(a => a.ID == r.ID)).ToList();
        }

        [Fact]
        public void AddEditDeleteReachTheDatabase()
        {
            UserViewModel.Init();
            var vm = new PasswordInfoViewModel();
            PasswordInfo second = Entry("t2", "mail"), first = Entry("t1", "bank");
            Program.WaitRefresh(vm, () => vm.Add(second));
            Program.WaitRefresh(vm, () => vm.Add(first));

            var records = Ours(vm, first, second);
            // second was added before first, so this order comes from Records and not from the
            // order of insertion.
            Assert.Equal(new[] { "t1", "t2" }, records.Select(r => r.NO_Show));
            Assert.Equal(new[] { "bank", "pt1", "http://bank", "rt1" }, new[] { records[0].Name_Show, records[0].PSWD_Show, records[0].URL_Show, records[0].Remark_Show });
            Assert.NotNull(records[0].CreateTime);

            vm.SelectedRecord = records[1];
            var changes = new List<string>();
            vm.SelectedRecord.PropertyChanged += (s, e) => changes.Add(e.PropertyName);
            vm.Edit(Entry("t3", "mail2"));
            Assert.Equal(new[] { "NO_Show", "Name_Show", "PSWD_Show", "URL_Show", "Remark_Show" }, changes);
            Program.WaitRefresh(vm, vm.Refresh);
            var edited = Ours(vm, first, second)[1];
            Assert.Equal(new[] { "t3", "mail2", "pt3" }, new[] { edited.NO_Show, edited.Name_Show, edited.PSWD_Show });
            Assert.NotNull(edited.LastEditTime);

            // With no selection, Edit and Delete must leave the stored row as it was after the
            // edit, read back through a fresh context.
            vm.SelectedRecord = null;
            vm.Edit(Entry("x", "x"));
            vm.Delete();
            using (var ctx = new DbContext())
            {
                Assert.Equal("t3", ctx.PasswordInfos.Single(r => r.ID == second.ID).NO);
            }

            vm.SelectedRecord = Ours(vm, first, second)[1];
            Program.WaitRefresh(vm, vm.Delete);
            Assert.Equal(new[] { "t1" }, Ours(vm, first, second).Select(r => r.NO_Show));
        }

        [Fact]
        public void UnopenableDatabaseIsLoggedAndShown()
        {
            string logs = Path.Combine(AppContext.BaseDirectory, "Logs"), aside = Database.FilePath + ".aside";
            if (Directory.Exists(logs))
                Directory.Delete(logs, true);
            // Clears pooled connections so the file can be moved aside, then puts a directory at
            // its path so that opening the database fails.
            SqliteConnection.ClearAllPools();
            if (File.Exists(Database.FilePath))
                File.Move(Database.FilePath, aside);
            Directory.CreateDirectory(Database.FilePath);
            TextWriter error = Console.Error;
            var shown = new StringWriter();
            try
            {
                UserViewModel.Init();
                Assert.Contains("Init，", File.ReadAllText(Directory.GetFiles(logs).Single()));

                var vm = new PasswordInfoViewModel();
                Console.SetError(shown);
                // Refresh must end with IsLoading false despite the failure, or WaitRefresh would
                // time out, and it must write its error to standard error.
                Program.WaitRefresh(vm, vm.Refresh);
                Assert.False(vm.IsLoading);
                Assert.NotEqual("", shown.ToString());
            }
            finally
            {
                // Restores standard error and the database file even when an assertion fails,
                // since later tests share the file.
                Console.SetError(error);
                Directory.Delete(Database.FilePath);
                if (File.Exists(aside))
                    File.Move(aside, Database.FilePath);
            }
        }
    }
}
