/*
 * Keeps saved options and leak lists in one XML document held in a file, and every operation works
 * on a fresh copy of it. LoadDocument reads the file, rebuilding it with CreateDefaultFile when it
 * is absent or lacks the FormatVersion marker; the caller then finds a scope element, reads or
 * rewrites part of it, and SaveDocument writes the whole document back. The scope is the first
 * element with one of two fixed tags, picked by the alternate flag when no stake is given, or
 * otherwise the element that FindGameTypeElement matches to the stake's GameTypeID. Settings go
 * through SaveSettings, which registers the game type with AddGameType, resets the scope with
 * WriteDefaultXml and stores the values with UpsertSettingsRecord; LoadSettings and
 * IsSettingsMatch read them back through ReadSettings. Leak lists are stored either as bare names
 * (SaveLeaks, ReadLeakNames) or as full records (WriteLeaks, ReadLeaks), and a change made to one
 * loaded document is lost unless that same document is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using PokerLeakReview;

namespace SavedStateXml
{
    /// <summary>
    /// All members are static, and the only state kept between calls is the two strings below; tag
    /// and attribute names are looked up in the string table at each use.
    /// </summary>
    class XmlStateStore
    {
        /// <summary>
        /// File name that SaveDocument and LoadDocument each append to a folder prefix to build the
        /// state file path.
        /// </summary>
        internal static string StateFileName = LocalText.StringTable.jJvQsjMKLXY(727198);

        /// <summary>
        /// Version marker that CreateDefaultFile writes into the default document and that
        /// LoadDocument searches for; a file whose content lacks the marker built from this value
        /// is overwritten with defaults on the next load, so changing it resets every saved file
        /// that does not contain the new marker.
        /// </summary>
        private static string FormatVersion = LocalText.StringTable.jJvQsjMKLXY(727224);

        /// <summary>
        /// Looks only at the direct children of parent and returns the first whose name matches
        /// exactly. With clearContent set, that child's contents are emptied before it is returned;
        /// when no child matches, a new empty element is created and appended. Any exception makes
        /// the method return null, for example a null parent, or a direct child that is not an
        /// element (text or comment), because the foreach casts each node to XmlElement and throws
        /// InvalidCastException.
        /// </summary>
        internal static XmlElement GetOrCreateChild(XmlDocument document, XmlElement parent, string name, bool clearContent)
        {
            try
            {
                foreach (XmlElement item in parent.ChildNodes)
                {
                    if (item.Name.Equals(name))
                    {
                        if (clearContent)
                        {
                            // Setting InnerXml to empty removes all child nodes but keeps the
                            // element and its attributes, so SaveLeaks can refill the same element
                            // in place.
                            item.InnerXml = "";
                        }
                        return item;
                    }
                }

                // Reached only when no direct child matched; the new element goes after the
                // existing children.
                XmlElement newDescendant = document.CreateElement(name);
                parent.AppendChild(newDescendant);
                return newDescendant;
            }
            catch (System.Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Always returns a non-null object: with a null element, or when no descendant carries the
        /// settings tag, the DisplayOptions keep whatever defaults its constructor sets. When the
        /// settings element exists, every attribute must parse. GetAttribute returns an empty
        /// string for a missing attribute, so a missing flag, count or date throws FormatException,
        /// which is not caught here.
        /// </summary>
        internal static FilterDialogs.DisplayOptions ReadSettings(XmlElement element)
        {
            FilterDialogs.DisplayOptions result = new FilterDialogs.DisplayOptions();
            if (element == null)
            {
                return result;
            }

            // Checking the count first avoids indexing an empty list before the element is read.
            if (element.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(715406)).Count > 0)
            {
                // Uses the first descendant in document order with this tag, which may sit below a
                // direct child rather than directly under element.
                XmlElement xmlElement = (XmlElement)element.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(715430))[0];
                result.PlayerName = xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715454));
                // bool.Parse ignores case and accepts the True/False text that bool.ToString
                // writes in UpsertSettingsRecord.
                result.AllDates = bool.Parse(xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715474)));
                result.HandCount = int.Parse(xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715502)));
                result.CashGamesOnly = bool.Parse(xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715524)));
                // Dates are written by CollectionUtilities.ArrayMatching.FormatDate and read with
                // DateTime.Parse under the current culture, so IsSettingsMatch sees equal dates
                // only when that round trip keeps the same ticks.
                result.FromDate = DateTime.Parse(xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715540)));
                result.ToDate = DateTime.Parse(xmlElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715558)));
            }

            return result;
        }

        /// <summary>
        /// Writes the six settings as attributes on one element under parent and then saves, so
        /// document must be the document that owns parent. AddAttribute appends through
        /// XmlAttributeCollection.Append, which replaces a same-named attribute, so writing the
        /// values again leaves one copy of each rather than duplicates.
        /// </summary>
        internal static void UpsertSettingsRecord(XmlDocument document, XmlElement parent, string text, bool allDates, int count, bool option, DateTime fromDate, DateTime toDate)
        {
            XmlElement xmlElement;
            // GetElementsByTagName searches all descendants, so a settings element nested anywhere
            // below parent is found and reused instead of a second one being created.
            if (parent.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(715572)).Count == 0)
            {
                xmlElement = document.CreateElement(LocalText.StringTable.jJvQsjMKLXY(715596));
            }
            else
            {
                xmlElement = (XmlElement)parent.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(715620))[0];
            }

            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715644), text);
            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715664), allDates.ToString());
            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715692), count.ToString());
            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715714), option.ToString());
            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715730), CollectionUtilities.ArrayMatching.FormatDate(fromDate));
            AddAttribute(document, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715748), CollectionUtilities.ArrayMatching.FormatDate(toDate));
            // AppendChild on an element already in the tree moves it to the end of parent; for a
            // newly created element, this call is what inserts it.
            parent.AppendChild(xmlElement);
            // This save is what makes SaveSettings persistent, because SaveSettings itself never
            // calls SaveDocument.
            SaveDocument(document);
        }

        /// <summary>
        /// Replaces the stored name list under the scope with one child per leak, each carrying
        /// that leak's GetHandName value, then saves. Any exception ends the method without saving.
        /// For example, when a stake has no matching game-type element and the list is not empty,
        /// the null parent makes AddAttribute throw, so nothing is written.
        /// </summary>
        internal static void SaveLeaks(List<LeakRecord> allLeaks, bool alternate, LeakBuster2._5.Stake stake)
        {
            try
            {
                XmlDocument xmlDocument = LoadDocument();
                XmlElement xmlElement;
                if (stake == null)
                {
                    // The XmlNodeList indexer returns null on an empty list, so a missing scope
                    // tag leaves xmlElement null here rather than throwing.
                    xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(715770) : LocalText.StringTable.jJvQsjMKLXY(715762))[0];
                }
                else
                {
                    // May return null when no game-type element has the stake's id; SaveSettings
                    // creates that element through AddGameType, but this method does not.
                    xmlElement = FindGameTypeElement(xmlDocument, stake);
                }
                // clearContent is true, so the previous list is emptied and the saved list
                // replaces it rather than extending it; duplicates in allLeaks are written as
                // separate children.
                XmlElement parentElement = GetOrCreateChild(xmlDocument, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715784), true);
                foreach (LeakRecord item in allLeaks)
                {
                    XmlElement xmlElement2 = AppendChildElement(xmlDocument, parentElement, LocalText.StringTable.jJvQsjMKLXY(715828));
                    AddAttribute(xmlDocument, xmlElement2, LocalText.StringTable.jJvQsjMKLXY(715840), item.GetHandName());
                }
                SaveDocument(xmlDocument);
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the trimmed name attribute of each child of the scope's list element, in stored
        /// order, or an empty list when the list element is absent or the scope is null. Exceptions
        /// are swallowed, but the list built so far is still returned. A child missing the
        /// attribute gives null from the indexer, .Value then throws, and the result is cut short
        /// at that child.
        /// </summary>
        internal static List<string> ReadLeakNames(bool alternate, LeakBuster2._5.Stake stake)
        {
            List<string> list = new List<string>();
            try
            {
                XmlDocument xmlDocument = LoadDocument();
                XmlElement xmlElement;
                if (stake == null)
                {
                    xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(715860) : LocalText.StringTable.jJvQsjMKLXY(715852))[0];
                }
                else
                {
                    xmlElement = FindGameTypeElement(xmlDocument, stake);
                }
                // FindChildByName searches direct children only, which matches the layout
                // GetOrCreateChild produces in SaveLeaks.
                XmlElement xmlElement2 = FindChildByName(xmlDocument, xmlElement, LocalText.StringTable.jJvQsjMKLXY(715874));
                if (xmlElement2 == null)
                {
                    return list;
                }
                foreach (XmlElement current in xmlElement2.ChildNodes)
                {
                    // Trim strips surrounding whitespace, so a name saved with padding reads back
                    // without it.
                    list.Add(current.Attributes[LocalText.StringTable.jJvQsjMKLXY(715918)].Value.Trim());
                }
            }
            catch (System.Exception ex)
            {
            }

            return list;
        }

        /// <summary>
        /// Creates the attribute through document so that it has the same owner as element, which
        /// Append requires. If element already has an attribute with that name, Append removes the
        /// old one and adds the new one at the end. A null element throws NullReferenceException to
        /// the caller.
        /// </summary>
        internal static XmlAttribute AddAttribute(XmlDocument document, XmlElement element, string name, string value)
        {
            XmlAttribute xmlAttribute = document.CreateAttribute(name);
            xmlAttribute.Value = value;
            element.Attributes.Append(xmlAttribute);
            return xmlAttribute;
        }

        /// <summary>
        /// Creates a named child at the end of parent. Returns null instead of throwing when parent
        /// is null or the append fails, so callers must check the result before using it.
        /// </summary>
        internal static XmlElement AppendChildElement(XmlDocument document, XmlElement parent, string name)
        {
            try
            {
                XmlElement xmlElement = document.CreateElement(name);
                parent.AppendChild(xmlElement);
                return xmlElement;
            }
            catch (System.Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns the first descendant in document order with tagName, which need not be a direct
        /// child. Returns null when parent is null or nothing matches: the indexer gives null on an
        /// empty list, and the catch covers any other failure.
        /// </summary>
        internal static XmlElement FindFirstElement(XmlElement parent, string tagName)
        {
            if (parent == null)
            {
                return null;
            }

            try
            {
                return (XmlElement)parent.GetElementsByTagName(tagName)[0];
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Matches an element whose key attribute and value attribute both equal the given strings;
        /// a null value is compared as an empty string. An element lacking either attribute does not
        /// match.
        /// </summary>
        internal static XmlElement FindElementByAttributes(XmlElement parent, string tagName, string key, object value)
        {
            if (parent == null)
            {
                return null;
            }

            try
            {
                foreach (XmlElement item in parent.GetElementsByTagName(tagName))
                {
                    // The value is compared through ToString, so an int 5 matches the attribute
                    // text "5". GetAttribute yields an empty string for a missing attribute, so
                    // with an empty key and a null value, an element lacking both attributes is
                    // returned.
                    if (item.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715930)) == key && item.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(715942)) == ((value == null) ? "" : value.ToString()))
                    {
                        return item;
                    }
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Scans descendants with tagName in document order and returns the value attribute of the
        /// first element whose key attribute equals key, or null when none does. A missing key
        /// attribute makes the indexer return null and .Value throw; the catch then returns null
        /// even if a later element would have matched. A null parent also yields null.
        /// </summary>
        internal static string GetAttributeValueByKey(XmlElement parent, string tagName, string key)
        {
            try
            {
                foreach (XmlElement item in parent.GetElementsByTagName(tagName))
                {
                    if (item.Attributes[LocalText.StringTable.jJvQsjMKLXY(715956)].Value == key)
                    {
                        return item.Attributes[LocalText.StringTable.jJvQsjMKLXY(715968)].Value;
                    }
                }
            }
            catch (System.Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Returns the first direct child whose name equals name, using a case-sensitive ordinal
        /// comparison, or null when none does. Unlike GetOrCreateChild it catches nothing: a null
        /// parent, or a non-element child such as whitespace text, throws to the caller.
        /// </summary>
        internal static XmlElement FindChildByName(XmlDocument document, XmlElement parent, string name)
        {
            foreach (XmlNode childNode in parent.ChildNodes)
            {
                XmlElement xmlElement = (XmlElement)childNode;
                if (xmlElement.Name.Equals(name))
                {
                    return xmlElement;
                }
            }

            return null;
        }

        /// <summary>
        /// Linear search that returns the first leak whose GetHandName equals id (case-sensitive
        /// ordinal comparison), or null; when names repeat, the earliest leak wins.
        /// </summary>
        internal static LeakRecord FindLeakById(string id, List<LeakRecord> leaks)
        {
            foreach (LeakRecord leak in leaks)
            {
                if (leak.GetHandName().Equals(id))
                {
                    return leak;
                }
            }

            return null;
        }

        /// <summary>
        /// Writes full leak records into the document in memory only. It never calls SaveDocument,
        /// so the caller must save this same document afterwards. Any exception stops the writing
        /// and leaves the records added so far in place.
        /// </summary>
        internal static void WriteLeaks(List<LeakRecord> allLeaks, XmlDocument document, XmlElement parent)
        {
            try
            {
                XmlElement xmlElement = null;
                // The search covers all descendants of parent, so an existing list element deeper
                // in the tree is reused rather than a second one being created.
                XmlNodeList elementsByTagName = parent.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(715982));
                if (elementsByTagName.Count > 0)
                {
                    xmlElement = (XmlElement)elementsByTagName[0];
                    // Clearing keeps the element's position and attributes while dropping the
                    // previous records.
                    xmlElement.InnerXml = "";
                }
                else
                {
                    // Only when no list element exists anywhere below parent is a new one added,
                    // as a direct child of parent.
                    xmlElement = document.CreateElement(LocalText.StringTable.jJvQsjMKLXY(716016));
                    parent.AppendChild(xmlElement);
                }
                foreach (LeakRecord allLeak in allLeaks)
                {
                    XmlElement xmlElement2 = document.CreateElement(LocalText.StringTable.jJvQsjMKLXY(716050));
                    XmlAttribute xmlAttribute = document.CreateAttribute(LocalText.StringTable.jJvQsjMKLXY(716062));
                    xmlAttribute.Value = allLeak.GetHandName();
                    xmlElement2.Attributes.Append(xmlAttribute);
                    XmlAttribute xmlAttribute2 = document.CreateAttribute(LocalText.StringTable.jJvQsjMKLXY(716074));
                    // Numbers are written with ToString under the current culture, which matches
                    // the current-culture double.Parse and int.Parse in ReadLeaks.
                    xmlAttribute2.Value = allLeak.baseValue.ToString();
                    xmlElement2.Attributes.Append(xmlAttribute2);
                    XmlAttribute xmlAttribute3 = document.CreateAttribute(LocalText.StringTable.jJvQsjMKLXY(716088));
                    xmlAttribute3.Value = allLeak.frequency.ToString();
                    xmlElement2.Attributes.Append(xmlAttribute3);
                    XmlAttribute xmlAttribute4 = document.CreateAttribute(LocalText.StringTable.jJvQsjMKLXY(716112));
                    xmlAttribute4.Value = allLeak.cachedValue.ToString();
                    xmlElement2.Attributes.Append(xmlAttribute4);
                    XmlAttribute xmlAttribute5 = document.CreateAttribute(LocalText.StringTable.jJvQsjMKLXY(716132));
                    xmlAttribute5.Value = "";
                    // Each note is followed by the separator string, so two notes become note1,
                    // separator, note2, separator before the trailing trim below.
                    foreach (string item in allLeak.adviceNotes)
                    {
                        XmlAttribute xmlAttribute6 = xmlAttribute5;
                        xmlAttribute6.Value = xmlAttribute6.Value + item + LocalText.StringTable.jJvQsjMKLXY(716148);
                    }
                    // When the joined text ends with the looked-up suffix, exactly one character
                    // is dropped, so this removes a trailing separator only if that separator is
                    // one character long.
                    if (xmlAttribute5.Value.EndsWith(LocalText.StringTable.jJvQsjMKLXY(716154)))
                    {
                        xmlAttribute5.Value = xmlAttribute5.Value.Substring(0, xmlAttribute5.Value.Length - 1);
                    }
                    xmlElement2.Attributes.Append(xmlAttribute5);
                    xmlElement.AppendChild(xmlElement2);
                }
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds one LeakRecord for each child node of every descendant element with the list tag,
        /// so records from several list elements are concatenated in document order. Nothing is
        /// caught here. A missing notes, base, hand-name or frequency attribute, a non-element
        /// child whose Attributes is null, or a value that fails double.Parse or int.Parse throws
        /// to the caller. Every record receives the same context object.
        /// </summary>
        internal static List<LeakRecord> ReadLeaks(XmlElement element, object context = null)
        {
            List<LeakRecord> list = new List<LeakRecord>();
            // The tag search is a descendant search, so list elements at any depth below element
            // contribute records.
            XmlNodeList elementsByTagName = element.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(716160));
            if (elementsByTagName.Count == 0)
            {
                return list;
            }
            foreach (XmlElement item in elementsByTagName)
            {
                foreach (XmlNode childNode in item.ChildNodes)
                {
                    LeakRecord leak = new LeakRecord(true);
                    // Notes are split on commas; an empty attribute gives a list with one empty
                    // string, and "a,b" gives two notes.
                    leak.adviceNotes = new List<string>(childNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(716194)].Value.Split(','));
                    leak.baseValue = double.Parse(childNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(716210)].Value);
                    // Only this value tolerates bad text: a failed parse, such as an empty
                    // attribute, sets NaN instead of throwing. A missing attribute still throws,
                    // because the indexer returns null before TryParse runs.
                    if (!double.TryParse(childNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(716224)].Value, out leak.cachedValue))
                    {
                        leak.cachedValue = double.NaN;
                    }
                    // The hand name is the value FindLeakById and SaveLeaks use to identify a
                    // leak.
                    leak.SetHandName(childNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(716244)].Value);
                    leak.frequency = int.Parse(childNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(716256)].Value);
                    leak.context = context;
                    list.Add(leak);
                }
            }
            return list;
        }

        /// <summary>
        /// Serialises the whole document with OuterXml and passes it to
        /// Localization.Localizer.WriteEncryptedFile under the folder prefix plus StateFileName,
        /// replacing the previous state. The folder is created first when it does not exist.
        /// </summary>
        internal static void SaveDocument(XmlDocument document)
        {
            string text = document.OuterXml;
            if (!Directory.Exists(LocalText.StringTable.jJvQsjMKLXY(716280)))
            {
                Directory.CreateDirectory(LocalText.StringTable.jJvQsjMKLXY(716296));
            }
            // LoadDocument reads from a path built the same way, prefix followed by StateFileName.
            Localization.Localizer.WriteEncryptedFile(LocalText.StringTable.jJvQsjMKLXY(716312) + StateFileName, text);
        }

        /// <summary>
        /// Replaces the contents of one section under the scope with fixed markup, then saves.
        /// variant chooses both the section (the first descendant with one of two tags) and which
        /// of two strings fills three slots in the markup. Nothing is caught, so a missing scope or
        /// section throws before anything is saved.
        /// </summary>
        internal static void WriteDefaultTemplate(bool variant, bool alternate, LeakBuster2._5.Stake stake)
        {
            XmlDocument xmlDocument = LoadDocument();
            XmlElement xmlElement;
            if (stake == null)
            {
                xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(716338) : LocalText.StringTable.jJvQsjMKLXY(716330))[0];
            }
            else
            {
                xmlElement = FindGameTypeElement(xmlDocument, stake);
            }
            // The indexer returns null when the scope has no such section, and the InnerXml
            // assignment below then throws.
            XmlElement xmlElement2 = (XmlElement)xmlElement.GetElementsByTagName(variant ? LocalText.StringTable.jJvQsjMKLXY(716366) : LocalText.StringTable.jJvQsjMKLXY(716352))[0];
            string text = LocalText.StringTable.jJvQsjMKLXY(716380) + (variant ? LocalText.StringTable.jJvQsjMKLXY(716414) : LocalText.StringTable.jJvQsjMKLXY(716408)) + LocalText.StringTable.jJvQsjMKLXY(716420);
            text += LocalText.StringTable.jJvQsjMKLXY(716436);
            text += LocalText.StringTable.jJvQsjMKLXY(716466);
            text += LocalText.StringTable.jJvQsjMKLXY(716504);
            text += LocalText.StringTable.jJvQsjMKLXY(716540);
            text += LocalText.StringTable.jJvQsjMKLXY(716576);
            text += LocalText.StringTable.jJvQsjMKLXY(716630);
            text += LocalText.StringTable.jJvQsjMKLXY(716672);
            text += LocalText.StringTable.jJvQsjMKLXY(716718);
            text = text + LocalText.StringTable.jJvQsjMKLXY(716750) + (variant ? LocalText.StringTable.jJvQsjMKLXY(716788) : LocalText.StringTable.jJvQsjMKLXY(716782)) + LocalText.StringTable.jJvQsjMKLXY(716794);
            text = text + LocalText.StringTable.jJvQsjMKLXY(716810) + (variant ? LocalText.StringTable.jJvQsjMKLXY(716842) : LocalText.StringTable.jJvQsjMKLXY(716836)) + LocalText.StringTable.jJvQsjMKLXY(716848);
            text += LocalText.StringTable.jJvQsjMKLXY(716864);
            text += LocalText.StringTable.jJvQsjMKLXY(716894);
            text += LocalText.StringTable.jJvQsjMKLXY(716932);
            text += LocalText.StringTable.jJvQsjMKLXY(716968);
            text += LocalText.StringTable.jJvQsjMKLXY(717004);
            text += LocalText.StringTable.jJvQsjMKLXY(717058);
            text += LocalText.StringTable.jJvQsjMKLXY(717100);
            text += LocalText.StringTable.jJvQsjMKLXY(717146);
            text = text + LocalText.StringTable.jJvQsjMKLXY(717178) + (variant ? LocalText.StringTable.jJvQsjMKLXY(717214) : LocalText.StringTable.jJvQsjMKLXY(717208)) + LocalText.StringTable.jJvQsjMKLXY(717220);
            // Assigning InnerXml parses the string and replaces every child; malformed markup
            // throws XmlException, and nothing is saved.
            xmlElement2.InnerXml = text;
            SaveDocument(xmlDocument);
        }

        /// <summary>
        /// Returns a newly parsed document on each call, creating the file first when needed. A
        /// file that exists but lacks the version marker is overwritten with defaults and read
        /// again, so any state saved in it is lost. LoadXml throws on content that is not
        /// well-formed, and nothing here catches it.
        /// </summary>
        internal static XmlDocument LoadDocument()
        {
            if (!File.Exists(LocalText.StringTable.jJvQsjMKLXY(717236) + StateFileName))
            {
                // CreateDefaultFile writes through SaveDocument, not through LoadDocument, so this
                // call cannot recurse.
                Logger.Log(LocalText.StringTable.jJvQsjMKLXY(717254));
                CreateDefaultFile();
            }

            string content = Localization.Localizer.ReadEncryptedFile(LocalText.StringTable.jJvQsjMKLXY(717300) + StateFileName, Localization.Localizer.CipherKey);
            // A substring test on the raw text rather than a parsed check: the marker is
            // FormatVersion wrapped in two looked-up strings, and it may appear anywhere in the
            // content.
            if (!content.Contains(LocalText.StringTable.jJvQsjMKLXY(717318) + FormatVersion + LocalText.StringTable.jJvQsjMKLXY(717340)))
            {
                Logger.Log(LocalText.StringTable.jJvQsjMKLXY(717346) + FormatVersion);
                CreateDefaultFile();
                // The file is read again instead of reusing the rejected content; the marker is
                // not rechecked, so the default text is parsed whatever it contains.
                content = Localization.Localizer.ReadEncryptedFile(LocalText.StringTable.jJvQsjMKLXY(717390) + StateFileName, Localization.Localizer.CipherKey);
            }

            XmlDocument xmlDocument = new XmlDocument();
            // A null XmlResolver stops the parser from fetching external resources, such as DTDs
            // or external entities, that the content refers to.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(content);
            return xmlDocument;
        }

        /// <summary>
        /// Searches every element with the game-type tag anywhere in the document and returns the
        /// first whose id attribute equals stake.GameTypeID.ToString() exactly, or null when none
        /// does. Example: GameTypeID 7 matches an attribute "7" but not " 7" or "07". A null stake
        /// throws once an element carrying the attribute is reached.
        /// </summary>
        internal static XmlElement FindGameTypeElement(XmlDocument document, LeakBuster2._5.Stake stake)
        {
            XmlElement xmlElement = null;
            XmlNodeList elementsByTagName = document.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(717408));
            using (IEnumerator<XmlElement> enumerator = elementsByTagName.OfType<XmlElement>().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XmlElement current = enumerator.Current;
                    // The attribute is null-checked first, so elements without it are skipped
                    // instead of throwing.
                    if (current.Attributes[LocalText.StringTable.jJvQsjMKLXY(717422)] != null && current.Attributes[LocalText.StringTable.jJvQsjMKLXY(717434)].Value.Equals(stake.GameTypeID.ToString()))
                    {
                        return current;
                    }
                }

                return xmlElement;
            }
        }

        /// <summary>
        /// Loads the file and returns the looked-up attribute of each game-type element in document
        /// order, duplicates included. Every such element must carry that attribute: a missing one
        /// makes .Value throw, and nothing is caught.
        /// </summary>
        internal static List<string> GetGameTypeNames()
        {
            XmlDocument xmlDocument = LoadDocument();
            List<string> list = new List<string>();
            using (IEnumerator<XmlElement> enumerator = xmlDocument.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(717446)).OfType<XmlElement>().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    XmlElement current = enumerator.Current;
                    list.Add(current.Attributes[LocalText.StringTable.jJvQsjMKLXY(717460)].Value);
                }

                return list;
            }
        }

        /// <summary>
        /// Adds a game-type section for stake.GameTypeID unless one with the same id text already
        /// exists, so repeated calls add it only once. The new section is added as text: the first
        /// child node's inner markup is read, the block with the id is concatenated, and the result
        /// is assigned back. That assignment reparses the subtree, so element references taken from
        /// this document earlier are detached. The document is then saved, which SaveSettings
        /// relies on.
        /// </summary>
        internal static void AddGameType(LeakBuster2._5.Stake stake)
        {
            string text = stake.GameTypeID.ToString();
            XmlDocument xmlDocument = LoadDocument();
            XmlNodeList elementsByTagName = xmlDocument.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(717472));
            foreach (XmlElement item in elementsByTagName.OfType<XmlElement>())
            {
                // Same id test as FindGameTypeElement; a match ends the call without saving.
                if (item.Attributes[LocalText.StringTable.jJvQsjMKLXY(717486)] != null && item.Attributes[LocalText.StringTable.jJvQsjMKLXY(717498)].Value.Equals(text))
                {
                    return;
                }
            }
            // FirstChild is the first node of the document, which is the root element only when no
            // XML declaration or other node comes before it.
            string text2 = xmlDocument.FirstChild.InnerXml;
            // The id text is inserted unescaped into the markup, so it must not contain characters
            // that XML treats as markup.
            text2 = text2 + LocalText.StringTable.jJvQsjMKLXY(717510) + text + LocalText.StringTable.jJvQsjMKLXY(717540);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717548);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717568);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717610);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717640);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717682);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717718);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717754);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717808);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717850);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717896);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717928);
            text2 += LocalText.StringTable.jJvQsjMKLXY(717974);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718014);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718044);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718086);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718122);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718158);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718212);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718254);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718300);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718332);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718376);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718398);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718418);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718460);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718490);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718532);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718568);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718604);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718658);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718700);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718746);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718778);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718824);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718864);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718894);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718936);
            text2 += LocalText.StringTable.jJvQsjMKLXY(718972);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719008);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719062);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719104);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719150);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719182);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719226);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719248);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719322);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719344);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719520);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719546);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719572);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719598);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719624);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719646);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719666);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719688);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719710);
            text2 += LocalText.StringTable.jJvQsjMKLXY(719822);
            xmlDocument.FirstChild.InnerXml = text2;
            SaveDocument(xmlDocument);
        }

        /// <summary>
        /// Stores one settings record for the scope. AddGameType runs first and saves its own copy,
        /// so the LoadDocument that follows already holds the game-type element that
        /// FindGameTypeElement needs. WriteDefaultXml then replaces every child of the scope with
        /// fixed markup, discarding leak lists or any other content saved there, and
        /// UpsertSettingsRecord writes the values and saves. A null scope makes WriteDefaultXml
        /// throw, and nothing is saved.
        /// </summary>
        internal static void SaveSettings(LeakBuster2._5.Stake stake, string text, bool allDates, int count, bool alternate, bool option, DateTime fromDate, DateTime toDate)
        {
            if (stake != null)
            {
                AddGameType(stake);
            }

            XmlDocument xmlDocument = LoadDocument();
            XmlElement xmlElement;
            if (stake == null)
            {
                xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(719852) : LocalText.StringTable.jJvQsjMKLXY(719844))[0];
            }
            else
            {
                xmlElement = FindGameTypeElement(xmlDocument, stake);
            }
            WriteDefaultXml(xmlElement);
            UpsertSettingsRecord(xmlDocument, xmlElement, text, allDates, count, option, fromDate, toDate);
        }

        /// <summary>
        /// Reads the settings for the scope, chosen the same way as in SaveSettings. When the scope
        /// or its settings element is missing, ReadSettings returns default DisplayOptions rather
        /// than null.
        /// </summary>
        internal static FilterDialogs.DisplayOptions LoadSettings(bool alternate, LeakBuster2._5.Stake stake)
        {
            XmlDocument xmlDocument = LoadDocument();
            XmlElement xmlElement;
            if (stake == null)
            {
                xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(719874) : LocalText.StringTable.jJvQsjMKLXY(719866))[0];
            }
            else
            {
                xmlElement = FindGameTypeElement(xmlDocument, stake);
            }
            return ReadSettings(xmlElement);
        }

        /// <summary>
        /// Tells whether the stored settings for the scope equal the given ones; while a complete
        /// analysis is running it reports a match without loading the file. Name, hand count and
        /// the cash-games flag must all be equal. Dates count as matching when both the stored and
        /// the given all-dates flags are true, or otherwise when both stored dates equal the given
        /// ones. Example: stored true with allDates true matches whatever the dates are, while
        /// stored true with allDates false needs equal from and to dates.
        /// </summary>
        internal static bool IsSettingsMatch(LeakBuster2._5.Stake stake, string text, bool allDates, int count, bool alternate, bool option, DateTime fromDate, DateTime toDate)
        {
            if (LeakBuster2._5.UCHeader.Instance.RunningCompleteAnalysis)
            {
                return true;
            }

            XmlDocument xmlDocument = LoadDocument();
            XmlElement xmlElement;
            if (stake == null)
            {
                xmlElement = (XmlElement)xmlDocument.GetElementsByTagName(alternate ? LocalText.StringTable.jJvQsjMKLXY(719896) : LocalText.StringTable.jJvQsjMKLXY(719888))[0];
            }
            else
            {
                xmlElement = FindGameTypeElement(xmlDocument, stake);
            }

            // A missing scope, such as a stake whose game type was never added, means there are no
            // stored settings, so there is no match.
            if (xmlElement == null)
            {
                return false;
            }

            FilterDialogs.DisplayOptions settings = ReadSettings(xmlElement);
            if (settings == null)
            {
                return false;
            }

            // String Equals here is ordinal and case-sensitive, and DateTime.Equals compares ticks
            // only, ignoring Kind.
            return settings.PlayerName.Equals(text) && settings.HandCount.Equals(count) && settings.CashGamesOnly.Equals(option) && ((settings.AllDates == allDates && settings.AllDates) || (settings.FromDate.Equals(fromDate) && settings.ToDate.Equals(toDate)));
        }

        /// <summary>
        /// Replaces all children of element with fixed markup assembled from the string table,
        /// without saving; the attributes of element itself are kept. The markup is parsed on the
        /// InnerXml assignment, and a null element throws NullReferenceException.
        /// </summary>
        internal static void WriteDefaultXml(XmlElement element)
        {
            string text = LocalText.StringTable.jJvQsjMKLXY(719910);
            text += LocalText.StringTable.jJvQsjMKLXY(719928);
            text += LocalText.StringTable.jJvQsjMKLXY(719970);
            text += LocalText.StringTable.jJvQsjMKLXY(720000);
            text += LocalText.StringTable.jJvQsjMKLXY(720038);
            text += LocalText.StringTable.jJvQsjMKLXY(720074);
            text += LocalText.StringTable.jJvQsjMKLXY(720110);
            text += LocalText.StringTable.jJvQsjMKLXY(720164);
            text += LocalText.StringTable.jJvQsjMKLXY(720206);
            text += LocalText.StringTable.jJvQsjMKLXY(720252);
            text += LocalText.StringTable.jJvQsjMKLXY(720284);
            text += LocalText.StringTable.jJvQsjMKLXY(720330);
            text += LocalText.StringTable.jJvQsjMKLXY(720370);
            text += LocalText.StringTable.jJvQsjMKLXY(720400);
            text += LocalText.StringTable.jJvQsjMKLXY(720438);
            text += LocalText.StringTable.jJvQsjMKLXY(720474);
            text += LocalText.StringTable.jJvQsjMKLXY(720510);
            text += LocalText.StringTable.jJvQsjMKLXY(720564);
            text += LocalText.StringTable.jJvQsjMKLXY(720606);
            text += LocalText.StringTable.jJvQsjMKLXY(720652);
            text += LocalText.StringTable.jJvQsjMKLXY(720684);
            text += LocalText.StringTable.jJvQsjMKLXY(720728);
            text += LocalText.StringTable.jJvQsjMKLXY(720750);
            text += LocalText.StringTable.jJvQsjMKLXY(720770);
            text += LocalText.StringTable.jJvQsjMKLXY(720812);
            text += LocalText.StringTable.jJvQsjMKLXY(720842);
            text += LocalText.StringTable.jJvQsjMKLXY(720880);
            text += LocalText.StringTable.jJvQsjMKLXY(720916);
            text += LocalText.StringTable.jJvQsjMKLXY(720952);
            text += LocalText.StringTable.jJvQsjMKLXY(721006);
            text += LocalText.StringTable.jJvQsjMKLXY(721048);
            text += LocalText.StringTable.jJvQsjMKLXY(721094);
            text += LocalText.StringTable.jJvQsjMKLXY(721126);
            text += LocalText.StringTable.jJvQsjMKLXY(721172);
            text += LocalText.StringTable.jJvQsjMKLXY(721212);
            text += LocalText.StringTable.jJvQsjMKLXY(721238);
            text += LocalText.StringTable.jJvQsjMKLXY(721276);
            text += LocalText.StringTable.jJvQsjMKLXY(721308);
            text += LocalText.StringTable.jJvQsjMKLXY(721344);
            text += LocalText.StringTable.jJvQsjMKLXY(721398);
            text += LocalText.StringTable.jJvQsjMKLXY(721440);
            text += LocalText.StringTable.jJvQsjMKLXY(721486);
            text += LocalText.StringTable.jJvQsjMKLXY(721518);
            text += LocalText.StringTable.jJvQsjMKLXY(721562);
            text += LocalText.StringTable.jJvQsjMKLXY(721584);
            text += LocalText.StringTable.jJvQsjMKLXY(721658);
            text += LocalText.StringTable.jJvQsjMKLXY(721680);
            text += LocalText.StringTable.jJvQsjMKLXY(721856);
            text += LocalText.StringTable.jJvQsjMKLXY(721882);
            text += LocalText.StringTable.jJvQsjMKLXY(721908);
            text += LocalText.StringTable.jJvQsjMKLXY(721934);
            text += LocalText.StringTable.jJvQsjMKLXY(721960);
            text += LocalText.StringTable.jJvQsjMKLXY(721982);
            text += LocalText.StringTable.jJvQsjMKLXY(722002);
            text += LocalText.StringTable.jJvQsjMKLXY(722024);
            text += LocalText.StringTable.jJvQsjMKLXY(722046);
            element.InnerXml = text;
        }

        /// <summary>
        /// Builds the initial document text with FormatVersion inserted in its first segment, which
        /// is the marker LoadDocument later looks for. LoadXml parses it, so a malformed template
        /// throws before anything is written. SaveDocument then overwrites any existing state file.
        /// LoadDocument calls this method both for a missing file and for a file without the
        /// marker.
        /// </summary>
        internal static void CreateDefaultFile()
        {
            string text = LocalText.StringTable.jJvQsjMKLXY(722158) + FormatVersion.ToString() + LocalText.StringTable.jJvQsjMKLXY(722196);
            text += LocalText.StringTable.jJvQsjMKLXY(722204);
            text += LocalText.StringTable.jJvQsjMKLXY(722226);
            text += LocalText.StringTable.jJvQsjMKLXY(722282);
            text += LocalText.StringTable.jJvQsjMKLXY(722338);
            text += LocalText.StringTable.jJvQsjMKLXY(722394);
            text += LocalText.StringTable.jJvQsjMKLXY(722450);
            text += LocalText.StringTable.jJvQsjMKLXY(722506);
            text += LocalText.StringTable.jJvQsjMKLXY(722562);
            text += LocalText.StringTable.jJvQsjMKLXY(722586);
            text += LocalText.StringTable.jJvQsjMKLXY(722604);
            text += LocalText.StringTable.jJvQsjMKLXY(722624);
            text += LocalText.StringTable.jJvQsjMKLXY(722666);
            text += LocalText.StringTable.jJvQsjMKLXY(722696);
            text += LocalText.StringTable.jJvQsjMKLXY(722734);
            text += LocalText.StringTable.jJvQsjMKLXY(722770);
            text += LocalText.StringTable.jJvQsjMKLXY(722806);
            text += LocalText.StringTable.jJvQsjMKLXY(722860);
            text += LocalText.StringTable.jJvQsjMKLXY(722902);
            text += LocalText.StringTable.jJvQsjMKLXY(722948);
            text += LocalText.StringTable.jJvQsjMKLXY(722980);
            text += LocalText.StringTable.jJvQsjMKLXY(723026);
            text += LocalText.StringTable.jJvQsjMKLXY(723066);
            text += LocalText.StringTable.jJvQsjMKLXY(723096);
            text += LocalText.StringTable.jJvQsjMKLXY(723134);
            text += LocalText.StringTable.jJvQsjMKLXY(723170);
            text += LocalText.StringTable.jJvQsjMKLXY(723206);
            text += LocalText.StringTable.jJvQsjMKLXY(723260);
            text += LocalText.StringTable.jJvQsjMKLXY(723302);
            text += LocalText.StringTable.jJvQsjMKLXY(723348);
            text += LocalText.StringTable.jJvQsjMKLXY(723380);
            text += LocalText.StringTable.jJvQsjMKLXY(723424);
            text += LocalText.StringTable.jJvQsjMKLXY(723446);
            text += LocalText.StringTable.jJvQsjMKLXY(723466);
            text += LocalText.StringTable.jJvQsjMKLXY(723508);
            text += LocalText.StringTable.jJvQsjMKLXY(723538);
            text += LocalText.StringTable.jJvQsjMKLXY(723576);
            text += LocalText.StringTable.jJvQsjMKLXY(723612);
            text += LocalText.StringTable.jJvQsjMKLXY(723648);
            text += LocalText.StringTable.jJvQsjMKLXY(723702);
            text += LocalText.StringTable.jJvQsjMKLXY(723744);
            text += LocalText.StringTable.jJvQsjMKLXY(723790);
            text += LocalText.StringTable.jJvQsjMKLXY(723822);
            text += LocalText.StringTable.jJvQsjMKLXY(723868);
            text += LocalText.StringTable.jJvQsjMKLXY(723908);
            text += LocalText.StringTable.jJvQsjMKLXY(723934);
            text += LocalText.StringTable.jJvQsjMKLXY(723972);
            text += LocalText.StringTable.jJvQsjMKLXY(724004);
            text += LocalText.StringTable.jJvQsjMKLXY(724040);
            text += LocalText.StringTable.jJvQsjMKLXY(724094);
            text += LocalText.StringTable.jJvQsjMKLXY(724136);
            text += LocalText.StringTable.jJvQsjMKLXY(724182);
            text += LocalText.StringTable.jJvQsjMKLXY(724214);
            text += LocalText.StringTable.jJvQsjMKLXY(724258);
            text += LocalText.StringTable.jJvQsjMKLXY(724280);
            text += LocalText.StringTable.jJvQsjMKLXY(724354);
            text += LocalText.StringTable.jJvQsjMKLXY(724376);
            text += LocalText.StringTable.jJvQsjMKLXY(724552);
            text += LocalText.StringTable.jJvQsjMKLXY(724578);
            text += LocalText.StringTable.jJvQsjMKLXY(724604);
            text += LocalText.StringTable.jJvQsjMKLXY(724630);
            text += LocalText.StringTable.jJvQsjMKLXY(724656);
            text += LocalText.StringTable.jJvQsjMKLXY(724678);
            text += LocalText.StringTable.jJvQsjMKLXY(724698);
            text += LocalText.StringTable.jJvQsjMKLXY(724720);
            text += LocalText.StringTable.jJvQsjMKLXY(724742);
            text += LocalText.StringTable.jJvQsjMKLXY(724854);
            text += LocalText.StringTable.jJvQsjMKLXY(724874);
            text += LocalText.StringTable.jJvQsjMKLXY(724886);
            text += LocalText.StringTable.jJvQsjMKLXY(724906);
            text += LocalText.StringTable.jJvQsjMKLXY(724948);
            text += LocalText.StringTable.jJvQsjMKLXY(724978);
            text += LocalText.StringTable.jJvQsjMKLXY(725020);
            text += LocalText.StringTable.jJvQsjMKLXY(725056);
            text += LocalText.StringTable.jJvQsjMKLXY(725092);
            text += LocalText.StringTable.jJvQsjMKLXY(725146);
            text += LocalText.StringTable.jJvQsjMKLXY(725188);
            text += LocalText.StringTable.jJvQsjMKLXY(725234);
            text += LocalText.StringTable.jJvQsjMKLXY(725266);
            text += LocalText.StringTable.jJvQsjMKLXY(725312);
            text += LocalText.StringTable.jJvQsjMKLXY(725352);
            text += LocalText.StringTable.jJvQsjMKLXY(725382);
            text += LocalText.StringTable.jJvQsjMKLXY(725424);
            text += LocalText.StringTable.jJvQsjMKLXY(725460);
            text += LocalText.StringTable.jJvQsjMKLXY(725496);
            text += LocalText.StringTable.jJvQsjMKLXY(725550);
            text += LocalText.StringTable.jJvQsjMKLXY(725592);
            text += LocalText.StringTable.jJvQsjMKLXY(725638);
            text += LocalText.StringTable.jJvQsjMKLXY(725670);
            text += LocalText.StringTable.jJvQsjMKLXY(725714);
            text += LocalText.StringTable.jJvQsjMKLXY(725736);
            text += LocalText.StringTable.jJvQsjMKLXY(725756);
            text += LocalText.StringTable.jJvQsjMKLXY(725798);
            text += LocalText.StringTable.jJvQsjMKLXY(725828);
            text += LocalText.StringTable.jJvQsjMKLXY(725870);
            text += LocalText.StringTable.jJvQsjMKLXY(725906);
            text += LocalText.StringTable.jJvQsjMKLXY(725942);
            text += LocalText.StringTable.jJvQsjMKLXY(725996);
            text += LocalText.StringTable.jJvQsjMKLXY(726038);
            text += LocalText.StringTable.jJvQsjMKLXY(726084);
            text += LocalText.StringTable.jJvQsjMKLXY(726116);
            text += LocalText.StringTable.jJvQsjMKLXY(726162);
            text += LocalText.StringTable.jJvQsjMKLXY(726202);
            text += LocalText.StringTable.jJvQsjMKLXY(726232);
            text += LocalText.StringTable.jJvQsjMKLXY(726274);
            text += LocalText.StringTable.jJvQsjMKLXY(726310);
            text += LocalText.StringTable.jJvQsjMKLXY(726346);
            text += LocalText.StringTable.jJvQsjMKLXY(726400);
            text += LocalText.StringTable.jJvQsjMKLXY(726442);
            text += LocalText.StringTable.jJvQsjMKLXY(726488);
            text += LocalText.StringTable.jJvQsjMKLXY(726520);
            text += LocalText.StringTable.jJvQsjMKLXY(726564);
            text += LocalText.StringTable.jJvQsjMKLXY(726586);
            text += LocalText.StringTable.jJvQsjMKLXY(726660);
            text += LocalText.StringTable.jJvQsjMKLXY(726682);
            text += LocalText.StringTable.jJvQsjMKLXY(726858);
            text += LocalText.StringTable.jJvQsjMKLXY(726884);
            text += LocalText.StringTable.jJvQsjMKLXY(726910);
            text += LocalText.StringTable.jJvQsjMKLXY(726936);
            text += LocalText.StringTable.jJvQsjMKLXY(726962);
            text += LocalText.StringTable.jJvQsjMKLXY(726984);
            text += LocalText.StringTable.jJvQsjMKLXY(727004);
            text += LocalText.StringTable.jJvQsjMKLXY(727026);
            text += LocalText.StringTable.jJvQsjMKLXY(727048);
            text += LocalText.StringTable.jJvQsjMKLXY(727160);
            text += LocalText.StringTable.jJvQsjMKLXY(727176);
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(text);
            SaveDocument(xmlDocument);
        }
    }
}
