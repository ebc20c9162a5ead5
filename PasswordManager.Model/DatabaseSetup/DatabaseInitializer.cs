/*
 * Creates the database only when none exists; the empty Seed adds no starting rows.
 */
using System.Data.Entity;
using ModelDbContext = PasswordManager.Model.DbContext;

namespace DatabaseSetup {
	internal sealed class DatabaseInitializer : CreateDatabaseIfNotExists<ModelDbContext> {
		protected override void Seed(ModelDbContext context) {
		}
	}
}
