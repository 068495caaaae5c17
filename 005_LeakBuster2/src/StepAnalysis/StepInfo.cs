/*
 * Persists and reloads per-band step results in the XML state document managed by XmlStateStore.
 * SaveStepInfos writes up to four band elements under a settings element, each with five amount
 * children carrying rate attributes, plus advice notes and a list of per-hand results, then saves,
 * retrying once after recreating a default file. ReadStepInfo, ParseStepInfos, ReadAdvices and
 * ParseHands read those structures back. They find the container by stake, by the is6Max flag, or
 * by the element with the newest date attribute. The readers catch exceptions and return null, an
 * empty list or a partial list instead of throwing.
 */
using HandHistoryAnalysis;
using HandStatsViews;
using Localization;
using PokerLeakReview;
using SavedStateXml;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;

namespace StepAnalysis {
    /// <summary>
    /// Holds one band's five amount/rate pairs and the settings they were computed under; the
    /// static members load and store these in the XML state.
    /// </summary>
    internal class StepInfo {
        /// <summary>
        /// Band this info belongs to; set by the one-argument constructor or, in ParseStepInfos,
        /// from the loop index 1..4.
        /// </summary>
        internal PositionStatsControl.RowBand Step;

        /// <summary>
        /// Display options read through XmlStateStore.ReadSettings; ReadStepInfo also copies them
        /// into its ref parameters.
        /// </summary>
        internal FilterDialogs.DisplayOptions Summary;

        /// <summary>
        /// Amount1..Amount5 come from the five children of a band element, by position, rounded to
        /// two decimals on read.
        /// </summary>
        internal double Amount1;

        /// <summary>
        /// Rate1..Rate5 are the rate attributes on those same five children.
        /// </summary>
        internal double Rate1;

        internal int Level;

        internal double Amount2;

        internal double Rate2;

        internal int Rank;

        internal double Amount3;

        internal double Rate3;

        internal int Seat;

        internal double Amount4;

        internal double Rate4;

        internal int Position;

        internal double Amount5;

        internal double Rate5;

        internal int Street;

        /// <summary>
        /// Written by SaveStepInfos as an attribute of the band element; ReadStepInfo does not read
        /// it back.
        /// </summary>
        internal int Sequence;

        internal string Caption;

        /// <summary>
        /// Five localized strings; which set is loaded depends on the constructor used.
        /// </summary>
        private string[] labels;

        /// <summary>
        /// Fills the label set for this form and records the band.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StepInfo(PositionStatsControl.RowBand step) {
            labels = new string[] { LocalText.StringTable.Get(729018), LocalText.StringTable.Get(729028), LocalText.StringTable.Get(729038), LocalText.StringTable.Get(729048), LocalText.StringTable.Get(729058) };
            Step = step;
        }

