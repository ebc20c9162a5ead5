/*
 * Runs the password manager as a line-based console session. Main points Entity Framework at the
 * SQLite configuration and initializes users before Run starts reading. Run sends each line to
 * Login while no view model exists and to Execute once one does; logout returns false, which drops
 * the view model so the next line is a login again. Commands that reload records go through
 * WaitRefresh, which blocks until IsLoading is back to false, and the Records handler attached at
 * login prints the table after each reload.
 */
using System;
using System.ComponentModel;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading;
using ControlLibrary.Common;
using PasswordManager.Model;
using PasswordManager.ViewModel;
using Stubs;

namespace PasswordManager
{
    /// <summary>
    /// 控制台启动程序：先登录，再逐行读取命令
    /// </summary>
    public static class Program
    {
        private const string LoginPrompt = "请登录：<用户名> <密码>";

        public static void Main()
        {
            // Set before Init or any context opens the database, since Entity Framework fixes its
            // configuration at first use.
            DbConfiguration.SetConfiguration(new SqliteConfiguration());
            UserViewModel.Init();
            Run(Console.In, Console.Out);
        }

        public static void Run(TextReader input, TextWriter output)
        {
            PasswordInfoViewModel vm = null;
            output.WriteLine(LoginPrompt);
            string line;
            while ((line = input.ReadLine()) != null && line.Trim() != "exit")
            {
                string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    // vm is the login state, and null means logged out; a failing command is
                    // caught below without changing it.
                    if (vm == null)
                        vm = Login(args, output);
                    else if (!Execute(vm, args, output))
                    {
                        vm = null;
                        output.WriteLine(LoginPrompt);
                    }
                }
                catch (Exception ex)
                {
                    Messagebox.ShowError(ex.Message);
                }
            }
        }

        private static PasswordInfoViewModel Login(string[] args, TextWriter output)
        {
            if (args.Length != 2 || !UserViewModel.Login(args[0], args[1]))
            {
                output.WriteLine("用户名或密码错误，请重新登录");
                return null;
            }
            output.WriteLine("登录成功");
            var vm = new PasswordInfoViewModel();
            // Each reload of Records clears the selection and prints the table, so after add or
            // delete a record must be selected again.
            vm.PropertyChanged += (s, e) => { if (e.PropertyName == "Records") { vm.SelectedRecord = null; Print(vm, output); } };
            WaitRefresh(vm, vm.Refresh);
            return vm;
        }

        /// <summary>
        /// 执行一条命令，注销时返回false
        /// </summary>
        private static bool Execute(PasswordInfoViewModel vm, string[] args, TextWriter output)
        {
            // An empty line gives null here and falls through to the help text.
            switch (args.FirstOrDefault())
            {
                case "list":
                    WaitRefresh(vm, vm.Refresh);
                    break;
                case "add" when args.Length >= 5:
                    WaitRefresh(vm, () => vm.Add(Fill(new PasswordInfo { ID = Guid.NewGuid().ToString() }, args)));
                    break;
                case "select" when args.Length == 2:
                    // Matches the number text against NO_Show; the first match wins, and no match
                    // sets the selection to null.
                    vm.SelectedRecord = vm.Records.Cast<PasswordInfo>().FirstOrDefault(r => r.NO_Show == args[1]);
                    output.WriteLine(vm.IsSelected ? "已选中：" + args[1] : "没有编号为 " + args[1] + " 的记录");
                    break;
                case "edit" when args.Length >= 5 && vm.IsSelected:
                    vm.Edit(Fill(new PasswordInfo(), args));
                    Print(vm, output);
                    break;
                case "delete" when vm.IsSelected:
                    WaitRefresh(vm, vm.Delete);
                    break;
                // Also reached by an edit with fewer than five words, because the guarded edit
                // case above failed.
                case "edit" or "delete":
                    output.WriteLine("请先选择记录");
                    break;
                case "passwd" when args.Length == 3:
                    output.WriteLine(UserViewModel.ChangePassword(args[1], args[2]) ? "密码已修改" : "密码未修改");
                    break;
                case "logout":
                    UserViewModel.LoginOut();
                    output.WriteLine("已注销");
                    return false;
                default:
                    output.WriteLine("命令：list | add <编号> <名称> <密码> <网址> [<备注>] | select <编号> | edit <编号> <名称> <密码> <网址> [<备注>] | delete | passwd <原密码> <新密码> | logout | exit");
                    break;
            }
            return true;
        }

        private static PasswordInfo Fill(PasswordInfo model, string[] args)
        {
            model.NO_Show = args[1];
            model.Name_Show = args[2];
            model.PSWD_Show = args[3];
            model.URL_Show = args[4];
            // Words from index 5 on are joined again with single spaces, so a remark typed as "a
            // b" becomes "a b"; with no such words the remark is null.
            model.Remark_Show = args.Length > 5 ? string.Join(" ", args.Skip(5)) : null;
            return model;
        }

        private static void Print(PasswordInfoViewModel vm, TextWriter output)
        {
            output.WriteLine("编号\t名称\t密码\t网址\t备注");
            foreach (PasswordInfo r in vm.Records)
                output.WriteLine(string.Join("\t", r.NO, r.Name, r.PSWD, r.URL, r.Remark));
        }

        /// <summary>
        /// 执行会启动Refresh的操作，等待IsLoading回到false
        /// </summary>
        public static void WaitRefresh(PasswordInfoViewModel vm, Action job)
        {
            using (var done = new ManualResetEventSlim())
            {
                // Attached before job runs, so a refresh that finishes at once still sets done; it
                // is removed in finally even when job throws or the wait times out.
                PropertyChangedEventHandler handler = (s, e) => { if (e.PropertyName == "IsLoading" && !vm.IsLoading) done.Set(); };
                vm.PropertyChanged += handler;
                try
                {
                    job();
                    // A job that never sets IsLoading back to false throws TimeoutException after
                    // 30 seconds.
                    if (!done.Wait(TimeSpan.FromSeconds(30)))
                        throw new TimeoutException("刷新超时");
                }
                finally
                {
                    vm.PropertyChanged -= handler;
                }
            }
        }
    }
}
