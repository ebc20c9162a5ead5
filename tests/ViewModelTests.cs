/*
 * Checks view model state: LoginOut clears the current user, and setting SelectedRecord updates
 * IsSelected and raises a change for IsSelected alone.
 */
using System.Collections.Generic;
using PasswordManager.Model;
using PasswordManager.ViewModel;
using Xunit;

namespace PasswordManager.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void LoginOutClearsCurrentUser()
        {
            Assert.True(UserViewModel.LoginOut());
            Assert.Null(UserViewModel.CurrentUser);
        }

        [Fact]
        public void SelectedRecordSetsIsSelected()
        {
            var vm = new PasswordInfoViewModel();
            var changes = new List<string>();
            vm.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            vm.SelectedRecord = new PasswordInfo();
            Assert.True(vm.IsSelected);
            Assert.Equal(new[] { "IsSelected" }, changes);

            // Setting the selection to null after a record turns IsSelected back to false.
            vm.SelectedRecord = null;
            Assert.False(vm.IsSelected);
        }
    }
}