        /// <summary>
        /// Leaves Step at its default and loads the other label set; ReadStepInfo and
        /// ParseStepInfos use this form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StepInfo() {
            labels = new string[] { LocalText.StringTable.Get(729068), LocalText.StringTable.Get(729078), LocalText.StringTable.Get(729088), LocalText.StringTable.Get(729098), LocalText.StringTable.Get(729108) };
        }

        /// <summary>
        /// Reads per-hand results from the element chosen by FindLatestElement and splits each
        /// entry's text on a comma into net amount won and bb100. When no dated element exists the
        /// result is empty. Any exception, including a malformed entry, discards the entries
        /// already parsed and returns an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<PlayerHandStats> ParseHands() {
            try {
                List<PlayerHandStats> hands = new List<PlayerHandStats>();
                XmlStateStore.LoadDocument();
                XmlElement xmlElement = FindLatestElement();
                if (xmlElement == null) {
                    return new List<PlayerHandStats>();
                }
                // Only the first matching container under the newest element is read; if none
                // exists the lookup fails into the catch.
                foreach (object obj in ((XmlElement)xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729118))[0]).ChildNodes) {
                    XmlNode xmlNode = (XmlNode)obj;
                    // Example: entry text "-12.5,3.2" gives NetAmountWon -12.5 and bb100 3.2;
                    // float.Parse follows the current culture.
                    PlayerHandStats item = new PlayerHandStats {
                        NetAmountWon = float.Parse(xmlNode.InnerText.Split(',')[0]),
                        bb100 = float.Parse(xmlNode.InnerText.Split(',')[1])
                    };
                    hands.Add(item);
                }
                return hands;
            } catch (Exception) {
            }
            return new List<PlayerHandStats>();
        }

        /// <summary>
        /// Collects the text of every child node of every matching element under the chosen
        /// container. Each text is translated through Localizer, and only the first copy of each
        /// translated string is kept. The container is the stake's game-type element when a stake
        /// is given, otherwise the first element whose tag is selected by is6Max. Any exception
        /// yields an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<string> ReadAdvices(bool is6Max, LeakBuster2._5.Stake stake) {
            try {
                new List<object[]>();
                XmlDocument xmlDocument = XmlStateStore.LoadDocument();
                XmlElement xmlElement = (stake == null) ? ((XmlElement)xmlDocument.GetElementsByTagName(is6Max ? LocalText.StringTable.Get(729144) : LocalText.StringTable.Get(729136))[0]) : XmlStateStore.FindGameTypeElement(xmlDocument, stake);
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729158))[0];
                List<string> list = new List<string>();
                // GetElementsByTagName searches all descendants, so matches nested deeper are
                // included too, in document order.
                foreach (object obj in xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729172))) {
                    XmlElement xmlElement3 = (XmlElement)obj;
                    foreach (object obj2 in xmlElement3.ChildNodes) {
                        XmlNode xmlNode = (XmlNode)obj2;
                        string advice = Localizer.Translate(xmlNode.InnerText);
                        // Duplicates are judged after translation, so two stored notes that
                        // translate to the same text produce one entry.
                        if (!list.Contains(advice)) {
                            list.Add(advice);
                        }
                    }
                }
                return list;
            } catch (Exception) {
            }
            return new List<string>();
        }

        /// <summary>
        /// Scans the whole loaded document, not a stake-specific container, for elements with the
        /// searched tag. Returns the one whose date attribute parses to the latest DateTime, or
        /// null if none parse. Ties keep the earlier element because the comparison is strict: with
        /// dates d1 &lt; d2 = d3, the second element is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static XmlElement FindLatestElement() {
            XmlElement xmlElement = null;
            DateTime t = DateTime.MinValue;
            XmlNodeList elementsByTagName = XmlStateStore.LoadDocument().GetElementsByTagName(LocalText.StringTable.Get(729190));
            foreach (object obj in elementsByTagName) {
                XmlElement xmlElement2 = (XmlElement)obj;
                try {
                    DateTime date;
                    // A missing date attribute throws inside the try and only that element is
                    // skipped; DateTime.TryParse uses the current culture.
                    if (!DateTime.TryParse(xmlElement2.Attributes[LocalText.StringTable.Get(729204)].Value.ToString(), out date)) {
                        continue;
                    }
                    // The null check accepts the first parsable element even when its date equals
                    // DateTime.MinValue.
                    if (xmlElement == null || date > t) {
                        xmlElement = xmlElement2;
                        t = date;
                    }
                } catch {
                }
            }
            return xmlElement;
        }

        /// <summary>
        /// Rebuilds the StepInfo for a band index from the band element under the settings element.
        /// As a side effect it copies the stored display options into the ref parameters. It
        /// returns null when the settings element is absent, the band element has no children, any
        /// value fails to parse, or anything throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static StepInfo ReadStepInfo(int index, bool is6Max, LeakBuster2._5.Stake stake, ref bool filterEnabled, ref int handCount, ref DateTime startDate, ref DateTime endDate, ref string playerName, bool latest) {
            try {
                StepInfo info = new StepInfo();
                XmlDocument xmlDocument = XmlStateStore.LoadDocument();
                XmlElement xmlElement = (stake == null) ? ((XmlElement)xmlDocument.GetElementsByTagName(is6Max ? LocalText.StringTable.Get(729224) : LocalText.StringTable.Get(729216))[0]) : XmlStateStore.FindGameTypeElement(xmlDocument, stake);
                // With latest true the settings element is the newest dated element in the whole
                // document, so is6Max and stake do not narrow the search.
                XmlElement elementsByTagName = latest ? FindLatestElement() : ((XmlElement)xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729238))[0]);
                if (elementsByTagName == null) {
                    return null;
                }
                FilterDialogs.DisplayOptions options = XmlStateStore.ReadSettings(elementsByTagName);
                // The ref parameters are assigned before the band values are checked, so callers
                // receive the stored settings even when the method later returns null.
                filterEnabled = options.AllDates;
                handCount = options.HandCount;
                startDate = options.FromDate;
                endDate = options.ToDate;
                playerName = options.PlayerName;
                info.Summary = options;
                // The band element's tag is a fixed prefix followed by the index, so index 3 gives
                // the prefix plus "3"; a missing element fails into the catch.
                XmlElement xmlElement2 = (XmlElement)elementsByTagName.GetElementsByTagName(LocalText.StringTable.Get(729252) + index.ToString())[0];
                // An emptied band element, as SaveStepInfos leaves for a null entry, reads back as
                // null.
                if (xmlElement2.ChildNodes.Count == 0) {
                    return null;
                }
                double num = 0.0;
                if (!double.TryParse(xmlElement2.ChildNodes[0].InnerText, out num)) {
                    return null;
                }
                // Values are rounded to two decimals, so 3.14159 becomes 3.14.
                info.Amount1 = Math.Round(num, 2);
                // Children are read by position, so the order SaveStepInfos writes must be kept;
                // fewer than five children ends in the catch and returns null.
                if (!double.TryParse(xmlElement2.ChildNodes[1].InnerText, out num)) {
                    return null;
                }
                info.Amount2 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[2].InnerText, out num)) {
                    return null;
                }
                info.Amount3 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[3].InnerText, out num)) {
                    return null;
                }
                info.Amount4 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[4].InnerText, out num)) {
                    return null;
                }
                info.Amount5 = Math.Round(num, 2);
                // The first amount carries the previous rate before its own (SaveStepInfos).
                if (!double.TryParse(xmlElement2.ChildNodes[0].Attributes[1].Value, out num)) {
                    return null;
                }
                info.Rate1 = Math.Round(num, 2);
                // Children two to five carry a single attribute, the rate, at index 0.
                if (!double.TryParse(xmlElement2.ChildNodes[1].Attributes[0].Value, out num)) {
                    return null;
                }
                info.Rate2 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[2].Attributes[0].Value, out num)) {
                    return null;
                }
                info.Rate3 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[3].Attributes[0].Value, out num)) {
                    return null;
                }
                info.Rate4 = Math.Round(num, 2);
                if (!double.TryParse(xmlElement2.ChildNodes[4].Attributes[0].Value, out num)) {
                    return null;
                }
                info.Rate5 = Math.Round(num, 2);
                return info;
            } catch {
            }
            return null;
        }

        /// <summary>
        /// Turns each of the four stored bands into a LeakRecord: frequency from a band attribute,
        /// base and cached values from a child element, a context StepInfo, deduplicated advice
        /// notes and variant 5. A band is skipped if the first checked attribute is missing, its
        /// count does not parse, or it has no such child. The list is created outside the try, so
        /// an exception returns the records built so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static List<LeakRecord> ParseStepInfos(bool is6Max, LeakBuster2._5.Stake stake) {
            List<LeakRecord> list = new List<LeakRecord>();
            try {
                XmlDocument xmlDocument = XmlStateStore.LoadDocument();
                XmlElement xmlElement = (stake == null) ? ((XmlElement)xmlDocument.GetElementsByTagName(is6Max ? LocalText.StringTable.Get(729274) : LocalText.StringTable.Get(729266))[0]) : XmlStateStore.FindGameTypeElement(xmlDocument, stake);
                XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729288))[0];
                int h2 = 0;
                // Indexes 1..4 map to BandOne..BandFour in the switch below.
                for (int i = 1; i <= 4; i++) {
                    XmlElement x = (XmlElement)xmlElement2.GetElementsByTagName(LocalText.StringTable.Get(729302) + i.ToString())[0];
                    // The flag reduces to Registered or i equal to 1: band one always gets true,
                    // the others only when the license is registered.
                    LeakRecord record = new LeakRecord(i == 1 && !Licensing2.LicenseState.Registered || Licensing2.LicenseState.Registered);
                    // Two attribute keys are involved: the first must be present and the second
                    // must parse as an integer for the band to be kept.
                    if (x.Attributes[LocalText.StringTable.Get(729316)] != null && int.TryParse(x.Attributes[LocalText.StringTable.Get(729340)].Value, out h2)) {
                        record.frequency = h2;
                        record.SetHandName(PositionStatsControl.GetBandTitle(i));
                        XmlElement xmlElement3 = (XmlElement)x.GetElementsByTagName(LocalText.StringTable.Get(729364))[0];
                        if (xmlElement3 != null) {
                            record.baseValue = double.Parse(xmlElement3.GetAttribute(LocalText.StringTable.Get(729380)));
                            record.stake = stake;
                            record.cachedValue = double.Parse(xmlElement3.GetAttribute(LocalText.StringTable.Get(729394)));
                            // Uses the stake's own 6-max flag when a stake is given, otherwise the
                            // is6Max argument.
                            record.isSuited = (stake == null) ? is6Max : stake.Is6Max;
                            PositionStatsControl.RowBand band;
                            switch (i) {
                                case 1:
                                    band = PositionStatsControl.RowBand.BandOne;
                                    break;
                                case 2:
                                    band = PositionStatsControl.RowBand.BandTwo;
                                    break;
                                case 3:
                                    band = PositionStatsControl.RowBand.BandThree;
                                    break;
                                default:
                                    band = PositionStatsControl.RowBand.BandFour;
                                    break;
                            }
                            // Settings come from the shared settings element, so every record gets
                            // the same Summary; ReadSettings runs once per kept band.
                            record.context = new StepInfo {
                                Summary = XmlStateStore.ReadSettings(xmlElement2),
                                Step = band
                            };
                            foreach (object obj in x.GetElementsByTagName(LocalText.StringTable.Get(729414))) {
                                XmlElement xmlElement4 = (XmlElement)obj;
                                // Duplicates are checked on the raw stored text, unlike
                                // ReadAdvices, which compares translated text.
                                if (!record.adviceNotes.Contains(xmlElement4.InnerText)) {
                                    record.adviceNotes.Add(xmlElement4.InnerText);
                                }
                            }
                            record.variant = 5;
                            list.Add(record);
                        }
                    }
                }
            } catch {
            }
            return list;
        }

        /// <summary>
        /// Writes the four band results, their advice notes and the per-hand list into the settings
        /// element of the chosen container, then saves the document. step5Infos and allAdvices are
        /// indexed 0..3 for bands 1..4, so both need four entries when the band elements exist. A
        /// null StepInfo leaves its band element emptied. Nothing is written when IsSettingsMatch
        /// rejects the given settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveStepInfos(List<StepInfo> step5Infos, List<PlayerHandStats> allHands, List<List<string>> allAdvices, LeakBuster2._5.Stake stake, string playerName, bool filterEnabled, int handCount, bool is6Max, bool applyDateRange, DateTime startDate, DateTime endDate) {
            if (!XmlStateStore.IsSettingsMatch(stake, playerName, filterEnabled, handCount, is6Max, applyDateRange, startDate, endDate)) {
                return;
            }
            // If the first attempt throws, the default file is recreated, the error is logged and
            // the whole write repeats on a freshly loaded document; a second failure is only
            // logged. The break ends the loop after a successful save or the second failure.
            for (int v = 1; v <= 2; v++) {
                try {
                    // The game type is registered before the document is loaded for this attempt.
                    if (stake != null)
                        XmlStateStore.AddGameType(stake);
                    XmlDocument xmlDocument = XmlStateStore.LoadDocument();
                    XmlElement xmlElement = (stake == null) ? ((XmlElement)xmlDocument.GetElementsByTagName(is6Max ? LocalText.StringTable.Get(729438) : LocalText.StringTable.Get(729430))[0]) : XmlStateStore.FindGameTypeElement(xmlDocument, stake);
                    XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(LocalText.StringTable.Get(729452))[0];
                    // The settings record is updated before any band is rewritten.
                    XmlStateStore.UpsertSettingsRecord(xmlDocument, xmlElement2, playerName, filterEnabled, handCount, applyDateRange, startDate, endDate);
                    for (int j = 1; j <= 4; j++) {
                        XmlElement xmlElement3 = (XmlElement)xmlElement2.GetElementsByTagName(LocalText.StringTable.Get(729466) + j.ToString())[0];
                        // Missing band elements are skipped, not created.
                        if (xmlElement3 == null) {
                            continue;
                        }
                        // Clearing InnerXml removes the old children but keeps the element's
                        // attributes; appending the sequence attribute replaces any existing
                        // attribute of the same name.
                        xmlElement3.InnerXml = "";
                        StepInfo info = step5Infos[j - 1];
                        if (info != null) {
                            XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729480));
                            xmlAttribute.Value = info.Sequence.ToString();
                            xmlElement3.Attributes.Append(xmlAttribute);
                            XmlElement xmlElement4 = xmlDocument.CreateElement(LocalText.StringTable.Get(729504));
                            xmlElement4.InnerText = info.Amount1.ToString();
                            xmlElement3.AppendChild(xmlElement4);

                            // Appended empty here and given its value below, once the stored
                            // values for this band have been read.
                            XmlAttribute xmlAttribute2 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729520));
                            xmlElement4.Attributes.Append(xmlAttribute2);
                            bool m2 = false;
                            string nullStr = null;
                            DateTime now = DateTime.Now;
                            int n = -1;
                            // Reads this band's stored values through ReadStepInfo with latest
                            // false; the ref arguments only absorb the settings it writes back,
                            // with now passed for both dates.
                            StepInfo previous = ReadStepInfo(j, is6Max, stake, ref m2, ref n, ref now, ref now, ref nullStr, false);

                            // The earlier Rate1 becomes the prior rate; when nothing can be read,
                            // NaN is written instead.
                            if (previous != null) {
                                xmlAttribute2.Value = previous.Rate1.ToString();
                            } else {
                                xmlAttribute2.Value = double.NaN.ToString();
                            }
                            XmlAttribute xmlAttribute3 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729540));
                            // Doubles are written with ToString in the current culture, matching
                            // the culture double.TryParse uses in ReadStepInfo.
                            xmlAttribute3.Value = info.Rate1.ToString();
                            xmlElement4.Attributes.Append(xmlAttribute3);

                            XmlElement xmlElement5 = xmlDocument.CreateElement(LocalText.StringTable.Get(729554));
                            xmlElement5.InnerText = info.Amount2.ToString();
                            xmlElement3.AppendChild(xmlElement5);
                            XmlAttribute xmlAttribute4 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729574));
                            xmlAttribute4.Value = info.Rate2.ToString();
                            xmlElement5.Attributes.Append(xmlAttribute4);

                            XmlElement xmlElement6 = xmlDocument.CreateElement(LocalText.StringTable.Get(729588));
                            xmlElement6.InnerText = info.Amount3.ToString();
                            xmlElement3.AppendChild(xmlElement6);
                            XmlAttribute xmlAttribute5 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729610));
                            xmlAttribute5.Value = info.Rate3.ToString();
                            xmlElement6.Attributes.Append(xmlAttribute5);

                            XmlElement xmlElement7 = xmlDocument.CreateElement(LocalText.StringTable.Get(729624));
                            xmlElement7.InnerText = info.Amount4.ToString();
                            xmlElement3.AppendChild(xmlElement7);
                            XmlAttribute xmlAttribute6 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729644));
                            xmlAttribute6.Value = info.Rate4.ToString();
                            xmlElement7.Attributes.Append(xmlAttribute6);

                            XmlElement xmlElement8 = xmlDocument.CreateElement(LocalText.StringTable.Get(729658));
                            xmlElement8.InnerText = info.Amount5.ToString();
                            xmlElement3.AppendChild(xmlElement8);
                            XmlAttribute xmlAttribute7 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729680));
                            xmlAttribute7.Value = info.Rate5.ToString();
                            xmlElement8.Attributes.Append(xmlAttribute7);

                            // The band element is already a descendant of the settings element, so
                            // AppendChild moves it to be its last child rather than adding a copy.
                            xmlElement2.AppendChild(xmlElement3);
                            // The advice container hangs off the band element, so clearing
                            // InnerXml on the next save removes it too.
                            XmlElement xmlElement9 = XmlStateStore.GetOrCreateChild(xmlDocument, xmlElement3, LocalText.StringTable.Get(729694), true);
                            foreach (string text in allAdvices[j - 1]) {
                                XmlElement xmlElement10 = xmlDocument.CreateElement(LocalText.StringTable.Get(729712));
                                XmlAttribute xmlAttribute8 = xmlDocument.CreateAttribute(LocalText.StringTable.Get(729728));
                                // Every advice element carries the same fixed attribute value;
                                // only its text differs.
                                xmlAttribute8.Value = LocalText.StringTable.Get(729744);
                                xmlElement10.Attributes.Append(xmlAttribute8);
                                xmlElement10.InnerText = text.ToString();
                                xmlElement9.AppendChild(xmlElement10);
                            }
                        }
                    }
                    // Each hand entry is net amount, a separator string, then bb100: the form
                    // ParseHands splits on a comma.
                    XmlElement xmlElement11 = XmlStateStore.GetOrCreateChild(xmlDocument, xmlElement2, LocalText.StringTable.Get(729750), true);
                    foreach (PlayerHandStats hand in allHands) {
                        XmlElement xmlElement12 = xmlDocument.CreateElement(LocalText.StringTable.Get(729768));
                        xmlElement12.InnerText = hand.NetAmountWon.ToString() + LocalText.StringTable.Get(729780) + hand.bb100.ToString();
                        xmlElement11.AppendChild(xmlElement12);
                    }
                    // Reached only when every step above succeeded; an exception skips the save
                    // and goes to the catch.
                    XmlStateStore.SaveDocument(xmlDocument);
                } catch (Exception ex) {
                    if (v == 2) {
                        Logger.Log(ex.ToString());
                    } else {
                        XmlStateStore.CreateDefaultFile();
                        Logger.Log(LocalText.StringTable.Get(729786) + ex.ToString());
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Plain static accessor over step5, shared by all instances.
        /// </summary>
        public static string Step5 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return step5;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                step5 = value;
            }
        }

        private static string step5;
    }
}
