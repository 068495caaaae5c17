using System.Collections.Generic;
using LeakBuster.BL;
using NpgsqlTypes;

namespace PokerConfiguration
{
	/// <summary>
	/// This class talks with the HM database to determine its configuration info.  It also is responsible
	/// for reading the HM.xml file which contains config information for LeakBuster.
	/// </summary>
	interface IDatabaseConfiguration
	{
		/// <summary>
		/// Must be called before AllDatabases or the path getters are used.
		/// </summary>
		void Init();

		string GetPokerSystemDataPath();
		string GetConfigPath();
		/// <summary>
		/// One entry for each database this configuration exposes.
		/// </summary>
		List<DBInfo> AllDatabases { get; }
	}
}
