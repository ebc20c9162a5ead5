/*
 * Keeps the signed-in user in static state and checks or changes that user's password against the
 * Users table. Login sets CurrentUser on a match, LoginOut clears it, and ChangePassword needs it
 * set.
 */
using System;
using System.Linq;
using PasswordManager.Model;
using HelperLibrary;

namespace PasswordManager.ViewModel
{
    public class UserViewModel
    {
        public static bool Login(string code, string pswd)
        {
            using (DbContext ctx = new DbContext())
            {
                var user = ctx.Users.Where(u => u.UserCode == code).FirstOrDefault();
                // An unknown code and a wrong password both return false; the comparison is exact
                // and case-sensitive.
                if (user != null && string.Equals(user.User_Pswd, pswd))
                {
                    user.LastLoginTime = DateTime.Now;
                    ctx.SaveChanges();

                    CurrentUser = user;

                    return true;
                }
            }

            return false;
        }

        public static bool LoginOut()
        {
            CurrentUser = null;
            return true;
        }

        public static User CurrentUser { get; private set; }

        public static bool ChangePassword(string oldPswd, string newPswd)
        {
            // Returns false if nobody is signed in or the row is gone, but throws when the old
            // password does not match.
            if (CurrentUser != null)
            {
                using (DbContext ctx = new DbContext())
                {
                    var user = ctx.Users.Where(u => u.UserID == CurrentUser.UserID).FirstOrDefault();
                    if (user != null)
                    {
                        if (string.Equals(user.User_Pswd, oldPswd))
                        {
                            // Only the stored row changes; CurrentUser keeps the old password.
                            user.User_Pswd = newPswd;
                            ctx.SaveChanges();
                            return true;
                        }
                        else
                            throw new Exception("原密码输入有误！");
                    }
                }
            }

            return false;
        }

        public static void Init()
        {
            try
            {
                using (DbContext ctx = new DbContext())
                {
                    // The list is discarded; the query only reaches the database, and any failure
                    // is logged by message, not thrown.
                    ctx.Users.ToList();
                }
            }
            catch(Exception ex)
            {
                LogsHelper.WriteLog("Init，{0}", true, ex.Message);
            }
        }
    }
}
