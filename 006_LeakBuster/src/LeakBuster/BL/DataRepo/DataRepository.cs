using System;
using System.Collections.Generic;

namespace LeakBuster.BL.DataRepo
{
    /// <summary>
    /// Base of the tracker repositories (PT3: Pt3DataRepository, PT4: CurrentPlayerProvider), reached
    /// through AppEnv.GetCurrentRepository. Like BaseConfig, every member throws
    /// NotImplementedException until a subclass overrides it.
    /// </summary>
    public class DataRepository
    {
        public virtual EventHandler QryProgress
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public virtual HM2PlayerHand_DB[] GetSelectedPlayerHands(string opponentsList)
        {
            throw new NotImplementedException();
        }

        public virtual string GetHHFromDBByHandID(int handid)
        {
            throw new NotImplementedException();
        }

        public virtual string QueryGetPlayersInHand(int handid)
        {
            throw new NotImplementedException();
        }

        public virtual string QueryGetBasicStatsForPlayer(int handid)
        {
            throw new NotImplementedException();
        }

        public virtual string QueryGetAllOpponents(string playerName, int numberOfHands, bool useNumberOfHands, bool runRake, DateTime fromDate, DateTime toDate)
        {
            throw new NotImplementedException();
        }

        public virtual List<string> GetCurrentPlayerIds()
        {
            throw new NotImplementedException();
        }

        public virtual List<Player> GetAllPlayers()
        {
            throw new NotImplementedException();
        }

        public virtual string GetCurrentPlayerHasPosTable()
        {
            throw new NotImplementedException();
        }

        public virtual string GetCurrentPlayerName()
        {
            throw new NotImplementedException();
        }

        public virtual void ChangeCurrentPlayer(Player o)
        {
            throw new NotImplementedException();
        }
    }
}
