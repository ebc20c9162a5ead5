/*
 * Holds one password entry for storage, plus a set of _Show properties over the same backing
 * fields for a bound view. The stored properties are plain field accessors that a persistence
 * mapper can read and write. The _Show setters write those same fields through the inherited
 * SetProperty, each under its own _Show name. So a value set through Name_Show is what Name
 * returns and saves, while a value set through Name reaches a view only when that view reads the
 * property again.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;
using HelperLibrary;

namespace PasswordManager.Model
{
	/// <summary>
	/// Stored password entry and its _Show views of the same values. Change notices come only from
	/// the _Show properties, since the stored properties assign their fields directly.
	/// </summary>
	public class PasswordInfo : NotifyPropertyChanged
	{
		/// <summary>
		/// Each string field except id is shared by a stored property and its _Show twin, so both
		/// getters return the same value.
		/// </summary>
		private string id;
		private string no;
		private string name;
		private string pswd;
		private string url;
		private string remark;
		private DateTime? createTime;
		private DateTime? lastEditTime;

		/// <summary>
		/// Key marks ID as the primary key; it has no _Show twin, so nothing in this class raises a
		/// notice when it changes.
		/// </summary>
		[MaxLength(36)]
		[Key]
		public string ID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.id;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.id = value;
			}
		}

		[MaxLength(200)]
		public string NO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.no;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.no = value;
			}
		}

		[MaxLength(200)]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.name = value;
			}
		}

		[MaxLength(200)]
		public string PSWD
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.pswd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.pswd = value;
			}
		}

		[MaxLength(200)]
		public string URL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.url;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.url = value;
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
		/// Null leaves the time unset; neither time property has a _Show twin or raises a change
		/// notice.
		/// </summary>
		public DateTime? CreateTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.createTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.createTime = value;
			}
		}

		public DateTime? LastEditTime
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.lastEditTime;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.lastEditTime = value;
			}
		}

		/// <summary>
		/// The _Show properties are not mapped: each reads and writes its stored twin's field.
		/// </summary>
		[NotMapped]
		public string NO_Show
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.no;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The field goes by reference together with the name NO_Show, not NO, so the write
				// lands in the same no field that NO reads.
				this.SetProperty(ref this.no, value, "NO_Show");
			}
		}

		[NotMapped]
		public string Name_Show
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetProperty(ref this.name, value, "Name_Show");
			}
		}

		[NotMapped]
		public string PSWD_Show
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.pswd;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// As with the other _Show setters, a password set here also changes the persisted
				// PSWD, since both share pswd.
				this.SetProperty(ref this.pswd, value, "PSWD_Show");
			}
		}

		[NotMapped]
		public string URL_Show
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.url;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetProperty(ref this.url, value, "URL_Show");
			}
		}

		[NotMapped]
		public string Remark_Show
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.remark;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.SetProperty(ref this.remark, value, "Remark_Show");
			}
		}
	}
}
