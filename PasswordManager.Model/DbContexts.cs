/*
 * Entity Framework context named PMDB that exposes Users and PasswordInfo; its static constructor
 * registers an initializer that creates a missing database and seeds one admin user.
 */
using System;
using System.Data.Entity;
namespace PasswordManager.Model
{
    /// <summary>
    /// 系统数据库上下文
    /// </summary>
    public class DbContext : System.Data.Entity.DbContext
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DbContext()
            : base("PMDB")
        {

        }
        /// <summary>
        /// Runs once before the type is first used, so the initializer is in place before any
        /// context touches the database.
        /// </summary>
        static DbContext()
        {
            Database.SetInitializer<DbContext>(new CreateDatabaseIfNotExistsWithSeedData());
        }

        /// <summary>
        /// 用户表，对应数据库表dbo.Users
        /// </summary>
        public DbSet<User> Users { get; set; }
        /// <summary>
        /// 密码信息表，对应数据库表dbo.PasswordInfo
        /// </summary>
        public DbSet<PasswordInfo> PasswordInfos { get; set; }
    }


    /// <summary>
    /// 在项目初始化时创建一个用户admin
    /// </summary>
    internal sealed class CreateDatabaseIfNotExistsWithSeedData : CreateDatabaseIfNotExists<DbContext>
    {
        protected override void Seed(DbContext context)
        {
            // Seed runs only when the database is created, so this admin row is added once, with a
            // fresh GUID string as its ID.
            context.Users.Add(new User { UserID = Guid.NewGuid().ToString(), UserNO = "001", UserCode = "admin", UserName = "系统管理员", User_Pswd = "admin" });

            base.Seed(context);
        }
    }
}
