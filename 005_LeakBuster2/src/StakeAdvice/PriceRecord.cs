/*
 * Reads and writes per-level price entries, with their advice texts, in an XML state document
 * obtained from XmlStateStore. Each method first picks a root element: a tag chosen by the
 * tournament flag when no Stake is given, or the game-type element for that Stake. It then takes
 * the first container element under that root and works on the entry elements inside it.
 * FindRecord returns one parsed entry, LoadAdvices turns entries into LeakRecord objects, and
 * LoadSortedTexts returns translated advice texts ordered by their numeric key. SaveRecord upserts
 * one entry, replaces its advice children and saves the document, retrying once after recreating
 * the default file.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using LeakBuster2._5;

namespace StakeAdvice
{
    /// <summary>
    /// One stored entry; Id is the key that FindRecord and SaveRecord match entries on.
    /// </summary>
    class PriceRecord
    {
        internal int Id;
        /// <summary>
        /// Set only in LoadAdvices, from the settings record read off the entry element.
        /// </summary>
        internal FilterDialogs.DisplayOptions Source;
        /// <summary>
        /// The constructor leaves Rank at 0; SaveRecord writes whatever value it holds.
        /// </summary>
        internal int Rank;
        internal double Odds;
        internal double Margin;


      

        /// <summary>
        /// Copies the three arguments into Id, Odds and Margin in that order; Source and Rank keep
        /// their defaults.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal PriceRecord(int stakeLvl, double bb, double blindLvl)
        {
            Id = stakeLvl;
            Odds = bb;
            Margin = blindLvl;
        }

        /// <summary>
        /// Scans entries in document order and returns the first whose Id equals stakelvl. It
        /// returns null when none matches or when anything fails, such as a missing root, a missing
        /// attribute or an unparsable value. A parse failure on an earlier entry ends the scan even
        /// if a later entry would have matched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PriceRecord FindRecord(int stakelvl, bool tourBuyins, LeakBuster2._5.Stake st)
        {
            try
            {
                XmlDocument xmlDoc = SavedStateXml.XmlStateStore.LoadDocument();
                XmlElement curBuyinsRoot;
                if (st == null)
                    curBuyinsRoot = (XmlElement)(xmlDoc.GetElementsByTagName(tourBuyins ? LocalText.StringTable.Get(728508) : LocalText.StringTable.Get(728500))[0]);
                else
                    curBuyinsRoot = SavedStateXml.XmlStateStore.FindGameTypeElement(xmlDoc, st);
                // GetElementsByTagName searches all descendants, so entries nested deeper under
                // the container are included too.
                foreach (XmlNode node in ((XmlElement)curBuyinsRoot.GetElementsByTagName(LocalText.StringTable.Get(728522))[0]).GetElementsByTagName(LocalText.StringTable.Get(728536)))
                {
                    // Attributes are read by position: an int id, then odds rounded to 2 places
                    // and margin to 1 (e.g. 0.456 gives 0.46 and 12.34 gives 12.3). SaveRecord
                    // appends new entries' attributes in id, odds, margin order, which keeps this
                    // positional read valid.
                    PriceRecord opt = new PriceRecord(Int32.Parse(node.Attributes[0].Value), Math.Round(Double.Parse(node.Attributes[1].Value), 2), Math.Round(Double.Parse(node.Attributes[2].Value), 1));
                    if (opt.Id == stakelvl)
                        return opt;
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Builds one LeakRecord per entry element, reading attributes by name rather than by
        /// position. On an exception the error is logged and the records built up to that point are
        /// returned, so the list can be partial.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<PokerLeakReview.LeakRecord> LoadAdvices(bool tourBuyins, LeakBuster2._5.Stake st)
        {
            List<PokerLeakReview.LeakRecord> optimumBuyins = new List<PokerLeakReview.LeakRecord>();
            try
            {
                XmlDocument xmlDoc = SavedStateXml.XmlStateStore.LoadDocument();
                XmlElement optimumBuyinsRoot;
                if (st == null)
                    optimumBuyinsRoot = (XmlElement)(xmlDoc.GetElementsByTagName(tourBuyins ? LocalText.StringTable.Get(728560) : LocalText.StringTable.Get(728552))[0]);
                else
                    optimumBuyinsRoot = SavedStateXml.XmlStateStore.FindGameTypeElement(xmlDoc, st);
                foreach(XmlNode node in ((XmlElement)optimumBuyinsRoot.GetElementsByTagName(LocalText.StringTable.Get(728574))[0]).GetElementsByTagName(LocalText.StringTable.Get(728588)))
                {
                    // The LeakRecord is constructed with the current registration state.
                    PokerLeakReview.LeakRecord curOpt = new PokerLeakReview.LeakRecord((Licensing2.LicenseState.Registered) ? true : false);
                    int curA = Int32.Parse(node.Attributes[LocalText.StringTable.Get(728604)].Value);
                    curOpt.SetHandName(HandAnalysis.HandAnalysisControl.GetPeriodLabel(curA));
                    curOpt.baseValue = Double.Parse(node.Attributes[LocalText.StringTable.Get(728612)].Value);
                    curOpt.cachedValue = Double.Parse(node.Attributes[LocalText.StringTable.Get(728632)].Value);
                    curOpt.frequency = Int32.Parse(node.Attributes[LocalText.StringTable.Get(728652)].Value);
                    // With no Stake this copies the tournament flag; otherwise it takes the
                    // Stake's Is6Max.
                    curOpt.isSuited = curOpt.isSuited = st == null ? tourBuyins : st.Is6Max;
                    curOpt.stake = st;
                    // The context record carries only the entry's id, with Odds and Margin at 0,
                    // plus the settings read from the element.
                    PriceRecord blindL = new PriceRecord(curA, 0, 0);
                    blindL.Source = SavedStateXml.XmlStateStore.ReadSettings((XmlElement)node);
                     
                    curOpt.context = blindL;
                    // Every advice child of the entry is one advice note, in document order; the
                    // settings record beside them is not.
                    foreach (XmlNode phNode in node.ChildNodes)
                        if (phNode.Name == LocalText.StringTable.Get(728940))
                            curOpt.adviceNotes.Add(phNode.InnerText);
                    // Every record built here gets variant 6.
                    curOpt.variant = 6;
                    optimumBuyins.Add(curOpt);

                }
            }
            catch (Exception e01)
            {
                // Only logged; the method still returns the list collected so far.
                Logger.Log(e01.ToString());
            }
            return optimumBuyins;
        }


      

        /// <summary>
        /// Collects every advice child of every entry as a numeric key and translated text, then
        /// orders them by key. Any failure returns an empty list, not a partial one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static List<string> LoadSortedTexts(bool tourBuyins, LeakBuster2._5.Stake sx)
        {
            try
            {
                // Each item is a two-slot array: [0] the parsed double key and [1] the translated
                // text.
                List<object[]> bl = new List<object[]>();
                XmlDocument xmlDoc = SavedStateXml.XmlStateStore.LoadDocument();
                XmlElement optimumBuyinsRoot;
                if (sx == null)
                    optimumBuyinsRoot = (XmlElement)(xmlDoc.GetElementsByTagName(tourBuyins ? LocalText.StringTable.Get(728684) : LocalText.StringTable.Get(728676))[0]);
                else
                    optimumBuyinsRoot = SavedStateXml.XmlStateStore.FindGameTypeElement(xmlDoc, sx);
                foreach (XmlNode blindNode in ((XmlElement)optimumBuyinsRoot.GetElementsByTagName(LocalText.StringTable.Get(728698))[0]).GetElementsByTagName(LocalText.StringTable.Get(728712)))
                {
                    // Each advice child must have a numeric first attribute; one that fails to
                    // parse makes the whole method return an empty list. The settings record
                    // beside them is skipped.
                    foreach (XmlNode innNode in blindNode.ChildNodes)
                        if (innNode.Name == LocalText.StringTable.Get(728940))
                            bl.Add(new object[] {
                                Double.Parse(innNode.Attributes[0].Value),
                                (Localization.Localizer.Translate((string)(innNode.InnerText)))
                            });
                }
                // Selection sort by key: each pass finds the smallest key at or after i and swaps
                // it into place. For keys 3, 1, 2, pass 0 gives 1, 3, 2 and pass 1 gives 1, 2, 3.
                // The last position needs no pass, and lists of 0 or 1 items skip the loop. Equal
                // keys may change order.
                for (int i = 0; i < bl.Count - 1; i++)
                {// finding the lowest among the rest
                    int sri = i;
                    for (int j = i + 1; j < bl.Count; j++)
                        if ((double)bl[j][0] < (double)bl[sri][0])
                            sri = j;
                    if (sri != i)
                    { // performing the swap
                        object[] tbo = bl[sri];
                        bl[sri] = bl[i];
                        bl[i] = tbo;
                    }
                }
                // Only the texts are returned; the keys are dropped after sorting.
                List<string> orderedBlindLevelsCommaSeparated = new List<string>();
                foreach (object[] o3 in bl)
                    orderedBlindLevelsCommaSeparated.Add(o3[1].ToString());
                return orderedBlindLevelsCommaSeparated;
            }
            catch (Exception)
            {
            }
            return new List<string>();
        }

        /// <summary>
        /// Writes emm and its advices under the root for st or the tournament flag, after first
        /// checking the settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SaveRecord(PriceRecord emm, List<Object[]> allAdvices, LeakBuster2._5.Stake st, string gameType4Max, bool sixMax, int limit, bool tournaments, bool hu, DateTime startDate, DateTime endDate)
        {
            // Nothing is written when the given settings do not match.
            if (!SavedStateXml.XmlStateStore.IsSettingsMatch(st, gameType4Max, sixMax, limit, tournaments, hu, startDate, endDate))
                return;

            // At most two attempts; a failure on the first recreates the default file and starts
            // again from loading the document.
            for (int iTries = 1; iTries <= 2; iTries++)
            {
                try
                {
                    if (st != null)
                        SavedStateXml.XmlStateStore.AddGameType(st);
                    XmlDocument xmlDoc = SavedStateXml.XmlStateStore.LoadDocument();
                    XmlElement optimumBuyinsRoot;
                    if (st == null)
                        optimumBuyinsRoot = (XmlElement)(xmlDoc.GetElementsByTagName(tournaments ? LocalText.StringTable.Get(728736) : LocalText.StringTable.Get(728728))[0]);
                    else
                        optimumBuyinsRoot = SavedStateXml.XmlStateStore.FindGameTypeElement(xmlDoc, st);
                    XmlElement optimumBuyinsNode = (XmlElement)(optimumBuyinsRoot.GetElementsByTagName(LocalText.StringTable.Get(728750))[0]);
                    XmlElement thisBuyinNode = null;
                    // Only direct children of the container are checked, matched by comparing
                    // their first attribute with Id as a string.
                    foreach (XmlNode anyBuyin in optimumBuyinsNode.ChildNodes)
                    {
                        if (anyBuyin.Attributes[0].Value.Equals(emm.Id.ToString()))
                        {
                            thisBuyinNode = (XmlElement)anyBuyin;
                            break;
                        }
                    }
                    // A new entry gets five attributes in this order; the first three must stay
                    // id, odds, margin for FindRecord's positional read.
                    if (thisBuyinNode == null)
                    {
                        thisBuyinNode = (XmlElement)(xmlDoc.CreateElement(LocalText.StringTable.Get(728764)));
                        XmlAttribute xmlAttrBuyin = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728780));
                        xmlAttrBuyin.Value = emm.Id.ToString();
                        thisBuyinNode.Attributes.Append(xmlAttrBuyin);
                        XmlAttribute xmlAttrBB = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728788));
                        xmlAttrBB.Value = emm.Odds.ToString();
                        thisBuyinNode.Attributes.Append(xmlAttrBB);
                        XmlAttribute xmlAttrBlindLvl = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728810));
                        xmlAttrBlindLvl.Value = emm.Margin.ToString();
                        thisBuyinNode.Attributes.Append(xmlAttrBlindLvl);

                        XmlAttribute xmlAttrOptimumBlindLvl = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728830));
                        // The optimum value comes from the stored record for this id, or NaN when
                        // FindRecord finds none.
                        PriceRecord ost = FindRecord(emm.Id, tournaments, st);
                        xmlAttrOptimumBlindLvl.Value = (ost == null ? double.NaN : ost.Margin).ToString();
                        thisBuyinNode.Attributes.Append(xmlAttrOptimumBlindLvl);

                        XmlAttribute xmlAttrSize = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728850));
                        xmlAttrSize.Value = emm.Rank.ToString();
                        thisBuyinNode.Attributes.Append(xmlAttrSize);

                        optimumBuyinsNode.AppendChild(thisBuyinNode);
                    }
                    else
                    {
                        // For an existing entry only these three values are updated; the id and
                        // optimum attributes keep their earlier values.
                        thisBuyinNode.Attributes[LocalText.StringTable.Get(728874)].Value = emm.Odds.ToString();
                        thisBuyinNode.Attributes[LocalText.StringTable.Get(728896)].Value = emm.Margin.ToString();
                        thisBuyinNode.Attributes[LocalText.StringTable.Get(728916)].Value = emm.Rank.ToString();
                    }
                    // The settings record is upserted before the advices are replaced; the removal
                    // loop below deletes only advice-named children, so it survives.
                    SavedStateXml.XmlStateStore.UpsertSettingsRecord(xmlDoc, thisBuyinNode, gameType4Max, sixMax, limit, hu, startDate, endDate);

                    // adding the advices, in place of those of an earlier save
                    for (int i = thisBuyinNode.ChildNodes.Count - 1; i >= 0; i--)
                        if (thisBuyinNode.ChildNodes[i].Name == LocalText.StringTable.Get(728940))
                            thisBuyinNode.RemoveChild(thisBuyinNode.ChildNodes[i]);
                    // Each advice array supplies [0] as the attribute that LoadSortedTexts sorts
                    // on and [1] as the element text.
                    foreach (Object[] ao in allAdvices)
                    {
                        XmlElement blindNode = (XmlElement)(xmlDoc.CreateElement(LocalText.StringTable.Get(728940)));
                        XmlAttribute xmlAttrBlindLvl = xmlDoc.CreateAttribute(LocalText.StringTable.Get(728956));
                        xmlAttrBlindLvl.Value = ao[0].ToString();
                        blindNode.Attributes.Append(xmlAttrBlindLvl);
                        blindNode.InnerText = ao[1].ToString();
                        thisBuyinNode.AppendChild(blindNode);
                    }
                    // The document is saved only after every change to it has been made.
                    SavedStateXml.XmlStateStore.SaveDocument(xmlDoc);
                }
                catch (Exception e518)
                {
                    // A second failure propagates to the caller.
                    if (iTries == 2) throw e518;
                    // The default file is recreated and the failure logged before the retry.
                    SavedStateXml.XmlStateStore.CreateDefaultFile();
                    Logger.Log(LocalText.StringTable.Get(728972) + e518.ToString());
                    continue; // 2nd try will cause the catched exc be thrown
                }
                // Leaves the retry loop after a successful save.
                break;
            }
        }
    }
}
