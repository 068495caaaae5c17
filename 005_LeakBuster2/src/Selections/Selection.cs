/*
 * Reads and writes per-rank numeric records in the application's XML state document and matches
 * them against combination entries read from an encrypted data file. The section read is a
 * top-level element chosen by the 6-max flag when stake is null, otherwise the element
 * XmlStateStore finds for that stake. FindById parses one stored entry into a Selection.
 * GetSortedCombinations calls FindById for every rank a combination lists, keeps only qualifying
 * combinations and orders them by summed Value. LoadSelections builds a LeakRecord per stored
 * entry and attaches boards from ReadCombinations, while SaveSelection inserts or updates an entry
 * and retries once after recreating a default file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.CompilerServices;
using System.Xml;
using Selections;
using Licensing2;
using FilterDialogs;
using LeakBuster2._5;
using Localization;
using PokerHandFilters;
using PokerLeakReview;
using static LeakBuster2._5.UCStep7;
using SavedStateXml;
using LocalText;

namespace Selections
{
    /// <summary>
    /// One record keyed by rank; Id is matched against the first attribute of stored entries, and
    /// Value, MinBound, MaxBound and Price come from the semicolon-separated second attribute.
    /// </summary>
    class Selection
    {
        internal int Id;
        internal DisplayOptions Detail;
        internal double Value;
        internal double Price;
        internal double MinBound;
        internal double MaxBound;
        internal int Rank;
        private List<HandStatistics2> allHands;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Selection()
        {
        }
        /// <summary>
        /// Parameters map to fields by position, not by name: OOPFold becomes Value, OOPCall Price,
        /// OOPRaise MinBound and BetSize MaxBound, while Rank and Detail keep their defaults.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Selection(int playerRank, double OOPFold, double OOPCall, double OOPRaise, double BetSize, List<HandStatistics2> allHands)
        {
            this.Id = playerRank;
            this.Value = OOPFold;
            this.MinBound = OOPRaise;
            this.MaxBound = BetSize;
            this.Price = OOPCall;
            this.allHands = allHands;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Selection FindById(int rank, bool is6Max, Stake stake)
        {
            // Any failure, such as a missing element or attribute or an unparsable number, lands
            // in the empty catch and yields null, so callers cannot tell a missing rank from a
            // malformed one.
            try
            {
                XmlDocument doc = XmlStateStore.LoadDocument();
                XmlElement node;
                if (stake == null)
                    node = (XmlElement)doc.GetElementsByTagName(is6Max ? StringTable.GetString(727862) : StringTable.GetString(727854))[0];
                else
                    node = XmlStateStore.FindGameTypeElement(doc, stake);
                foreach (XmlNode n in ((XmlElement)node.GetElementsByTagName(StringTable.GetString(727876))[0]).ChildNodes)
                {
                    // The second attribute must hold at least four numbers, each rounded to two
                    // decimals.
                    string[] ss = n.Attributes[1].Value.ToString().Split(';');
                    double oneRaise = Math.Round(double.Parse(ss[0]), 2);
                    double betSize = Math.Round(double.Parse(ss[1]), 2);
                    double oneFold = Math.Round(double.Parse(ss[2]), 2);
                    double oneCall = Math.Round(double.Parse(ss[3]), 2);
                    // Through the constructor's mapping, ss[0] ends in Value, ss[1] in MinBound,
                    // ss[2] in MaxBound and ss[3] in Price, matching the order SaveSelection
                    // writes; "0.5;2;3;1.25;x" gives Value 0.5, MinBound 2, MaxBound 3, Price
                    // 1.25.
                    Selection asf = new Selection(int.Parse(n.Attributes[0].Value), oneRaise, oneCall, betSize, oneFold, new List<HandStatistics2>());
                    // The first entry with this rank is returned; every entry before it is parsed,
                    // so a bad earlier entry hides later ones.
                    if (asf.Id == rank)
                        return asf;
                }
            }
            catch(Exception)
            {
            }
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<LeakRecord> LoadSelections(bool is6Max, Stake stake)
        {
            List<LeakRecord> levelCharts = new List<LeakRecord>();
            try
            {
                // Combinations are read once and then scanned again for each stored entry.
                List<object[]> handsAndBoards = ReadCombinations(is6Max, stake);
                XmlDocument doc = XmlStateStore.LoadDocument();
                XmlElement node;
                if (stake == null)
                    node = (XmlElement)doc.GetElementsByTagName(is6Max ? StringTable.GetString(727898) : StringTable.GetString(727890))[0];
                else
                    node = XmlStateStore.FindGameTypeElement(doc, stake);
                foreach (XmlNode n in ((XmlElement)node.GetElementsByTagName(StringTable.GetString(727912))[0]).ChildNodes)
                {
                    // HandNames.GetAll()[myRank - 1] below needs a rank of at least 1 within the
                    // list; otherwise the exception stops the loop and the records built so far
                    // are returned.
                    int myRank = int.Parse(n.Attributes["Rank"].Value);
                    DisplayOptions c = XmlStateStore.ReadSettings((XmlElement)n);
                    Selection asf = new Selection(myRank, 0d, 0d, 0d, 0, null);
                    asf.Detail = c;
                    LeakRecord lc = new LeakRecord(LicenseState.Registered);
                    lc.SetHandName(StringTable.GetString(727934));
                    lc.SetHandName(HandNames.GetAll()[myRank - 1]);
                    lc.stake = stake;
                    lc.isSuited = stake == null ? is6Max : stake.Is6Max;
                    lc.frequency = int.Parse(n.Attributes[StringTable.GetString(727956)].Value);
                    // hb[3] is the rank list and hb[1] the board string from ReadCombinations, so
                    // each board whose combination contains this rank becomes an advice note.
                    foreach (object[] hb in handsAndBoards)
                    {
                        if ((hb[3] as List<int>).Contains(myRank))
                            lc.adviceNotes.Add(hb[1].ToString());
                    }
                    // In the layout SaveSelection writes, ss[3] is this entry's Price and ss[4]
                    // the Price stored for the rank before that save, or NaN.
                    string[] ss = n.Attributes[1].Value.ToString().Split(';');
                    double zrr = double.Parse(ss[3]);
                    double zhr = double.Parse(ss[4]);
                    lc.baseValue = zrr;
                    lc.cachedValue = zhr;
                    lc.description = LeakBuster2._.Mainf.GetRankDescription(myRank);
                    lc.context = asf;
                    lc.variant = 7;
                    levelCharts.Add(lc);
                }
            }
            catch (Exception)
            {
            }
            // On any exception the partially filled list is returned rather than an empty one.
            return levelCharts;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<object[]> ReadCombinations(bool is6Max, Stake stake)
        {
            try
            {
                List<object[]> list = new List<object[]>();
                string s = Localizer.ReadEncryptedFile(LicenseState.DataFolder + StringTable.GetString(727980), Localizer.CipherKey);
                XmlDocument doc2 = new XmlDocument();
                // A null resolver stops the loader from fetching external resources referenced by
                // the decrypted XML.
                doc2.XmlResolver = null;
                doc2.LoadXml(s);
                foreach (XmlElement x in ((XmlElement)((XmlElement)doc2.GetElementsByTagName(StringTable.GetString(728006))[0]).GetElementsByTagName(StringTable.GetString(728024))[0]).ChildNodes)
                {
                    // The first attribute lists ranks separated by commas.
                    string[] ss = x.Attributes[0].Value.Split(',');
                    double equity = 0;
                    string strHand = "";
                    List<int> listProcessing = new List<int>();
                    foreach (string str in ss)
                    {
                        // Each rank is padded with a space on both sides, so "3,7" builds " 3  7
                        // ".
                        strHand += " " + str + " ";
                        listProcessing.Add(int.Parse(str));
                    }
                    string boardCard = x.Attributes["Board"].Value;
                    // The object[] layout is {equity, board, hand text, rank list}; callers index
                    // it by position, so the order must not change.
                    list.Add(new object[] { equity, boardCard, strHand, listProcessing });
                }
                return list;
            }
            catch(Exception)
            {
            }
            // Decryption, parsing or lookup failures all return an empty list.
            return new List<object[]>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<object[]> GetSortedCombinations(bool is6Max, Stake stake)
        {
            try
            {
                List<object[]> list = new List<object[]>();
                string load = Localizer.ReadEncryptedFile(LicenseState.DataFolder + StringTable.GetString(728094), Localizer.CipherKey);
                XmlDocument doc2 = new XmlDocument();
                doc2.XmlResolver = null;
                doc2.LoadXml(load);
                foreach (XmlElement x in ((XmlElement)((XmlElement)doc2.GetElementsByTagName(StringTable.GetString(728120))[0]).GetElementsByTagName(StringTable.GetString(728138))[0]).ChildNodes)
                {
                    string[] ss = x.Attributes[0].Value.Split(',');
                    bool shouldAdd = true;
                    double equity = 0;
                    bool advancedFilter = true;
                    string strHand = "";
                    List<int> listProcessing = new List<int>();
                    foreach (string str in ss)
                    {
                        strHand += " " + str + " ";
                        listProcessing.Add(int.Parse(str));
                        // FindById reloads the state document on every call, once per rank of
                        // every combination.
                        Selection o = FindById(int.Parse(str), is6Max, stake);
                        // A combination is kept only if every rank it lists is stored and has a
                        // negative Value; the first rank that fails drops it.
                        if (o == null || o.Value >= 0)
                        {
                            shouldAdd = false;
                            break;
                        }
                        else
                        {
                            foreach (XmlAttribute xa in x.Attributes)
                            {
                                if (xa.Name.Equals("betsize") || xa.Name.Equals("raise"))
                                {
                                    // Filter values look like ">2.5" or "<2.5"; the first
                                    // character is dropped before parsing.
                                    bool isGreaterEqual = xa.Value.StartsWith(">");
                                    double filterValue = double.Parse(xa.Value.Substring(1));
                                    // A "betsize" filter checks MinBound and a "raise" filter
                                    // checks MaxBound.
                                    double valueToConsider = xa.Name.Equals("betsize") ? o.MinBound : o.MaxBound;
                                    // A ">" filter rejects when the value exceeds the limit, any
                                    // other prefix when it is below; with raise="<1" and MaxBound
                                    // 0.5, 0.5 < 1 rejects the combination.
                                    if ((isGreaterEqual && valueToConsider > filterValue) || (!isGreaterEqual && valueToConsider < filterValue))
                                    {
                                        advancedFilter = false;
                                        break;
                                    }
                                }
                            }
                            if (advancedFilter == false)
                                break;
                            // The sort key sums Value over the ranks; values of -0.2 and -0.3 give
                            // -0.5.
                            equity += o.Value;
                        }
                    }
                    if (shouldAdd && advancedFilter)
                    {
                        // Strips a trailing "% " from the padded hand text.
                        if (strHand.EndsWith("% "))
                            strHand = strHand.Substring(0, strHand.Length - 2);
                        string boardCard = x.Attributes["Board"].Value;
                        list.Add(new object[] { equity, boardCard, strHand, listProcessing });
                    }
                }

                // Selection sort ascending by summed Value, so the most negative combination comes
                // first.
                for (int i = 0; i < list.Count - 1; i++)
                {
                    int minIndex = i;
                    for (int j = i + 1; j < list.Count; j++)
                    {
                        if ((double)list[j][0] < (double)list[minIndex][0])
                            minIndex = j;
                    }
                    if (minIndex != i)
                    {
                        var oo = list[minIndex];
                        list[minIndex] = list[i];
                        list[i] = oo;
                    }
                }

                return list;
            }
            catch (Exception)
            {
            }
            return new List<object[]>();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveSelection(Selection asf, Stake stake, string name, bool is6Max, int scenarioLevel, bool original, bool isCustomScenario, DateTime startTime, DateTime endTime)
        {
            // Nothing is written unless XmlStateStore.IsSettingsMatch accepts these settings.
            if (XmlStateStore.IsSettingsMatch(stake, name, is6Max, scenarioLevel, original, isCustomScenario, startTime, endTime) == false)
                return;

            // Two attempts: a failed first attempt resets the store and retries, and a second
            // failure is rethrown.
            for (int i = 1; i <= 2; i++)
            {
                try
                {
                    // The stake's game-type element is added before loading so FindGameTypeElement
                    // can locate it below.
                    if (stake != null)
                        XmlStateStore.AddGameType(stake);

                    XmlDocument doc = XmlStateStore.LoadDocument();
                    XmlElement root;
                    if (stake == null)
                        root = (XmlElement)doc.GetElementsByTagName(original ? StringTable.GetString(728262) : StringTable.GetString(728254))[0];
                    else
                        root = XmlStateStore.FindGameTypeElement(doc, stake);

                    XmlElement scenarios = (XmlElement)root.GetElementsByTagName(StringTable.GetString(728276))[0];
                    XmlElement scenario = null;
                    // Existing entries are matched on the first attribute as text, e.g. Id 12
                    // against "12".
                    foreach (XmlNode node in scenarios.ChildNodes)
                    {
                        if (node.Attributes[0].Value.Equals(asf.Id.ToString()))
                        {
                            scenario = (XmlElement)node;
                            break;
                        }
                    }

                    // Runs before this save is applied, so oop holds the stored state from before
                    // this call; `original` is passed as the 6-max flag.
                    Selection oop = FindById(asf.Id, original, stake);

                    if (scenario == null)
                    {
                        scenario = doc.CreateElement(StringTable.GetString(728290));
                        XmlAttribute attr1 = doc.CreateAttribute(StringTable.GetString(728306));
                        attr1.Value = asf.Id.ToString();
                        scenario.Attributes.Append(attr1);
                        XmlAttribute attr = doc.CreateAttribute(StringTable.GetString(728314));
                        // Layout Value;MinBound;MaxBound;Price;earlier Price, which FindById and
                        // LoadSelections parse by position; NaN marks a rank with no earlier
                        // entry.
                        attr.Value = asf.Value.ToString() + ";" + asf.MinBound.ToString() + ";" + asf.MaxBound.ToString() + ";" + asf.Price.ToString() + ";" + (oop == null ? double.NaN : oop.Price).ToString();
                        scenario.Attributes.Append(attr);
                        XmlAttribute attrInitialLPM = doc.CreateAttribute(StringTable.GetString(728360));
                        attrInitialLPM.Value = asf.Rank.ToString();
                        scenario.Attributes.Append(attrInitialLPM);
                        scenarios.AppendChild(scenario);
                    }
                    else
                    {
                        // Updating rewrites the same two attributes by name and leaves the entry's
                        // position unchanged.
                        scenario.Attributes[StringTable.GetString(728384)].Value = asf.Value.ToString() + ";" + asf.MinBound.ToString() + ";" + asf.MaxBound.ToString() + ";" + asf.Price.ToString() + ";" + (oop == null ? double.NaN : oop.Price).ToString();
                        scenario.Attributes[StringTable.GetString(728430)].Value = asf.Rank.ToString();
                    }

                    // Settings are recorded on the entry before the whole document is saved.
                    XmlStateStore.UpsertSettingsRecord(doc, scenario, name, is6Max, scenarioLevel, isCustomScenario, startTime, endTime);
                    XmlStateStore.SaveDocument(doc);
                }
                catch (Exception ex)
                {
                    // On the first failure the default file is recreated, the exception is logged
                    // and the loop runs again.
                    if (i == 2)
                        throw ex;
                    XmlStateStore.CreateDefaultFile();
                    Logger.Log(StringTable.GetString(728454) + ex.ToString());
                    continue;
                }
                // Leaves the loop after a successful save, so the second attempt runs only after a
                // failure.
                break;
            }
        }
    }
}
