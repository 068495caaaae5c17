/*
 * Carries connection settings for one database along with its poker system type and a default
 * flag. The == and != operators treat two instances as equal when HostName, Port, UserId and
 * Database match, ignoring the friendly name, password, system type and default flag. ToString
 * renders the name and address for logging.
 */
using System;
using System.Runtime.CompilerServices;
using LeakBuster.BL.Enums;
namespace LeakBuster.BL
{
	public class DBInfo
	{
		public string UserFriendlyName;

		public string HostName;

		public string Port;

		public string UserId;

		public string Pass;

		public string Database;

		public PokerSystemType PokerSystemType;

		public bool IsDefault;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DBInfo()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DBInfo(PokerSystemType pokerSystemType)
		{
			this.PokerSystemType = pokerSystemType;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator ==(DBInfo dbInfo1, DBInfo dbInfo2)
		{
			// Two nulls compare equal and exactly one null compares unequal. Otherwise the left
			// operand's four compared strings must be non-null, since Equals is called on them,
			// and each comparison is case-sensitive.
			if (ReferenceEquals(dbInfo1, null) && !ReferenceEquals(dbInfo2, null))
			{
				return false;
			}
			if (!ReferenceEquals(dbInfo1, null) && ReferenceEquals(dbInfo2, null))
			{
				return false;
			}
			return (ReferenceEquals(dbInfo1, null) && ReferenceEquals(dbInfo2, null)) || (dbInfo1.HostName.Equals(dbInfo2.HostName) && dbInfo1.Port.Equals(dbInfo2.Port) && dbInfo1.UserId.Equals(dbInfo2.UserId) && dbInfo1.Database.Equals(dbInfo2.Database));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator !=(DBInfo dbInfo1, DBInfo dbInfo2)
		{
			return !(dbInfo1 == dbInfo2);
		}

		/// <summary>
		/// How the database is named in the log, e.g. "Main (127.0.0.1:5432/trackerdb)".
		/// </summary>
		public override string ToString()
		{
			return UserFriendlyName + " (" + HostName + ":" + Port + "/" + Database + ")";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool Equals(DBInfo dbInfo)
		{
			return false;
		}
	}
}
