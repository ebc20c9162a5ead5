/*
 * Holds one user account for storage as plain field accessors, with no change notification because
 * the class has no base that raises it. UserPswd and User_Pswd read and write the same userPswd
 * field, so either name gets and sets the one stored value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace PasswordManager.Model
{
	public class User
	{
		private string userId;
		private string userNo;
		private string userCode;
		private string userName;
		/// <summary>
		/// userPswd is the only field with two properties over it.
		/// </summary>
		private string userPswd;
		private string remark;
		private DateTime? lastLoginTime;

		[MaxLength(36)]
		[Key]
		public string UserID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userId = value;
			}
		}

		/// <summary>
		/// Length limits differ per column: 10 for UserNO, 20 for the code and the name, 50 for the
		/// password and 200 for the remark.
		/// </summary>
		[MaxLength(10)]
		public string UserNO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userNo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userNo = value;
			}
		}

		[MaxLength(20)]
		public string UserCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userCode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userCode = value;
			}
		}

		[MaxLength(20)]
		public string UserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userName = value;
			}
		}

		[MaxLength(50)]
		public string UserPswd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userPswd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.userPswd = value;
			}
		}

		/// <summary>
		/// Not mapped itself: it reads and writes the stored UserPswd column.
		/// </summary>
		[NotMapped]
		public string User_Pswd
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.userPswd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// A write here replaces the value that UserPswd returns and that is saved to its
				// column.
				this.userPswd = value;
			}
		}

		[MaxLength(200)]
		public string Remark
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.remark;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.remark = value;
			}
		}

		/// <summary>
		/// Null leaves the time unset.
		/// </summary>
		public DateTime? LastLoginTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.lastLoginTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.lastLoginTime = value;
			}
		}
	}
}
