/*
 * Reads and writes equity statistics kept in the XML state document from XmlStateStore, and turns
 * them into report rows and sorted filter names. Each method loads the whole document and picks a
 * wrapper element: a fixed top-level section chosen by a flag, or the game-type element for a
 * given stake. It then reads or edits a child such as SampleInfo or CardList, and the writing
 * methods save the whole document back. LoadSnapshot is the shared reader: SelectLatestSnapshot,
 * MakeSense and SaveNonAllInData try it with defaultSection false first and fall back to true.
 * MakeSense places each loaded entry on a linear scale built from hard-coded per-hand anchors, and
 * the two sorting methods match entries against filter definitions read from encrypted config
 * files. Most failures are swallowed and become defaults, nulls or empty lists, while the two save
 * methods retry once after recreating the default file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ReportModels;
using PokerLeakReview;
using SavedStateXml;
using Localization;
using App.Lookup;
using StatPreviewForms;

namespace CharacterStats
{
    /// <summary>
    /// An in-memory copy of one equity section: the header values read from the section's child
    /// elements, plus its per-hand entries. LoadSnapshot fills instances and SaveNonAllInData
    /// writes them back.
    /// </summary>
    class StatSnapshot
    {
        /// <summary>
        /// Entries in CardList document order. LoadSnapshot may leave some out when their ViewType
        /// reads false.
        /// </summary>
        internal List<AdviceEntry> Stats = new List<AdviceEntry>();
        /// <summary>
        /// Score and Level hold the ChipEV and GG values rounded to two decimals. Level is the
        /// value tested against GGFilterAt thresholds in the sorting methods.
        /// </summary>
        internal double Score, Level;
        /// <summary>
        /// Filled from the AllInEquity element and written back to it.
        /// </summary>
        internal float Weight;
        /// <summary>
        /// Filled from the AllInCount element.
        /// </summary>
        internal int Rank;
        /// <summary>
        /// Filled from the NonAllInCount element.
        /// </summary>
        internal int Streak;
        /// <summary>
        /// Filled from the FoldCount element. MakeSense hands it back to its caller through
        /// allInCount.
        /// </summary>
        internal int Total;
        internal List<String> equityFiltersList = new List<string>();
        /// <summary>
        /// Kept as the raw Date text. SelectLatestSnapshot compares snapshots with DateTime.Parse
        /// on this value, so it must parse under the current culture or that comparison throws.
        /// </summary>
        internal string Timestamp;
        /// <summary>
        /// Filled by XmlStateStore.ReadSettings from the section element.
        /// </summary>
        internal FilterDialogs.DisplayOptions Identity;
        /// <summary>
        /// Starts as PreFlop; LoadSnapshot replaces it with the integer in Stage. MakeSense
        /// produces no rows while it is PreFlop.
        /// </summary>
        internal ResultKind Status = ResultKind.PreFlop;
        /// <summary>
        /// Read from the optional "crippled" attribute and stays false when the attribute is
        /// absent. SaveNonAllInData writes userPaysRakeBack into that attribute.
        /// </summary>
        internal bool IsActive;

        /// <summary>
        /// Loads the document and discards the result, so any effect comes from LoadDocument
        /// itself.
        /// </summary>
        internal static void Prepare() { XmlStateStore.LoadDocument(); }


        /// <summary>
        /// Reads the count and releaseMode attributes of the first SampleInfo under the chosen
        /// wrapper. Without a stake, allIn picks the first EquityAllIn or EquityNonAllIn element
        /// anywhere in the document; with a stake, the stake's game-type element is used. On
        /// failure releaseMode keeps whatever the caller passed in.
        /// </summary>
        internal static void ReadVersionInfo(ref int allInCount, ref string releaseMode, bool allIn, LeakBuster2._5.Stake stake)
        {
            XmlDocument util = new XmlDocument();
            try
            {
                util = XmlStateStore.LoadDocument();
                XmlElement wrapperEv;
                if (stake == null)
                    wrapperEv = (XmlElement)util.GetElementsByTagName(allIn ? "EquityAllIn" : "EquityNonAllIn")[0];
                else
                    wrapperEv = XmlStateStore.FindGameTypeElement(util, stake);
                // GetElementsByTagName searches all descendants, so this is the first SampleInfo
                // at any depth below the wrapper.
                XmlElement elementSE = (XmlElement)wrapperEv.GetElementsByTagName("SampleInfo")[0];
                // Int32.Parse throws on a missing or non-numeric count, which lands in the catch.
                allInCount = Int32.Parse(elementSE.Attributes["count"].Value);
                releaseMode = elementSE.Attributes["releaseMode"].Value;
            }
            catch (Exception)
            {
                // The fallback also replaces a count parsed just before a later failure, for
                // example when the releaseMode attribute is missing.
                allInCount = 30;
            }

        }
        /// <summary>
        /// Sets count on every SampleInfo in the whole document, across all sections and game
        /// types, and then saves. Saving comes after the loop, so an element without a count
        /// attribute throws before anything reaches disk, and the error is swallowed.
        /// </summary>
        internal static void UpdateVersionAttributes(int countNeeded)
        {
            XmlDocument xdEquity = new XmlDocument();
            try
            {
                xdEquity = XmlStateStore.LoadDocument();
                foreach (XmlElement elementSE in xdEquity.GetElementsByTagName("SampleInfo"))
                    elementSE.Attributes["count"].Value = countNeeded.ToString();
                XmlStateStore.SaveDocument(xdEquity);
            }
            catch (Exception)
            { }
        }
        /// <summary>
        /// Writes the given text into the lastUpdated attribute of the first SampleInfo under the
        /// chosen wrapper and saves. The wrapper is picked the same way as in ReadVersionInfo. Any
        /// error is swallowed and the stored file stays unchanged.
        /// </summary>
        internal static void SetNodeValue(string crippledFileFix, bool allIn, LeakBuster2._5.Stake stake)
        {
            XmlDocument xdEquity = new XmlDocument();
            try
            {
                xdEquity = XmlStateStore.LoadDocument();
                XmlElement wrapperEv;
                if (stake == null)
                    wrapperEv = (XmlElement)xdEquity.GetElementsByTagName(allIn ? "EquityAllIn" : "EquityNonAllIn")[0];
                else
                    wrapperEv = XmlStateStore.FindGameTypeElement(xdEquity, stake);
                XmlElement smplInfo = (XmlElement)wrapperEv.GetElementsByTagName("SampleInfo")[0];
                smplInfo.Attributes["lastUpdated"].Value = crippledFileFix;
                XmlStateStore.SaveDocument(xdEquity);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Pull All Data for each gap for each card combination.
        /// </summary>
        /// <param name="allIn"></param>
        /// <param name="stake"></param>
        /// <returns></returns>
        internal static List<AdviceEntry> SerializeAllGapsForCardTypes(bool allIn, LeakBuster2._5.Stake stake)
        {
            // Reads the name, gap and per attributes of each child of the first CardList, which is
            // the attribute layout SaveStatEntries writes. Any error returns an empty list, so
            // entries parsed before the error are dropped too.
            List<AdviceEntry> allStatInfos = new List<AdviceEntry>();

            //Load Card Information
            XmlDocument equityXML = new XmlDocument();
            try
            {
                equityXML = XmlStateStore.LoadDocument();
                XmlElement elementAllIn;
                if (stake == null)
                    elementAllIn = (XmlElement)equityXML.GetElementsByTagName(allIn ? "EquityAllIn" : "EquityNonAllIn")[0];
                else
                    elementAllIn = XmlStateStore.FindGameTypeElement(equityXML, stake);
                // The foreach casts every child to XmlElement, so a comment or text node inside
                // CardList throws an InvalidCastException and the method returns an empty list.
                foreach (XmlElement elementStatInfo in ((XmlElement)elementAllIn.GetElementsByTagName("CardList")[0]).ChildNodes)
                {
                    AdviceEntry si = new AdviceEntry();
                    si.Id = elementStatInfo.Attributes["name"].Value;
                    // float.Parse uses the current culture, the same culture SaveStatEntries uses
                    // when it writes these values with ToString.
                    si.Gap = float.Parse(elementStatInfo.Attributes["gap"].Value);
                    si.MaxValue = float.Parse(elementStatInfo.Attributes["per"].Value);
                    // Entries whose gap equals per are left out: gap 2 with per 2 is skipped, gap
                    // 2 with per 5 is kept.
                    if (si.Gap != si.MaxValue)
                        allStatInfos.Add(si);
                }
            }
            catch (Exception)
            {
                return new List<AdviceEntry>();
            }
            return allStatInfos;
        }

        /// <summary>
        /// Save all info for each group in AllGaps.
        /// </summary>
        /// <param name="allStatInfos"></param>
        /// <param name="allIn"></param>
        /// <param name="totalHandsTaggedForReleaseDB"></param>
        /// <param name="stake"></param>
        internal static void SaveStatEntries(List<AdviceEntry> allStatInfos, bool allIn, int totalHandsTaggedForReleaseDB, LeakBuster2._5.Stake stake)
        {
            // Replaces the CardList of the chosen section with one StatInfo element per entry,
            // holding name, per and gap attributes. On the first failure it recreates the default
            // file, logs and runs the whole attempt again from a fresh load. A second failure is
            // thrown to the caller.
            for (int i = 1; i <= 2; i++) // try twice
            {
                try
                {
                    // Runs before the document is loaded, so the copy loaded and saved below
                    // includes whatever AddGameType stores for this stake.
                    if (stake != null)
                        XmlStateStore.AddGameType(stake);
                    XmlDocument equityXML = XmlStateStore.LoadDocument();
                    XmlElement elementAllIn;
                    if (stake == null)
                        elementAllIn = (XmlElement)equityXML.GetElementsByTagName(allIn ? "EquityAllIn" : "EquityNonAllIn")[0];
                    else
                        elementAllIn = XmlStateStore.FindGameTypeElement(equityXML, stake);
                    // Needs an existing CardList with a lastUpdated attribute; without either,
                    // this attempt throws and goes to the retry path.
                    XmlElement elementCards = (XmlElement)elementAllIn.GetElementsByTagName("CardList")[0];
                    // The stamp is the short date in the current culture, a marker and the hand
                    // total. For example, a total of 120 ends the value with
                    // ":GapsAddedFromNewHands:120".
                    elementCards.Attributes["lastUpdated"].Value = DateTime.Now.ToShortDateString() + ":GapsAddedFromNewHands:" + totalHandsTaggedForReleaseDB;
                    // Clearing the children means the saved list replaces the old entries rather
                    // than merging with them.
                    elementCards.InnerXml = "";
                    foreach (AdviceEntry si in allStatInfos)
                    {
                        XmlElement elementStatInfo = equityXML.CreateElement("StatInfo");
                        XmlAttribute attributeConst = equityXML.CreateAttribute("name");
                        attributeConst.Value = si.Id.ToString();
                        elementStatInfo.Attributes.Append(attributeConst);
                        XmlAttribute attributeMonkey = equityXML.CreateAttribute("per");
                        attributeMonkey.Value = si.MaxValue.ToString();
                        elementStatInfo.Attributes.Append(attributeMonkey);
                        XmlAttribute attributeGorilla = equityXML.CreateAttribute("gap");
                        attributeGorilla.Value = si.Gap.ToString();
                        elementStatInfo.Attributes.Append(attributeGorilla);
                        elementCards.AppendChild(elementStatInfo);
                    }
                    XmlStateStore.SaveDocument(equityXML);
                    // Leaves the retry loop once the save succeeds, so the second attempt only
                    // runs after a failure.
                    break;
                }
                catch (Exception ex)
                {
                    // On the second attempt the exception propagates instead of resetting the file
                    // again.
                    if (i == 2)
                        throw ex;
                    // Recreates the default file before the retry, which then starts over from
                    // LoadDocument.
                    XmlStateStore.CreateDefaultFile();
                    Logger.Log("SerializeAllGapsForCardTypes Catch (Firt Try)" + ex.ToString());
                    continue;
                }
            }
        }

        /// <summary>
        /// Update a stored value for the player.
        /// </summary>
        /// <param name="strPlayerName"></param>
        /// <param name="isSimulator"></param>
        /// <param name="allIn"></param>
        /// <param name="releaseMode"></param>
        /// <param name="value"></param>
        /// <param name="stake"></param>
        internal static void SetChildValue(string strPlayerName, bool isSimulator, bool allIn, bool releaseMode, bool value, LeakBuster2._5.Stake stake)
        {
            // Without a stake, releaseMode picks EquityNewRelease or EquityDefaultRelease as the
            // wrapper. isSimulator and allIn then pick one of four player-info element names
            // inside it. The document is saved even when no player matched, and any error is
            // swallowed.
            try
            {
                XmlDocument equityXML = XmlStateStore.LoadDocument();
                XmlElement wrapperEv;
                if (stake == null)
                    wrapperEv = (XmlElement)equityXML.GetElementsByTagName(releaseMode ? "EquityNewRelease" : "EquityDefaultRelease")[0];
                else
                    wrapperEv = XmlStateStore.FindGameTypeElement(equityXML, stake);
                XmlElement ePlayerInfo = (XmlElement)(isSimulator ? wrapperEv.GetElementsByTagName(allIn ? "SimPlayerInfoAllIn" : "SimPlayerInfoNonAllIn")[0] : wrapperEv.GetElementsByTagName(allIn ? "PlayerInfoAllIn" : "PlayerInfoNonAllIn")[0]);

                foreach (XmlNode n in ePlayerInfo.GetElementsByTagName("Player"))
                {
                    // Case-sensitive ordinal match on the first child's text. Only the first
                    // matching Player is changed because of the break.
                    if (n.ChildNodes[0].InnerText.Equals(strPlayerName))
                    {
                        // Writes the seventh child as "True" or "False", text that bool.Parse can
                        // read back.
                        n.ChildNodes[6].InnerText = value.ToString();
                        break;
                    }
                }
                XmlStateStore.SaveDocument(equityXML);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Load variable info from xml for player.
        /// </summary>
        /// <param name="playerReadMode"></param>
        /// <param name="overNightCaching"></param>
        /// <param name="crippledFileFix"></param>
        /// <param name="crippledFileFixDate"></param>
        /// <returns></returns>
        internal static StatSnapshot SelectLatestSnapshot(bool playerReadMode, ref bool overNightCaching, ref bool crippledFileFix, ref string crippledFileFixDate)
        {
            //Load Player Information
            StatSnapshot lcEdd = LoadSnapshot(false, playerReadMode, true, null, true);
            // Each candidate is read from the EquityNonAllIn child first and from EquityAllIn only
            // when that returns null. This first pair comes from under EquityNewRelease because
            // isSimulator is true, and it keeps entries with a false ViewType because
            // loadCachedEquity is true.
            if (lcEdd == null)
                lcEdd = LoadSnapshot(true, playerReadMode, true, null, true);

            // The second candidate is read the same way from under EquityDefaultRelease.
            StatSnapshot lccEdd = LoadSnapshot(false, playerReadMode, false, null, true);
            if (lccEdd == null)
                lccEdd = LoadSnapshot(true, playerReadMode, false, null, true);

            // When both candidates are null, encEdd stays null and the game-type loop below takes
            // the first snapshot it finds.
            StatSnapshot encEdd = null;
            if (lcEdd == null)
            {
                encEdd = lccEdd;
            }
            else if (lccEdd == null)
            {
                encEdd = lcEdd;
            }
            else
            {
                // DateTime.Parse throws on an unparsable Date, and nothing here catches it. On
                // equal timestamps the EquityDefaultRelease snapshot wins because the test is
                // strictly greater.
                encEdd =  (DateTime.Parse(lcEdd.Timestamp) > DateTime.Parse(lccEdd.Timestamp) ? lcEdd : lccEdd);
            }
            // Ends up holding the name of the game type whose snapshot won, or null when one of
            // the two fixed sections won.
            crippledFileFixDate = null;
            // Each stored game-type name is turned into a Stake and its section is read with the
            // same non-all-in-first fallback.
            foreach (string v in XmlStateStore.GetGameTypeNames())
            {
                LeakBuster2._5.Stake stake = new LeakBuster2._5.Stake(v);
                if (encEdd == null)
                {
                    // While nothing has been found yet, the first game type with a loadable
                    // snapshot is taken without a date comparison.
                    encEdd = LoadSnapshot(false, playerReadMode, false, stake, true);
                    if (encEdd == null)
                        encEdd = LoadSnapshot(true, playerReadMode, false, stake, true); 
                    if (encEdd != null)
                    {
                        crippledFileFixDate = v;
                    }
                }
                else
                {
                    StatSnapshot stakeEdd = LoadSnapshot(false, playerReadMode, false, stake, true);
                    if (stakeEdd == null)
                        stakeEdd = LoadSnapshot(true, playerReadMode, false, stake, true);
                    if (stakeEdd != null)
                    {
                        // A later game type replaces the current choice only when its Date is
                        // strictly newer.
                        if (DateTime.Parse(stakeEdd.Timestamp) > DateTime.Parse(encEdd.Timestamp))
                        {
                            encEdd = stakeEdd;
                            crippledFileFixDate = v;
                        }
                    }
                        
                }
            }
            
            // True when the EquityNewRelease snapshot won, or when a game type won and its name
            // lacks "25/25". If no snapshot exists anywhere, encEdd and lcEdd are both null, so
            // the first test is already true.
            overNightCaching = encEdd == lcEdd || (crippledFileFixDate != null && !crippledFileFixDate.Contains("25/25"));
            // False when nothing was found, because the null check comes first.
            crippledFileFix = (encEdd != null && encEdd.IsActive);
            // May return null when no section or game type holds a snapshot with a readable Stage.
            return encEdd;
        }

      
        /// <summary>
        /// Builds one LeakRecord per loaded entry of the chosen section. loadCachedEquity is false
        /// here, so entries whose ViewType reads false are already gone. allInCount is 0 when no
        /// snapshot loads; otherwise it is the snapshot's Total, even when the PreFlop check then
        /// returns an empty list.
        /// </summary>
        internal static List<LeakRecord> MakeSense(bool allInBetween, bool isSimulator, LeakBuster2._5.Stake stake, out int allInCount)
        {
            allInCount = 0;
            List<LeakRecord> newInflationList = new List<LeakRecord>();
            StatSnapshot ltEdd = LoadSnapshot(false, allInBetween, isSimulator, stake, false);
            if (ltEdd == null)
                ltEdd = LoadSnapshot(true, allInBetween, isSimulator, stake, false);
            if (ltEdd == null)
                return newInflationList;
            allInCount = ltEdd.Total;
            if (ltEdd.Status == ResultKind.PreFlop)
                return newInflationList;
            List<AdviceEntry> lcAllStats = ltEdd.Stats;
            string result = "";
            foreach (AdviceEntry strInfo in lcAllStats)
            {
                bool bCanadiens = true;
                // Entries with Gap 8 or more get no row.
                if (strInfo.Gap >= 8)
                    continue;
                // The flag passed to the LeakRecord constructor comes from
                // GaugeResultPage.IsAvailable in all-in mode and from ReportPanel.IsLockedEntry
                // otherwise. It starts true and only those checks clear it.
                if (allInBetween)
                {
                    if (!GaugeResultPage.IsAvailable(strInfo.Id))
                        bCanadiens = false;
                }
                if (!allInBetween)
                {
                    if (!ReportPanel.IsLockedEntry(strInfo.Id))
                    {
                        bCanadiens = false;
                    }
                }
                LeakRecord si = new LeakRecord(bCanadiens);
                si.context = ltEdd;
                si.stake = stake;
                si.variant = (allInBetween ? StatType.ReflectAllIn : StatType.ReflectNonAllIn);
                si.isFlagged = strInfo.IsRequired;
                // Without a stake isSuited takes isSimulator; with one it takes stake.Is6Max.
                si.isSuited = (stake == null ? isSimulator : stake.Is6Max);
                si.rank = ltEdd.Status;
                si.adviceNotes.Add(strInfo.AdviceKey);
                si.description = strInfo.Name;
                si.title = strInfo.TextKey;
                si.weight = (float)strInfo.Weight;
                double D = 0d;
                double equityCen = 0d;
                // Picks the bottom anchor D and the anchor equityCen for the hand. The all-in
                // table needs an exact Id match, while the other table uses StartsWith, so an Id
                // that merely begins with a listed name also matches. An Id in neither table keeps
                // both at 0, which gives a step of 0 and values of 0 unless IsVisible applies.
                if (allInBetween)
                {
                  
                        //LB 2.5
                        #region NAB Hard Coding
                        if (strInfo.Id.Equals("AA")) { D = -1800; equityCen = 20; }
                        else if (strInfo.Id.Equals("KK")) { D = -1750; equityCen = 80; }
                        else if (strInfo.Id.Equals("QQ")) { D = -1450; equityCen = 440; }
                        else if (strInfo.Id.Equals("JJ")) { D = -1590; equityCen = 260; }
                        else if (strInfo.Id.Equals("TT")) { D = -1630; equityCen = 180; }
                        else if (strInfo.Id.Equals("99")) { D = -1530; equityCen = 360; }
                        else if (strInfo.Id.Equals("88")) { D = -1570; equityCen = 280; }
                        else if (strInfo.Id.Equals("77")) { D = -1730; equityCen = 120; }
                        else if (strInfo.Id.Equals("66")) { D = -1950; equityCen = -100; }
                        else if (strInfo.Id.Equals("55")) { D = -1930; equityCen = -20; }
                        else if (strInfo.Id.Equals("44")) { D = -1850; equityCen = -5; }
                        else if (strInfo.Id.Equals("33")) { D = -1850; equityCen = -5; }
                        else if (strInfo.Id.Equals("22")) { D = -1610; equityCen = 240; }
                        else if (strInfo.Id.Equals("KQs")) { D = -1610; equityCen = 200; }
                        else if (strInfo.Id.Equals("KJs")) { D = -1650; equityCen = 200; }
                        else if (strInfo.Id.Equals("KTs")) { D = -1590; equityCen = 260; }
                        else if (strInfo.Id.Equals("K9s")) { D = -450; equityCen = 1000; }
                        else if (strInfo.Id.Equals("KQo")) { D = -1430; equityCen = 460; }
                        else if (strInfo.Id.Equals("KJo")) { D = -1630; equityCen = 220; }
                        else if (strInfo.Id.Equals("QJs")) { D = -1710; equityCen = 140; }
                        else if (strInfo.Id.Equals("QTs")) { D = -1550; equityCen = 250; }
                        else if (strInfo.Id.Equals("Q9s")) { D = -1510; equityCen = 280; }
                        else if (strInfo.Id.Equals("QJo")) { D = -1510; equityCen = 340; }
                        else if (strInfo.Id.Equals("JTs")) { D = -1350; equityCen = 540; }
                        else if (strInfo.Id.Equals("J9s")) { D = -1410; equityCen = 480; }
                        else if (strInfo.Id.Equals("JTo")) { D = -1410; equityCen = 360; }
                        else if (strInfo.Id.Equals("T9s")) { D = -1400; equityCen = 350; }
                        else if (strInfo.Id.Equals("98s")) { D = -1910; equityCen = -60; }
                        else if (strInfo.Id.Equals("87s")) { D = -1510; equityCen = 380; }
                        else if (strInfo.Id.Equals("76s")) { D = -1350; equityCen = 540; }
                        else if (strInfo.Id.Equals("65s")) { D = -1490; equityCen = 400; }
                        else if (strInfo.Id.Equals("54s")) { D = -1350; equityCen = 540; }
                        #endregion
                    
                }
                else
                {
                    
                      
                        //LB 2.5
                        #region R4 Hard Codings
                        if (strInfo.Id.StartsWith("AA")) { D = -1800; equityCen = 50; }
                        else if (strInfo.Id.StartsWith("KK")) { D = -1750; equityCen = 100; }
                        else if (strInfo.Id.StartsWith("QQ")) { D = -1450; equityCen = 440; }
                        else if (strInfo.Id.StartsWith("JJ")) { D = -1590; equityCen = 260; }
                        else if (strInfo.Id.StartsWith("TT")) { D = -1630; equityCen = 220; }
                        else if (strInfo.Id.StartsWith("99")) { D = -1530; equityCen = 360; }
                        else if (strInfo.Id.StartsWith("88")) { D = -1570; equityCen = 280; }
                        else if (strInfo.Id.StartsWith("77")) { D = -1730; equityCen = 120; }
                        else if (strInfo.Id.StartsWith("66")) { D = -1950; equityCen = -100; }
                        else if (strInfo.Id.StartsWith("55")) { D = -1930; equityCen = -80; }
                        else if (strInfo.Id.StartsWith("44")) { D = -1850; equityCen = 0; }
                        else if (strInfo.Id.StartsWith("33")) { D = -1850; equityCen = 0; }
                        else if (strInfo.Id.StartsWith("22")) { D = -1610; equityCen = 240; }
                        else if (strInfo.Id.StartsWith("KQs")) { D = -1610; equityCen = 200; }
                        else if (strInfo.Id.StartsWith("KJs")) { D = -1650; equityCen = 200; }
                        else if (strInfo.Id.StartsWith("KTs")) { D = -1590; equityCen = 260; }
                        else if (strInfo.Id.StartsWith("K9s")) { D = -450; equityCen = 1000; }
                        else if (strInfo.Id.StartsWith("KQo")) { D = -1430; equityCen = 460; }
                        else if (strInfo.Id.StartsWith("KJo")) { D = -1630; equityCen = 220; }
                        else if (strInfo.Id.StartsWith("QJs")) { D = -1710; equityCen = 140; }
                        else if (strInfo.Id.StartsWith("QTs")) { D = -1550; equityCen = 300; }
                        else if (strInfo.Id.StartsWith("Q9s")) { D = -1510; equityCen = 340; }
                        else if (strInfo.Id.StartsWith("QJo")) { D = -1510; equityCen = 340; }
                        else if (strInfo.Id.StartsWith("JTs")) { D = -1350; equityCen = 540; }
                        else if (strInfo.Id.StartsWith("J9s")) { D = -1410; equityCen = 480; }
                        else if (strInfo.Id.StartsWith("JTo")) { D = -1410; equityCen = 480; }
                        else if (strInfo.Id.StartsWith("T9s")) { D = -1400; equityCen = 490; }
                        else if (strInfo.Id.StartsWith("98s")) { D = -1910; equityCen = -60; }
                        else if (strInfo.Id.StartsWith("87s")) { D = -1510; equityCen = 380; }
                        else if (strInfo.Id.StartsWith("76s")) { D = -1350; equityCen = 540; }
                        else if (strInfo.Id.StartsWith("65s")) { D = -1490; equityCen = 400; }
                        else if (strInfo.Id.StartsWith("54s")) { D = -1350; equityCen = 540; }
                        #endregion
                    
                }

                // IsVisible lowers the bottom anchor by 200, which also widens the step. For an
                // unlisted Id, D becomes -200, the step is 200/12 ≈ 16.67, and a Gap of 3 gives a
                // baseValue of -100.
                if (strInfo.IsVisible)
                    D -= 200;

                // The step is one twelfth of the span between the anchors, and the value rises by
                // two steps per gap unit, so a gap of 6 lands on equityCen. Example, AA all-in:
                // D=-1800, equityCen=20, step=1820/12≈151.67. Gap 3 gives -1800+910=-890, and Gap
                // 6 gives 20.
                double fMaxDev = (equityCen - D) / 12f;
                si.baseValue = D + (2 * fMaxDev * strInfo.Gap);
                // Same scale applied to MaxValue. LoadSnapshot fills MaxValue from EquitySitSpec,
                // which can be NaN, and then cachedValue is NaN as well.
                si.cachedValue = D + (2 * fMaxDev * strInfo.MaxValue);

                //format card names
                si.SetHandName(strInfo.Id);
                result += si.GetHandName() + "|" + strInfo.Gap + "," + Math.Round(si.baseValue, 2) + "\n";
                si.variant = (allInBetween ? StatType.ReflectAllIn : StatType.ReflectNonAllIn);
                newInflationList.Add(si);
            }
            return newInflationList;
        }

        /// <summary>
        /// Reads one section into a new StatSnapshot. Without a stake, isSimulator picks
        /// EquityNewRelease or EquityDefaultRelease; with one, the stake's game-type element is
        /// used. Inside the wrapper, defaultSection picks EquityAllIn over EquityNonAllIn. Any
        /// exception returns null, so callers use null both for a missing section and for a broken
        /// one.
        /// </summary>
        internal static StatSnapshot LoadSnapshot(bool defaultSection, bool isAllIn, bool isSimulator, LeakBuster2._5.Stake stake, bool loadCachedEquity)
        {
            StatSnapshot eddRet = new StatSnapshot();
            XmlDocument equityXML = new XmlDocument();
            try
            {
                equityXML = XmlStateStore.LoadDocument();
                XmlElement wrapperEv;
                if (stake == null)
                    wrapperEv = (XmlElement)equityXML.GetElementsByTagName(isSimulator ? "EquityNewRelease" : "EquityDefaultRelease")[0];
                else
                    wrapperEv = XmlStateStore.FindGameTypeElement(equityXML, stake);
                XmlElement elementEquity = isAllIn ? (XmlElement)wrapperEv.GetElementsByTagName(defaultSection ? "EquityAllIn" : "EquityNonAllIn")[0] : (XmlElement)wrapperEv.GetElementsByTagName(defaultSection ? "EquityAllIn" : "EquityNonAllIn")[0];

                eddRet.Identity = XmlStateStore.ReadSettings(elementEquity);

                // The attribute is optional, but a present value that is not a boolean makes the
                // whole load return null.
                if (elementEquity.Attributes["crippled"] != null)
                    eddRet.IsActive = bool.Parse(elementEquity.Attributes["crippled"].Value);

                //sample info
                int stage;
                // Stage is the one header whose absence or non-integer text quietly yields null.
                // That null is what the callers use to fall back to the other section.
                if (elementEquity.GetElementsByTagName("Stage").Count == 0 || !Int32.TryParse(elementEquity.GetElementsByTagName("Stage")[0].InnerText, out stage))
                    return null;
                else
                    eddRet.Status = (ResultKind)stage;

                // Date, ChipEV, GG and the count elements must exist or the indexer returns null
                // and the load fails. Text that fails TryParse only leaves that field at its
                // default.
                eddRet.Timestamp = elementEquity.GetElementsByTagName("Date")[0].InnerText;

                double _chipEVResult;
                if (double.TryParse(elementEquity.GetElementsByTagName("ChipEV")[0].InnerText, out _chipEVResult))
                    eddRet.Score = Math.Round(_chipEVResult, 2);
                double _ggResult;
                if (double.TryParse(elementEquity.GetElementsByTagName("GG")[0].InnerText, out _ggResult))
                    eddRet.Level = Math.Round(_ggResult, 2);

                int _allInCount;
                if (Int32.TryParse(elementEquity.GetElementsByTagName("AllInCount")[0].InnerText, out _allInCount))
                    eddRet.Rank = _allInCount;

                int _nonAllInCount;
                if (Int32.TryParse(elementEquity.GetElementsByTagName("NonAllInCount")[0].InnerText, out _nonAllInCount))
                    eddRet.Streak = _nonAllInCount;

                int _foldCount;
                if (Int32.TryParse(elementEquity.GetElementsByTagName("FoldCount")[0].InnerText, out _foldCount))
                    eddRet.Total = _foldCount;

                float _allInEquity;
                if (float.TryParse(elementEquity.GetElementsByTagName("AllInEquity")[0].InnerText, out _allInEquity))
                    eddRet.Weight = _allInEquity;

                // Each entry is read by child position, in the order SaveNonAllInData writes:
                // Name, OffSuited, OffPair, Gap, Per, PlayReflect, EquityDisplay, IsRake,
                // IsPlayer, PlayerName, EquitySitSpec. An entry with fewer children or unparsable
                // values fails the whole snapshot.
                foreach (XmlNode sInfo in ((XmlElement)elementEquity.GetElementsByTagName("CardList")[0]).ChildNodes)
                {
                    AdviceEntry si = new AdviceEntry();
                    si.Id = sInfo.ChildNodes[0].InnerText;
                    si.IsVisible = bool.Parse(sInfo.ChildNodes[1].InnerText);
                    si.IsFlagged = bool.Parse(sInfo.ChildNodes[2].InnerText);
                    si.Gap = double.Parse(sInfo.ChildNodes[3].InnerText);
                    si.Weight = double.Parse(sInfo.ChildNodes[4].InnerText);
                    si.Name = sInfo.ChildNodes[5].InnerText;
                    si.TextKey = sInfo.ChildNodes[6].InnerText;
                    si.IsEnabled = bool.Parse(sInfo.ChildNodes[7].InnerText);
                    si.IsRequired = bool.Parse(sInfo.ChildNodes[8].InnerText);
                    si.AdviceKey = sInfo.ChildNodes[9].InnerText;
                    // The eleventh child is EquitySitSpec. It may hold the NaN text
                    // SaveNonAllInData writes, which double.Parse reads back as NaN under the same
                    // culture.
                    si.MaxValue = double.Parse(sInfo.ChildNodes[10].InnerText);
                    try
                    {
                        // Any error while looking up or parsing ViewType is swallowed, so the
                        // entry is kept.
                        XmlElement releaseMode = XmlStateStore.FindChildByName(equityXML, (XmlElement)sInfo, "ViewType");
                        // An entry is skipped only when ViewType exists, reads false and
                        // loadCachedEquity is false. SaveNonAllInData itself writes no ViewType
                        // element.
                        if (releaseMode != null && !bool.Parse(releaseMode.InnerText) && !loadCachedEquity)
                        {
                            continue;
                        }
                    }
                    catch { }
                    eddRet.Stats.Add(si);
                }
            }
            catch
            {
                return null;
            }
            return eddRet;
        }

        /// <summary>
        /// Decrypts FCfgg.xml from the data folder and builds a card list from the Defaults cards
        /// attribute. For each filter, every position must match a usable entry in ss.Stats; the
        /// gaps of the matched entries are summed, and the filter is kept unless its GGFilterAt
        /// test excludes it. The kept filters' translated Order names come back ordered by
        /// ascending sum, and any error returns an empty list.
        /// </summary>
        internal static List<string> GetSortedOptionNames(StatSnapshot ss)
        {
            try
            {
                string testing = Localizer.ReadEncryptedFile(Licensing2.LicenseState.DataFolder + "FCfgg.xml", Localizer.CipherKey);
                XmlDocument bless = new XmlDocument();
                bless.LoadXml(testing);
                XmlElement wrapper = (XmlElement)bless.GetElementsByTagName("FlopFilters")[0];
                string str = ((XmlElement)wrapper.GetElementsByTagName("Defaults")[0]).GetAttribute("cards");
                // The search for "defaultsflop" ignores case; if it is missing, IndexOf gives -1,
                // Substring throws and the result is an empty list.
                string temp = str.Substring(str.ToLower().IndexOf("defaultsflop"));
                // The cards are the comma-separated items after the first "{" in that remainder.
                string[] cardList = temp.Substring(temp.IndexOf("{") + 1).Split(',');
                XmlElement filtersSection = (XmlElement)wrapper.GetElementsByTagName("Filters")[0];
                List<object[]> retVal = new List<object[]>();
                bool skipNext = false;
                foreach (XmlElement elementFilter in filtersSection.ChildNodes)
                {
                    if (skipNext)
                    {
                        skipNext = false;
                        continue;
                    }

                    // The first attribute holds the filter's positions, whatever its name.
                    string[] positionList = elementFilter.Attributes[0].Value.Split(',');
                    // A filter whose third attribute is named OR causes the next filter to be
                    // skipped, whether or not this filter qualifies.
                    skipNext = elementFilter.Attributes.Count > 2 && elementFilter.Attributes[2].Name.Equals("OR");
                    bool validFilter = true;
                    double filterAllIn = 0d;
                    foreach (string pos in positionList)
                    {
                        // Each position is a 1-based index plus one trailing letter. For example
                        // "3O" selects cardList[2], and its trailing O demands IsRequired true,
                        // while any other letter demands false.
                        string card = cardList[Int32.Parse(pos.Substring(0, pos.Length - 1).ToString()) - 1];
                        bool found = false;
                        // The first entry with a matching Id (case ignored) decides. The break
                        // runs even when that entry fails the test, so the position then counts as
                        // not found.
                        foreach (AdviceEntry si in ss.Stats)
                        {
                            if (si.Id.ToLower().Equals(card.ToLower()))
                            {
                                bool outEquity = (pos.ToUpper().EndsWith("O"));
                                // Unregistered users only get cards that
                                // GaugeResultPage.IsAvailable accepts.
                                if ((si.IsVisible || si.IsFlagged) && (si.IsRequired == outEquity) && (Licensing2.LicenseState.Registered || GaugeResultPage.IsAvailable(card)))
                                {
                                    found = true;
                                    filterAllIn += si.Gap;
                                }
                                break;
                            }
                        }
                        // One unmatched position rejects the whole filter.
                        if (!found)
                        {
                            validFilter = false;
                            break;
                        }
                    }
                    if (validFilter)
                    {
                        bool additionalFilter = true;
                        foreach (XmlAttribute attr in elementFilter.Attributes)
                        {
                            if (attr.Name.Equals("GGFilterAt"))
                            {
                                // ">5" rejects the filter when Level is above 5. Any other first
                                // character, such as "<5", rejects it when Level is below 5. A
                                // Level equal to the threshold is kept either way.
                                bool greaterThan = attr.Value.StartsWith(">");
                                double ggVal = double.Parse(attr.Value.Substring(1));
                                if ((greaterThan && ss.Level > ggVal)
                                    || (!greaterThan && ss.Level < ggVal))
                                {
                                    additionalFilter = false;
                                    break;
                                }
                            }
                        }
                        if (validFilter && additionalFilter)
                            retVal.Add(new object[] { filterAllIn, Localizer.Translate(elementFilter.GetAttribute("Order")) });
                    }

                }
                // Selection sort on the summed gap, smallest first: sums 4, 1, 3 come out as 1, 3,
                // 4.
                for (int x = 0; x < retVal.Count - 1; x++)
                {
                    int index = x;
                    for (int y = x + 1; y < retVal.Count; y++)
                    {
                        if ((double)retVal[y][0] < (double)retVal[index][0])
                        {
                            index = y;
                        }
                    }
                    if (index != x)
                    {
                        object[] tempObj = retVal[index];
                        retVal[index] = retVal[x];
                        retVal[x] = tempObj;
                    }
                }
                // Only the translated names are returned; the sums are dropped.
                List<string> equityFiltersList = new List<string>();
                foreach (object[] cat in retVal)
                {
                    equityFiltersList.Add(cat[1].ToString());
                }
                return equityFiltersList;
            }
            catch (Exception)
            { }
            return new List<string>();
        }
        /// <summary>
        /// Works like GetSortedOptionNames but uses the NonAllInBetweenFilters section of
        /// FCfg2.xml. Positions here are written hand names followed by one suffix letter instead
        /// of indices. The lock check uses ReportPanel.IsLockedEntry on that name, and any error
        /// again returns an empty list.
        /// </summary>
        internal static List<string> GetSortedTierNames(StatSnapshot data)
        {
            try
            {
                 string testing = Localizer.ReadEncryptedFile(Licensing2.LicenseState.DataFolder + "FCfg2.xml", Localizer.CipherKey);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(testing);
                XmlElement filtersSection = (XmlElement)((XmlElement)doc.GetElementsByTagName("NonAllInBetweenFilters")[0]).GetElementsByTagName("Filters")[0];
                List<object[]> retVal = new List<object[]>();
                bool skipNext = false;
                foreach (XmlElement elementFilter in filtersSection.ChildNodes)
                {
                    if (skipNext)
                    {
                        skipNext = false;
                        continue;
                    }
                    string[] positionList = elementFilter.Attributes[0].Value.Split(',');
                    skipNext = elementFilter.Attributes.Count > 2 && elementFilter.Attributes[2].Name.Equals("OR");
                    bool validFilter = true;
                    double filterAllIn = 0d;
                    foreach (string pos in positionList)
                    {
                        bool found = false;
                        foreach (AdviceEntry si in data.Stats)
                        {
                            // The name is the position minus its final character, trimmed before
                            // comparing. For example "K10<O" gives "K10<" with suffix O.
                            string currentStatName = pos.Remove(pos.Length - 1); 
                            // The Id is rewritten before comparing: lower-cased, then s to "<", o
                            // to "=", t to "10", and face letters upper-cased. For example "KTs"
                            // becomes "kts", "kt<", "k10<" and finally "K10<", and the comparison
                            // ignores case.
                            if (si.Id.ToLower().Replace("s", "<").Replace("o", "=").Replace("t", "10").Replace("j", "J").Replace("q", "Q").Replace("k", "K").Replace("a", "A")
                                .Equals(currentStatName.Trim(), StringComparison.OrdinalIgnoreCase))
                            {
                                bool outEquity = (pos.ToUpper().EndsWith("O"));
                                // Unlike GetSortedOptionNames, an entry that fails this test does
                                // not end the search, so a later entry with an equivalent Id can
                                // still match.
                                if ((si.IsVisible || si.IsFlagged) && (si.IsRequired == outEquity) && (Licensing2.LicenseState.Registered || ReportPanel.IsLockedEntry(currentStatName)))
                                {
                                    found = true;
                                    filterAllIn += si.Gap;
                                    break;
                                }
                            }
                        }
                        if (!found)
                        {
                            validFilter = false;
                            break;
                        }
                    }
                    if (validFilter)
                    {
                        bool additionalFilter = true;
                        foreach (XmlAttribute attr in elementFilter.Attributes)
                        {
                            if (attr.Name.Equals("GGFilterAt"))
                            {
                                bool greaterThan = attr.Value.StartsWith(">");
                                double ggVal = double.Parse(attr.Value.Substring(1));
                                if ((greaterThan && data.Level > ggVal)
                                    || (!greaterThan && data.Level < ggVal))
                                {
                                    additionalFilter = false;
                                    break;
                                }
                            }
                        }
                        if (validFilter && additionalFilter)
                            retVal.Add(new object[] { filterAllIn, Localizer.Translate(elementFilter.GetAttribute("Order")) });
                    }

                }
                // Same ascending selection sort as in GetSortedOptionNames.
                for (int x = 0; x < retVal.Count - 1; x++)
                {
                    int index = x;
                    for (int y = x + 1; y < retVal.Count; y++)
                    {
                        if ((double)retVal[y][0] < (double)retVal[index][0])
                        {
                            index = y;
                        }
                    }
                    if (index != x)
                    {
                        object[] tempObj = retVal[index];
                        retVal[index] = retVal[x];
                        retVal[x] = tempObj;
                    }
                }
                List<string> equityFiltersList = new List<string>();
                foreach (object[] cat in retVal)
                {
                    equityFiltersList.Add(cat[1].ToString());
                }
                return equityFiltersList;
            }
            catch (Exception)
            { }
            return new List<string>();
        }

        /// <summary>
        /// Writes data into one stored section, and does nothing when XmlStateStore.IsSettingsMatch
        /// rejects the given settings. It has the same two-attempt structure as SaveStatEntries:
        /// reset the default file after the first failure, rethrow after the second.
        /// </summary>
        internal static void SaveNonAllInData(StatSnapshot data, bool isAllInBetween, LeakBuster2._5.Stake stake, string username, bool streetByStreetOn, int percentageEmbedded, bool isSimulator, bool userPaysRakeBack, DateTime from, DateTime to)
        {
            if (!XmlStateStore.IsSettingsMatch(stake, username, streetByStreetOn, percentageEmbedded, isSimulator, userPaysRakeBack, from, to))
                return;
            for (int i = 1; i <= 2; i++) // try twice
            {
                try
                {
                    if (stake != null)
                        XmlStateStore.AddGameType(stake);
                    XmlDocument equityXML = XmlStateStore.LoadDocument();
                    bool releaseMode = false;
                    // When the EquityAllIn section cannot be loaded, the write goes into
                    // EquityAllIn; otherwise it goes into EquityNonAllIn.
                    if (LoadSnapshot(true, isAllInBetween, isSimulator, stake, false) == null)
                        releaseMode = true;
                    XmlElement elementNonAllIn;
                    if (stake == null)
                        elementNonAllIn = (XmlElement)equityXML.GetElementsByTagName(isSimulator ? "EquityNewRelease" : "EquityDefaultRelease")[0];
                    else
                        elementNonAllIn = XmlStateStore.FindGameTypeElement(equityXML, stake);
                    XmlElement elementEquity = isAllInBetween ? (XmlElement)elementNonAllIn.GetElementsByTagName(releaseMode ? "EquityAllIn" : "EquityNonAllIn")[0] : (XmlElement)elementNonAllIn.GetElementsByTagName(releaseMode ? "EquityAllIn" : "EquityNonAllIn")[0];
                    // Stores the settings record through XmlStateStore before the values below are
                    // written.
                    XmlStateStore.UpsertSettingsRecord(equityXML, elementEquity, username, streetByStreetOn, percentageEmbedded, userPaysRakeBack, from, to);

                    // The attribute is created on first save and overwritten afterwards.
                    // LoadSnapshot reads it back into IsActive.
                    if (elementEquity.Attributes["crippled"] == null)
                    {
                        XmlAttribute attributeUserPaysRake = equityXML.CreateAttribute("crippled");
                        attributeUserPaysRake.Value = userPaysRakeBack.ToString();
                        elementEquity.Attributes.Append(attributeUserPaysRake);
                    }
                    else
                    {
                        elementEquity.Attributes["crippled"].Value = userPaysRakeBack.ToString();
                    }
                    // Each header element must already exist, or the indexer returns null and this
                    // attempt fails into the retry path. Numbers are written with current-culture
                    // formatting.
                    elementEquity.GetElementsByTagName("Date")[0].InnerText = data.Timestamp;
                    elementEquity.GetElementsByTagName("ChipEV")[0].InnerText = "" + data.Score;
                    elementEquity.GetElementsByTagName("GG")[0].InnerText = "" + data.Level;
                    elementEquity.GetElementsByTagName("AllInCount")[0].InnerText = "" + data.Rank;
                    elementEquity.GetElementsByTagName("NonAllInCount")[0].InnerText = "" + data.Streak;
                    elementEquity.GetElementsByTagName("FoldCount")[0].InnerText = "" + data.Total;
                    elementEquity.GetElementsByTagName("AllInEquity")[0].InnerText = "" + data.Weight;

                    //sample info
                    if (elementEquity.GetElementsByTagName("Stage").Count == 0)
                    {
                        // Stage is created when missing, because LoadSnapshot returns null for a
                        // section without it. It is appended to the parent of the first CardList.
                        XmlElement stage = equityXML.CreateElement("Stage");
                        elementEquity.GetElementsByTagName("CardList")[0].ParentNode.AppendChild(stage);
                    }
                    // The enum is stored as its integer, which LoadSnapshot casts back.
                    elementEquity.GetElementsByTagName("Stage")[0].InnerText = ((int)data.Status).ToString();

                    XmlElement elementCards = (XmlElement)elementEquity.GetElementsByTagName("CardList")[0];
                    // Old entries are cleared so the list below replaces them completely.
                    elementCards.InnerXml = "";

                    // Loads a comparison snapshot with the usual non-all-in-first fallback. Its
                    // Gap values are written into EquitySitSpec below.
                    StatSnapshot ltEdd = LoadSnapshot(false, isAllInBetween, isSimulator, stake, false);
                    if (ltEdd == null)
                        ltEdd = LoadSnapshot(true, isAllInBetween, isSimulator, stake, false);

                    // Child elements must stay in this order, because LoadSnapshot reads them by
                    // index.
                    foreach (AdviceEntry si in data.Stats)
                    {
                        XmlElement elementStatInfo = equityXML.CreateElement("StatInfo");

                        XmlElement elementName = equityXML.CreateElement("Name");
                        elementName.InnerText = si.Id;
                        elementStatInfo.AppendChild(elementName);


                        XmlElement elementOffSuited = equityXML.CreateElement("OffSuited");
                        elementOffSuited.InnerText = si.IsVisible.ToString();
                        elementStatInfo.AppendChild(elementOffSuited);

                        XmlElement elementOffPairs = equityXML.CreateElement("OffPair");
                        elementOffPairs.InnerText = si.IsFlagged.ToString();
                        elementStatInfo.AppendChild(elementOffPairs);

                        XmlElement elementGap = equityXML.CreateElement("Gap");
                        elementGap.InnerText = si.Gap.ToString();
                        elementStatInfo.AppendChild(elementGap);

                        XmlElement elementPer = equityXML.CreateElement("Per");
                        elementPer.InnerText = si.Weight.ToString();
                        elementStatInfo.AppendChild(elementPer);

                        XmlElement elementPOR = equityXML.CreateElement("PlayReflect");
                        elementPOR.InnerText = si.Name;
                        elementStatInfo.AppendChild(elementPOR);

                        XmlElement elementND = equityXML.CreateElement("EquityDisplay");
                        elementND.InnerText = si.TextKey;
                        elementStatInfo.AppendChild(elementND);

                        XmlElement elementIsRake = equityXML.CreateElement("IsRake");
                        elementIsRake.InnerText = si.IsEnabled.ToString();
                        elementStatInfo.AppendChild(elementIsRake);

                        XmlElement elementIsPlayer = equityXML.CreateElement("IsPlayer");
                        elementIsPlayer.InnerText = si.IsRequired.ToString();
                        elementStatInfo.AppendChild(elementIsPlayer);

                        XmlElement elementPN = equityXML.CreateElement("PlayerName");
                        elementPN.InnerText = si.AdviceKey;
                        elementStatInfo.AppendChild(elementPN);


                        XmlElement elementESS = equityXML.CreateElement("EquitySitSpec");
                        // With no comparison snapshot, every entry stores NaN, which LoadSnapshot
                        // later reads into MaxValue.
                        if (ltEdd == null)
                            elementESS.InnerText = double.NaN.ToString();
                        else
                        {
                            // An Id missing from the comparison snapshot also stores NaN.
                            // Otherwise the stored value is the matching entry's Gap.
                            AdviceEntry foundSi = GetStatInfo(ltEdd.Stats, si.Id);
                            elementESS.InnerText = (foundSi == null ? double.NaN : foundSi.Gap).ToString();
                        }
                        elementStatInfo.AppendChild(elementESS);
                        elementCards.AppendChild(elementStatInfo);
                    }
                    XmlStateStore.SaveDocument(equityXML);
                    // Leaves the retry loop after a successful save.
                    break;
                }
                catch (Exception ex)
                {
                    // The second failure propagates to the caller.
                    if (i == 2)
                        throw ex;
                    // Resets the default file, and the next attempt starts again from AddGameType
                    // and a fresh load.
                    XmlStateStore.CreateDefaultFile();
                    Logger.Log("SerializeAllGapsForCardTypes Catch (Firt Try)" + ex.ToString());
                    continue;
                }
            }
        }

        /// <summary>
        /// Returns the first entry whose Id equals strName exactly, case-sensitive. With duplicate
        /// Ids only the first is found, and null is returned when there is no match.
        /// </summary>
        private static AdviceEntry GetStatInfo(List<AdviceEntry> allStats, string strName)
        {
            foreach (AdviceEntry si in allStats)
            {
                if (si.Id.Equals(strName))
                    return si;
            }
            return null;
        }
    }
}
