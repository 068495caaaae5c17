using PokerHandStats;

namespace Pt3DataRepo
{
    /// <summary>
    /// PokerTracker 3 repository: the PostgreSQL queries of PostgresHandRepository. The plain queries
    /// read `player` and `sharedcombophands` unqualified and `HANDSPLAYERS`/`hands` under the schema
    /// name, so the schema is PostgreSQL's default one, where the unqualified names are found too.
    /// </summary>
    internal class Pt3DataRepository : PostgresHandRepository
    {
        public Pt3DataRepository()
        {
            SetSchemaName("public");
        }
    }
}
