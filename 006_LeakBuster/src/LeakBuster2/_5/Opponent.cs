/*
 * Builds a ranked list of opponents from the current repository's query and attaches each one's
 * hands. Rows come through PostgresConnection.f_OlDbReader and are merged by player ID into win
 * and loss counts and a largest loss. The list is then sorted so the biggest losses come first and
 * cut to nbOpponents. Each kept opponent's hands are converted to HM2PlayerHand. The static
 * PostgresConnection.ShouldCancel flag is checked between opponents and reset before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Npgsql;
using System.Collections;
using LeakBuster.BL;
using LeakBuster.BL.Env;
using System.Runtime.CompilerServices;

namespace LeakBuster2._5
{
    public class Opponent
    {
        public int ID;
        public string Name;
        public int Wins;
        public int Losses;
        public double LargestLoss;
        public double Amount;
        public object Tag;
        public HM2PlayerHand[] AllHands;
        Player _player = null;

        public static List<Opponent> GetAllOpponents(string gameTypeID, int nbOpponents, bool is6Max, bool is5Max, DateTime dtFrom1, DateTime dtTo1)
        {

            PostgresConnection db = new PostgresConnection();
            List<Opponent> opponents = new List<Opponent>();
            string query = AppEnv.Instance.GetCurrentRepository().QueryGetAllOpponents(gameTypeID, nbOpponents, is6Max, is5Max, dtFrom1, dtTo1);

            try
            {
                // Keyed by player ID so that several rows for one player update a single Opponent,
                // while the list keeps first-seen order until the sort.
                Hashtable hashTableOpponents = new Hashtable();
                NpgsqlDataReader dr = db.f_OlDbReader(query);
                while (dr.Read())
                {
                    Opponent opp = new Opponent();
                    opp.ID = int.Parse(dr["PlayerID"].ToString());
                    if (hashTableOpponents.ContainsKey(opp.ID))
                    {
                        opp = hashTableOpponents[opp.ID] as Opponent;
                    }
                    else
                    {
                        hashTableOpponents.Add(opp.ID, opp);
                        opponents.Add(opp);
                    }

                    opp.Name = dr["PlayerName"].ToString();
                    // Amount is overwritten on every row, so it ends up holding the last row's
                    // value. The counters accumulate: rows of -5, +3 and -12 give Wins 1, Losses 2
                    // and LargestLoss -12.
                    opp.Amount = double.Parse(dr["Amount"].ToString());
                    opp.Wins += opp.Amount > 0 ? 1 : 0;
                    opp.Losses += opp.Amount < 0 ? 1 : 0;
                    // LargestLoss starts at 0, so only negative amounts replace it, and a player
                    // who never lost keeps 0.
                    opp.LargestLoss = opp.Amount < opp.LargestLoss ? opp.Amount : opp.LargestLoss;
                }
                dr.Close();
                db.Close();
            }
            catch (NpgsqlException e)
            {
                // Only a PostgresException with this one SQL state is swallowed, which keeps the
                // opponents read so far. Any other Npgsql error, including a non-Postgres one
                // whose cast yields null, is rethrown.
                if ((e as PostgresException)?.SqlState != "2201B")
                    throw e;
            }
            // An ascending sort puts the most negative LargestLoss first. GetRange keeps the first
            // nbOpponents, and a shorter list is kept whole.
            opponents = opponents.OrderBy(p => p.LargestLoss).ToList();
            if (opponents.Count >= nbOpponents) opponents = opponents.GetRange(0, nbOpponents);
            try
            {
                foreach (Opponent opp in opponents)
                {
                    // Throwing here ends the loop through the general catch below. Opponents
                    // already handled keep their hands, and the rest keep AllHands null.
                    if (PostgresConnection.ShouldCancel)
                        throw new Exception("Operation cancelled");
                    HM2PlayerHand_DB[] db_hands = AppEnv.Instance.GetCurrentRepository().GetSelectedPlayerHands(opp.ID.ToString());
                    List<HM2PlayerHand> hm2Hands = new List<HM2PlayerHand>();
                    foreach (HM2PlayerHand_DB hand_db in db_hands)
                    {
                        hm2Hands.Add(hand_db.ConvertToHM2Hand());
                    }
                    opp.AllHands = hm2Hands.ToArray();
                }
            }
            catch (NpgsqlException)
            {

            }
            catch (Exception)
            {

            }
            // Cleared so that a cancel request does not carry over into the next call.
            PostgresConnection.ShouldCancel = false;
            return opponents;

        }
    }
}
