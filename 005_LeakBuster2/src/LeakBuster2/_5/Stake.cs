/*
 * Groups player hands into stakes by their limit ID and derives each stake's label, table size and
 * ante text from the first hand of each group. GetAllStakes can either take hands directly or
 * first pick them through the hand selector from the module's selected player hands. It drops
 * hands that fail the pro/trial filter, buckets the rest in a dictionary keyed by LimitID, and
 * returns one Stake per bucket, sorted by Name. Is6Max and the two name properties are worked out
 * on each read from fields set during grouping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LeakBuster.BL;
using LeakBuster2._5;

namespace LeakBuster2._5
{
    public class Stake
    {
        public string GameTypeDescription;
        private bool _is6Max;
        public int GameTypeID;
        public int TotalHands;

        //name of stake
        private string name;
        public string Currency;

        internal List<IHM2PlayerHand> AllHands;

        /// <summary>
        /// A stored false is overridden whenever Name contains "5max" in any letter case. For
        /// example, Name "NL10 5Max" reads as true even after Is6Max = false, while a stored true
        /// is returned unchanged.
        /// </summary>
        public bool Is6Max
        {
            get
            {
                if (_is6Max == false && !string.IsNullOrEmpty(Name) && Name.ToLower().Contains("5max"))
                {
                    return true;
                }
                return _is6Max;
            }
            
            set
            {
                _is6Max = value;
            }
        }

        /// <summary>
        /// A hand matches only when it has at least five players and its LimitID equals GameTypeID.
        /// A four-player hand fails whatever its limit.
        /// </summary>
        public bool IsStakeSutisfied(IHM2PlayerHand hand)
        {
            if (hand.NumberOfPlayers < 5)
                return false;

            if (GameTypeID != hand.LimitID)
                return false;

            return true;
        }

        /// <summary>
        /// With a comma-separated Currency, each part is joined to GameTypeDescription, the
        /// trailing ", " is trimmed and the table size is appended. Currency "USD,EUR" with
        /// description "NL10" gives "USDNL10, EURNL10 - 6 Max". Otherwise the result is Currency
        /// followed by Name, and a null Currency gives just Name.
        /// </summary>
        public string NameAndCurrencyAndGameType
        {
            get
            {
                if (Currency != null && Currency.Contains(","))
                {
                    string result = "";
                    foreach (string curr in Currency.Split(','))
                    {
                        result += curr + GameTypeDescription + ", ";
                    }
                    if (result.EndsWith(", "))
                    {
                        result = result.Substring(0, result.Length - 2);
                    }

                    result += " - " + (Is6Max ? "6 Max" : "FR");
                    return result;
                }
                return Currency + Name;//if there is only one currency
            }
        }

        /// <summary>
        /// Builds the same joined list as NameAndCurrencyAndGameType but without the table-size
        /// suffix. Stakes built by GetAllStakes have an empty Currency, so for them this returns
        /// Name.
        /// </summary>
        public string NameAndCurrency
        {
            get
            {
                if (Currency != null && Currency.Contains(","))
                {
                    string result = "";

                    foreach (string curr in Currency.Split(','))
                    {
                        result += curr + GameTypeDescription + ", ";
                    }
                    if (result.EndsWith(", "))
                    {
                        result = result.Substring(0, result.Length - 2);
                    }

                    return result;
                }
                return Currency + Name;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        //constructor
        internal Stake()
        {
            // AllHands starts empty in both constructors, so GetAllStakes can AddRange onto it
            // without a null check.
            AllHands = new List<IHM2PlayerHand>();
        }

        internal Stake(string stakeName)
        {
            AllHands = new List<IHM2PlayerHand>();
            name = stakeName;
        }

        public static List<Stake> GetAllStakes(bool ShowAll, DateTime dtFrom, DateTime dtTo, string gameType, int limitHands, bool is5Max)
        {
            // Picks hands through the hand selector, using the module's currently selected player
            // hands as the source. The result is then grouped by the array overload.
            return GetAllStakes(HandSelection.HandSelector.SelectHands(is5Max, is5Max, false, ShowAll, dtFrom, dtTo, gameType, null, limitHands, LeakBusterModule.PTData.SelectedPlayerHands));
        }

        public static List<Stake> GetAllStakes(IHM2PlayerHand[] hands)
        {
            List<Stake> list = new List<Stake>();

            try
            {
                //hands grouped by limit
                Dictionary<int, List<IHM2PlayerHand>> Dictionary = new Dictionary<int, List<IHM2PlayerHand>>();

                foreach (IHM2PlayerHand hand in hands)
                {
                    // Hands rejected here never reach a bucket, so a limit whose hands all fail
                    // produces no stake at all.
                    if (HandProFilter.IsSutisfiedForProOrTrial(hand))
                    {
                        if (Dictionary.ContainsKey(hand.LimitID))
                        {
                            Dictionary[hand.LimitID].Add(hand);
                        }
                        else
                        {
                            Dictionary.Add(hand.LimitID, new List<IHM2PlayerHand>()
                            {
                                hand
                            });
                        }
                    }
                }
                foreach (KeyValuePair<int, List<IHM2PlayerHand>> keyValuePair in Dictionary)
                {
                    int stakeID = keyValuePair.Key;
                    List<IHM2PlayerHand> value = keyValuePair.Value;
                    if (value.Count != 0)
                    {
                        // The first hand in the bucket alone decides the table size, description,
                        // ante and currency text for the whole stake.
                        IHM2PlayerHand hand2 = value[0];

                        Stake s = new Stake()
                        {
                            Is6Max = hand2.NumberOfPlayers <= 6,

                            GameTypeDescription = hand2.GameTypeDescription
                        };

                        // Example: description "NL25", an ante of 50 cents in "USD" and six
                        // players give "NL25 - 0.5 USD". Nine players with no ante give "NL25 Full
                        // Ring". The ante number is formatted in the current culture.
                        s.Name =
                            s.GameTypeDescription +
                            (
                                //ante
                                (hand2.GameInfo.AnteInCents > 0) ?
                                    string.Format(" - {0} {1}", hand2.GameInfo.AnteInCents / 100.0, hand2.Currency)
                                :
                                    ""
                            ) +
                            (s.Is6Max ? "" : " Full Ring");

                        s.GameTypeID = stakeID;

                        s.Currency = "";
                        s.AllHands.AddRange(value);
                        list.Add(s);
                    }
                }
                // Stakes come out in alphabetical order of their built label, not in limit ID
                // order.
                list = list.OrderBy(o => o.Name).ToList<Stake>();
            }
            catch (Exception ex)
            {
                // The full exception text is logged before the exception is passed on to the
                // caller.
                Logger.Log("Stake.GetAllStakes ex: " + ex.ToString());
                throw ex;
            }
            return list;
        }

    }
}
