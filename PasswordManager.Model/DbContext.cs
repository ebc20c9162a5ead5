/*
 * Entity Framework context for users and password entries that registers its create-if-missing
 * initializer once, before the type is first used.
 */
using System.Data.Entity;
using DatabaseSetup;

namespace PasswordManager.Model {
	public class DbContext : System.Data.Entity.DbContext {
		static DbContext() {
			Database.SetInitializer(new DatabaseInitializer());
		}
		public DbSet<User> Users {
			get;
			set;
		}
		public DbSet<PasswordInfo> PasswordInfos {
			get;
			set;
		}
	}
}
