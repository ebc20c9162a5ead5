/*
 * Checks UserViewModel against the shared database. Init provides an admin account with password
 * admin. Login accepts only the right code and password and stamps LastLoginTime. ChangePassword
 * refuses while logged out, throws on a wrong old password, and otherwise takes effect at the next
 * login.
 */
using System;
using System.Linq;
using PasswordManager.Model;
using PasswordManager.ViewModel;
using Xunit;

namespace PasswordManager.Tests
{
    public class UserTests
    {
        [Fact]
        public void InitSeedsAdminAndLoginChecksPassword()
        {
            UserViewModel.Init();

            Assert.True(UserViewModel.Login("admin", "admin"));
            Assert.Equal("admin", UserViewModel.CurrentUser.UserCode);
            using (var ctx = new DbContext())
            {
                Assert.NotNull(ctx.Users.Single(u => u.UserCode == "admin").LastLoginTime);
            }
            Assert.False(UserViewModel.Login("admin", "wrong"));
            Assert.False(UserViewModel.Login("nobody", "admin"));
        }

        [Fact]
        public void ChangePasswordNeedsTheOldOne()
        {
            UserViewModel.Init();
            UserViewModel.LoginOut();
            Assert.False(UserViewModel.ChangePassword("admin", "new"));

            Assert.True(UserViewModel.Login("admin", "admin"));
            var ex = Assert.Throws<Exception>(() => UserViewModel.ChangePassword("wrong", "new"));
            Assert.Equal("原密码输入有误！", ex.Message);

            Assert.True(UserViewModel.ChangePassword("admin", "new"));
            Assert.False(UserViewModel.Login("admin", "admin"));
            Assert.True(UserViewModel.Login("admin", "new"));
            // Sets the password back to admin so that other tests which log in as admin with
            // password admin still pass.
            Assert.True(UserViewModel.ChangePassword("new", "admin"));
        }
    }
}
