/*
 * Provides UI translations and per-statistic threshold settings, both read from DES-encrypted XML
 * files that are decrypted with the shared CipherKey. Translation lookups build a nested catalog
 * on first use, keyed by message and then by language code, and fall back to the English entry
 * when the current language has none. Metric loading decrypts a data file, asks ListMetricKeys for
 * the statistic names, optionally multiplies them by six suffixes, and parses one ConfigSection
 * per name through SelectAttributeValue. The result is cached in one of four static dictionaries.
 * All state is static and shared, so language switches and cached metrics are seen by every
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;

namespace Localization
{
    internal class Localizer
    {
        /// <summary>
        /// Passed to DES as both key and IV after ASCII encoding, so it must encode to exactly 8
        /// bytes or setting Key throws inside ReadEncryptedFile and WriteEncryptedFile. Reading and
        /// writing both use it, so files written with one value do not decrypt with another.
        /// </summary>
        public static string CipherKey;

        /// <summary>
        /// Used raw as the inner key of the translation catalog by LookupTranslation, so it must
        /// equal the language attribute values stored in the catalog file.
        /// </summary>
        internal static string CurrentLanguageCode;

        /// <summary>
        /// Outer key is each entry element's attribute (the message), inner key is each text
        /// element's language attribute, value is that element's inner text. Stays null until the
        /// first lookup triggers LoadCatalog, and once non-null lookups never reload it, even after
        /// a partial load.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> translations;

        /// <summary>
        /// Filled by GetPrimaryMetrics for ResultKind.Cash; each call replaces it with a freshly
        /// parsed dictionary rather than reusing the old one.
        /// </summary>
        public static Dictionary<string, LeakBuster.BL.ConfigSection> PrimaryMetrics;

        /// <summary>
        /// Filled by GetPrimaryMetrics for every ResultKind other than Cash.
        /// </summary>
        public static Dictionary<string, LeakBuster.BL.ConfigSection> SecondaryMetrics;

        /// <summary>
        /// Filled by GetExtendedMetrics for Cash; its keys are base names combined with the six
        /// suffixes added in LoadMetrics.
        /// </summary>
        public static Dictionary<string, LeakBuster.BL.ConfigSection> ExtendedPrimaryMetrics;

        /// <summary>
        /// Filled by GetExtendedMetrics for non-Cash kinds, with the same suffixed keys.
        /// </summary>
        public static Dictionary<string, LeakBuster.BL.ConfigSection> ExtendedSecondaryMetrics;

        /// <summary>
        /// Runs before any member is used and gives the cipher key and the starting language code
        /// their values from the string table. If the starting code is not one that
        /// GetCurrentLanguage recognises, that method reports English.
        /// </summary>
        static Localizer()
        {
            CipherKey = LocalText.StringTable.jJvQsjMKLXY(661842);
            CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(661862);
        }

        /// <summary>
        /// Compares the stored code against seven table strings in turn. Any unrecognised code,
        /// including null, falls through to English. LookupTranslation still uses the raw code, so
        /// an unrecognised code reports English here while lookups keep using it.
        /// </summary>
        internal static LeakBuster2._5.Translations.Languages GetCurrentLanguage()
        {
            string code = CurrentLanguageCode;
            if (code == LocalText.StringTable.jJvQsjMKLXY(659896))
            {
                return LeakBuster2._5.Translations.Languages.English;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659904))
            {
                return LeakBuster2._5.Translations.Languages.Spanish;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659914))
            {
                return LeakBuster2._5.Translations.Languages.Italian;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659924))
            {
                return LeakBuster2._5.Translations.Languages.Russian;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659934))
            {
                return LeakBuster2._5.Translations.Languages.French;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659944))
            {
                return LeakBuster2._5.Translations.Languages.German;
            }
            if (code == LocalText.StringTable.jJvQsjMKLXY(659960))
            {
                return LeakBuster2._5.Translations.Languages.Dutch;
            }
            return LeakBuster2._5.Translations.Languages.English;
        }

        /// <summary>
        /// Each of the seven enum values writes its own code; a value outside these cases leaves
        /// CurrentLanguageCode unchanged. No reload is needed, because the catalog already holds
        /// every language and the next lookup simply uses the new code.
        /// </summary>
        internal static void SetCurrentLanguage(LeakBuster2._5.Translations.Languages lang)
        {
            switch (lang)
            {
                case LeakBuster2._5.Translations.Languages.English:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(659974);
                    break;
                case LeakBuster2._5.Translations.Languages.Spanish:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(659982);
                    break;
                case LeakBuster2._5.Translations.Languages.Italian:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(659992);
                    break;
                case LeakBuster2._5.Translations.Languages.Russian:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(660002);
                    break;
                case LeakBuster2._5.Translations.Languages.French:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(660012);
                    break;
                case LeakBuster2._5.Translations.Languages.German:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(660022);
                    break;
                case LeakBuster2._5.Translations.Languages.Dutch:
                    CurrentLanguageCode = LocalText.StringTable.jJvQsjMKLXY(660038);
                    break;
            }
        }

        /// <summary>
        /// Builds a fresh catalog from the encrypted file. For each entry element, every nested
        /// text element contributes one language-to-text pair, and the finished inner dictionary is
        /// added under the entry's key. Any exception stops the load and is swallowed, leaving
        /// whatever was added so far. This includes a duplicate key in either dictionary, or a null
        /// result from ReadEncryptedFile, which LoadXml cannot parse.
        /// </summary>
        internal static void LoadCatalog()
        {
            try
            {
                // Assigned before anything can fail, so translations is non-null even when
                // decryption or parsing throws. This stops LookupTranslation from retrying the
                // load on every call.
                translations = new Dictionary<string, Dictionary<string, string>>();
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(ReadEncryptedFile(LocalText.StringTable.jJvQsjMKLXY(660052), CipherKey));
                foreach (XmlElement entryElement in xmlDocument.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(660088)))
                {
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    // GetElementsByTagName searches all descendants of the entry, not only its
                    // direct children.
                    foreach (XmlElement textElement in entryElement.GetElementsByTagName(LocalText.StringTable.jJvQsjMKLXY(660102)))
                    {
                        // GetAttribute returns an empty string when the attribute is absent, so
                        // such text is stored under the "" language key. A second text for the
                        // same language throws and ends the whole load.
                        dictionary.Add(textElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(660128)), textElement.InnerText);
                    }
                    translations.Add(entryElement.GetAttribute(LocalText.StringTable.jJvQsjMKLXY(660140)), dictionary);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a new seven-element array on each call; its length matches the indices 0 to 6
        /// produced by GetLanguageIndex and accepted by GetLanguageFromIndex.
        /// </summary>
        internal static string[] GetSettingNames()
        {
            return new string[7]
            {
                LocalText.StringTable.jJvQsjMKLXY(660148), LocalText.StringTable.jJvQsjMKLXY(660166), LocalText.StringTable.jJvQsjMKLXY(660184), LocalText.StringTable.jJvQsjMKLXY(660202), LocalText.StringTable.jJvQsjMKLXY(660220), LocalText.StringTable.jJvQsjMKLXY(660236), LocalText.StringTable.jJvQsjMKLXY(660252)
            };
        }

        /// <summary>
        /// Fixed numbering: English 0, Spanish 1, Italian 2, Russian 3, French 4, German 5. Dutch,
        /// and any other value, passes through the first two switches and reaches the final
        /// default, which returns 6.
        /// </summary>
        internal static int GetLanguageIndex(LeakBuster2._5.Translations.Languages lang)
        {
            switch (lang)
            {
                case LeakBuster2._5.Translations.Languages.Spanish:
                    return 1;
                case LeakBuster2._5.Translations.Languages.English:
                    return 0;
            }

            switch (lang)
            {
                case LeakBuster2._5.Translations.Languages.Russian:
                    return 3;
                case LeakBuster2._5.Translations.Languages.Italian:
                    return 2;
            }

            switch (lang)
            {
                case LeakBuster2._5.Translations.Languages.German:
                    return 5;
                case LeakBuster2._5.Translations.Languages.French:
                    return 4;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Inverse of GetLanguageIndex for 0 to 5. Every other index, for example 6, -1 or 42,
        /// yields Dutch, so an out-of-range index never throws.
        /// </summary>
        internal static LeakBuster2._5.Translations.Languages GetLanguageFromIndex(int index)
        {
            switch (index)
            {
                case 5:
                    return LeakBuster2._5.Translations.Languages.German;
                case 4:
                    return LeakBuster2._5.Translations.Languages.French;
                case 3:
                    return LeakBuster2._5.Translations.Languages.Russian;
                case 2:
                    return LeakBuster2._5.Translations.Languages.Italian;
                case 1:
                    return LeakBuster2._5.Translations.Languages.Spanish;
                case 0:
                    return LeakBuster2._5.Translations.Languages.English;
                default:
                    return LeakBuster2._5.Translations.Languages.Dutch;
            }
        }

        /// <summary>
        /// Saves the current language, switches to English, looks the message up, then restores the
        /// saved language, so the English fallback reuses the normal lookup path. While this runs,
        /// CurrentLanguageCode holds the English code for any other reader of the shared static.
        /// The nested Translate call skips its own fallback if the English code written here is one
        /// GetCurrentLanguage maps back to English.
        /// </summary>
        internal static string TranslateInEnglish(string msg, LeakBuster2._5.Translations.Languages lang)
        {
            LeakBuster2._5.Translations.Languages previousLanguage = GetCurrentLanguage();
            SetCurrentLanguage(LeakBuster2._5.Translations.Languages.English);
            string result = Translate(msg);
            SetCurrentLanguage(previousLanguage);
            return result;
        }

        /// <summary>
        /// Returns the current-language text. If that text is missing or whitespace and the current
        /// language is not English, it returns the English text instead. If both are missing, the
        /// result is "". Example: a message present only for English, with Dutch current, gives ""
        /// from the first lookup and then the English text from the fallback.
        /// </summary>
        internal static string Translate(string str)
        {
            string text = LookupTranslation(str);
            if (string.IsNullOrWhiteSpace(text) && GetCurrentLanguage() != LeakBuster2._5.Translations.Languages.English)
            {
                text = TranslateInEnglish(str, LeakBuster2._5.Translations.Languages.English);
            }
            return text;
        }

        /// <summary>
        /// Loads the catalog on first use. A null str always yields "". When the message or the
        /// current language is missing, blank false returns "" and blank true returns str
        /// unchanged, so an untranslated key can be shown as itself.
        /// </summary>
        internal static string LookupTranslation(string str, bool blank = false)
        {
            if (translations == null)
            {
                LoadCatalog();
            }
            if (str == null)
            {
                return "";
            }
            // Checks both levels before indexing, so a message that lacks the current language
            // falls through instead of throwing KeyNotFoundException.
            if (translations.ContainsKey(str) && translations[str].ContainsKey(CurrentLanguageCode))
            {
                return translations[str][CurrentLanguageCode];
            }
            if (!blank)
            {
                return "";
            }
            return str;
        }

        /// <summary>
        /// Reads the whole file as plain text with StreamReader's default UTF-8 handling; no
        /// decryption happens here.
        /// </summary>
        internal static string ReadTextFile(string filepath, string password)
        {
            StreamReader streamReader = new StreamReader(filepath);
            string result = streamReader.ReadToEnd();
            streamReader.Close();
            return result;
        }

        /// <summary>
        /// Decrypts the file with DES, using the ASCII bytes of password as both key and IV, and
        /// returns the plaintext. StreamReader decodes it as UTF-8 by default, which matches the
        /// UTF-8 bytes written by WriteEncryptedFile. Any failure is logged and null is returned,
        /// so a caller passing the result to LoadXml throws there. Failures include a missing file,
        /// a key that is not 8 bytes, or a wrong key that leaves invalid padding.
        /// </summary>
        internal static string ReadEncryptedFile(string filepath, string password)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(filepath, FileMode.Open, FileAccess.Read);
                // Key and IV are both taken from password, so the same 8-character string must be
                // supplied on every read of a file.
                ICryptoTransform transform = new DESCryptoServiceProvider
                {
                    Key = Encoding.ASCII.GetBytes(password),
                    IV = Encoding.ASCII.GetBytes(password)
                }.CreateDecryptor();
                StreamReader streamReader = new StreamReader(new CryptoStream(fileStream, transform, CryptoStreamMode.Read));
                string result = streamReader.ReadToEnd();
                streamReader.Close();
                if (fileStream != null)
                {
                    // The finally block closes the stream again; closing an already closed
                    // FileStream does nothing, and the finally covers the path where an exception
                    // skipped this close.
                    fileStream.Close();
                }
                return result;
            }
            catch (Exception ex)
            {
                Logger.Log(ex.ToString());
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            // Reached only after an exception, because the success path returns inside the try; it
            // logs a second, fixed message before returning null.
            Logger.Log(LocalText.StringTable.jJvQsjMKLXY(660266));
            return null;
        }

        /// <summary>
        /// Always encrypts with CipherKey rather than a parameter, so its output can be read back
        /// with ReadEncryptedFile(path, CipherKey). Text is encoded as UTF-8 before encryption.
        /// Every exception is swallowed without logging, so the caller cannot tell whether the
        /// write succeeded.
        /// </summary>
        public static void WriteEncryptedFile(string filePath, string txtToEncrypt)
        {
            FileStream fileStream = null;
            string key = CipherKey;
            try
            {
                // FileMode.Create truncates an existing file or creates a new one, so a failure
                // partway through leaves a truncated or partial file.
                fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                ICryptoTransform transform = new DESCryptoServiceProvider
                {
                    Key = Encoding.ASCII.GetBytes(key),
                    IV = Encoding.ASCII.GetBytes(key)
                }.CreateEncryptor();
                CryptoStream cryptoStream = new CryptoStream(fileStream, transform, CryptoStreamMode.Write);
                byte[] bytes = new UTF8Encoding().GetBytes(txtToEncrypt);
                // Writes each UTF-8 byte separately; the CryptoStream buffers them and encrypts in
                // 8-byte DES blocks.
                foreach (byte value in bytes)
                {
                    cryptoStream.WriteByte(value);
                }
                cryptoStream.Flush();
                // FlushFinalBlock pads and writes the last partial block. It must run before the
                // FileStream is closed in the finally, or the file ends without its final block
                // and fails to decrypt.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception)
            {
            }
            finally
            {
                // fileStream is null only when the constructor itself threw, in which case nothing
                // was opened.
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text between q1 and a following q2. The forward search uses the
        /// first q1 and the backward search the last q1; in both cases q2 is searched from the end
        /// of q1, and an empty q2 means read to the end. Example with "a[x]b[y]", q1 "[" and q2
        /// "]": forward gives start 2, end 3 and returns "x"; backward gives start 6, end 7 and
        /// returns "y". A missing q1 returns "".
        /// </summary>
        public static string ExtractBetween(string phd, string q1, string q2, bool backward)
        {
            try
            {
                if (backward)
                {
                    if (!phd.Contains(q1))
                    {
                        return "";
                    }
                    int start = phd.LastIndexOf(q1) + q1.Length;
                    // When q2 is not found, IndexOf returns -1 and the length goes negative, so
                    // Substring throws and the catch returns "". Null arguments end up there too.
                    int end = ((!(q2 == "")) ? phd.IndexOf(q2, start) : phd.Length);
                    return phd.Substring(start, end - start).Trim();
                }
                if (!phd.Contains(q1))
                {
                    return "";
                }
                int forwardStart = phd.IndexOf(q1) + q1.Length;
                int forwardEnd = ((!(q2 == "")) ? phd.IndexOf(q2, forwardStart) : phd.Length);
                return phd.Substring(forwardStart, forwardEnd - forwardStart).Trim();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// ResultKind.Cash results are stored in PrimaryMetrics and every other kind in
        /// SecondaryMetrics; the assignment both caches and returns the dictionary. Each call
        /// decrypts and parses the files again using the plain key list (blueian false).
        /// </summary>
        internal static Dictionary<string, LeakBuster.BL.ConfigSection> GetPrimaryMetrics(ResultKind type)
        {
            if (type == ResultKind.Cash)
            {
                return PrimaryMetrics = LoadMetrics(blueian: false, type);
            }
            return SecondaryMetrics = LoadMetrics(blueian: false, type);
        }

        /// <summary>
        /// Same Cash/non-Cash split as GetPrimaryMetrics, but with blueian true, so a different
        /// data file is read and every key carries one of six suffixes.
        /// </summary>
        internal static Dictionary<string, LeakBuster.BL.ConfigSection> GetExtendedMetrics(ResultKind type)
        {
            if (type == ResultKind.Cash)
            {
                return ExtendedPrimaryMetrics = LoadMetrics(blueian: true, type);
            }
            return ExtendedSecondaryMetrics = LoadMetrics(blueian: true, type);
        }

        /// <summary>
        /// Decrypts the metrics file chosen by blueian, takes the base keys from ListMetricKeys,
        /// and builds one ConfigSection per key from attributes read through SelectAttributeValue
        /// for the given ResultKind. ListMetricKeys decrypts its own file again. A key whose
        /// required numeric attribute is missing or unparsable is logged and left out. Problems
        /// that occur only in the optional series attributes are logged, and the key is still
        /// added. The method throws if the metrics file cannot be read, because LoadXml then
        /// receives null.
        /// </summary>
        public static Dictionary<string, LeakBuster.BL.ConfigSection> LoadMetrics(bool blueian, ResultKind type)
        {
            // Sets the calling thread's culture to invariant, so every double.Parse below expects
            // '.' as the decimal separator whatever the user's locale. The change stays on that
            // thread after the method returns.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Dictionary<string, LeakBuster.BL.ConfigSection> dictionary = new Dictionary<string, LeakBuster.BL.ConfigSection>();
            XmlDocument xmlDocument = new XmlDocument();
            // The path is DataFolder followed by a table string and one of two file names picked
            // by blueian; ListMetricKeys builds its path the same way from its own table strings.
            string xml = ReadEncryptedFile(Licensing2.LicenseState.DataFolder + LocalText.StringTable.jJvQsjMKLXY(660302) + ((!blueian) ? LocalText.StringTable.jJvQsjMKLXY(660308) : LocalText.StringTable.jJvQsjMKLXY(660332)), CipherKey);
            xmlDocument.LoadXml(xml);
            List<string> keys = new List<string>(ListMetricKeys(blueian));
            int position = 0;
            // Joins each base key, through a table separator, with each of six suffixes in
            // base-major order. Example: base keys A and B give 12 keys, A with its six suffixes
            // followed by B with its six.
            if (blueian)
            {
                List<string> expandedKeys = new List<string>();
                string[] suffixes = new string[6] { LocalText.StringTable.jJvQsjMKLXY(660362), LocalText.StringTable.jJvQsjMKLXY(660388), LocalText.StringTable.jJvQsjMKLXY(660410), LocalText.StringTable.jJvQsjMKLXY(660424), LocalText.StringTable.jJvQsjMKLXY(660440), LocalText.StringTable.jJvQsjMKLXY(660456) };
                foreach (string baseKey in keys)
                {
                    foreach (string suffix in suffixes)
                    {
                        expandedKeys.Add(baseKey + LocalText.StringTable.jJvQsjMKLXY(660472) + suffix);
                    }
                }
                keys = expandedKeys;
            }
            // Keys are taken from the front of the list, so dictionary insertion order and
            // StatIndex follow the key list order.
            while (keys.Count > 0)
            {
                try
                {
                    string key = keys[0];
                    keys.RemoveAt(0);
                    LeakBuster.BL.ConfigSection metrics = new LeakBuster.BL.ConfigSection();
                    // Text attributes are stored as returned, which is "" when the attribute is
                    // absent.
                    metrics.AdviceHighLeakInRangeNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660482));
                    metrics.AdviceLowLeakInRangeNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660542));
                    // A missing attribute comes back as "", and double.Parse("") throws
                    // FormatException. The outer catch then logs it and skips this key entirely.
                    metrics.LBI = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660600)));
                    metrics.LBIH = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660610)));
                    metrics.LBIL = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660622)));
                    metrics.OptHigh1 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660634)));
                    metrics.OptLow1 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660656)));
                    metrics.OptHigh2 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660676)));
                    metrics.OptLow2 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660698)));
                    string firstOverride = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660718));
                    // Warning thresholds are optional: an empty attribute falls back to the
                    // matching Opt value. For example, with no override present, WrnHigh1 equals
                    // OptHigh1.
                    metrics.WrnHigh1 = (firstOverride.Equals("") ? metrics.OptHigh1 : double.Parse(firstOverride));
                    string secondOverride = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660740));
                    metrics.WrnLow1 = (secondOverride.Equals("") ? metrics.OptLow1 : double.Parse(secondOverride));
                    string thirdOverride = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660760));
                    metrics.WrnHigh2 = (thirdOverride.Equals("") ? metrics.OptHigh2 : double.Parse(thirdOverride));
                    string fourthOverride = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660782));
                    metrics.WrnLow2 = (fourthOverride.Equals("") ? metrics.OptLow2 : double.Parse(fourthOverride));
                    metrics.ScrHigh1 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660802)));
                    metrics.ScrLow1 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660824)));
                    metrics.ScrHigh2 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660844)));
                    metrics.ScrLow2 = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660866)));
                    metrics.Multi1H = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660886)));
                    metrics.Multi1L = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660904)));
                    metrics.Multi2H = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660922)));
                    metrics.Multi2L = double.Parse(SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660940)));
                    metrics.AdviceHighNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660958));
                    metrics.AdviceHighTitleNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(660984));
                    metrics.AdviceHighLink = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661022));
                    metrics.AdviceLowNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661058));
                    metrics.AdviceLowTitleNB = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661082));
                    metrics.AdviceLowLink = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661118));
                    // The list is comma-separated. Parts that are not integers, including the
                    // single "" produced by an empty attribute, are ignored, and repeated ids are
                    // added once. Example: "3,x,3,7" yields 3 and 7.
                    string firstIds = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661152));
                    string[] idParts = firstIds.Split(',');
                    foreach (string idPart in idParts)
                    {
                        int result = 0;
                        if (int.TryParse(idPart, out result) && !metrics.FiltersHigh.Contains(result))
                        {
                            metrics.FiltersHigh.Add(result);
                        }
                    }
                    string secondIds = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661180));
                    idParts = secondIds.Split(',');
                    foreach (string idPart in idParts)
                    {
                        int result2 = 0;
                        if (int.TryParse(idPart, out result2) && !metrics.FiltersLow.Contains(result2))
                        {
                            metrics.FiltersLow.Add(result2);
                        }
                    }
                    // Six optional series share the format "v1,v2~lo_hi,lo_hi". Values before '~'
                    // go to a Values list, and each '_' pair after it becomes a two-element range.
                    // Example: "1,2~0_5,5_10" gives values 1 and 2 and ranges [0,5] and [5,10]. A
                    // failure outside a single pair, such as a missing '~' making Substring(0, -1)
                    // throw, jumps to the catch below. That skips the remaining series but keeps
                    // the key.
                    try
                    {
                        string series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661206));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            // Values parsed before a failing one stay in the list, since nothing
                            // is rolled back when the catch below is reached.
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.IdealRangesValues1.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                // A bad pair, such as "5" with no '_' (index 1 out of range) or
                                // non-numeric text, is logged with the pair and skipped without
                                // affecting the other pairs.
                                try
                                {
                                    if (!string.IsNullOrEmpty(pair))
                                    {
                                        metrics.IdealRanges1.Add(new double[2]
                                        {
                                            double.Parse(pair.Split('_')[0]),
                                            double.Parse(pair.Split('_')[1])
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661232) + pair);
                                }
                            }
                        }
                        series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661262));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.IdealRangesValues2.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(pair))
                                    {
                                        metrics.IdealRanges2.Add(new double[2]
                                        {
                                            double.Parse(pair.Split('_')[0]),
                                            double.Parse(pair.Split('_')[1])
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661288) + pair);
                                }
                            }
                        }
                        series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661318));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.Ranges1HValues.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(pair))
                                    {
                                        metrics.Ranges1H.Add(new double[2]
                                        {
                                            double.Parse(pair.Split('_')[0]),
                                            double.Parse(pair.Split('_')[1])
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661336) + pair);
                                }
                            }
                        }
                        series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661360));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.Ranges1LValues.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(pair))
                                    {
                                        metrics.Ranges1L.Add(new double[2]
                                        {
                                            double.Parse(pair.Split('_')[0]),
                                            double.Parse(pair.Split('_')[1])
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661378) + pair);
                                }
                            }
                        }
                        series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661402));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.Ranges2HValues.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                try
                                {
                                    if (!string.IsNullOrEmpty(pair))
                                    {
                                        metrics.Ranges2H.Add(new double[2]
                                        {
                                            double.Parse(pair.Split('_')[0]),
                                            double.Parse(pair.Split('_')[1])
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661420) + pair);
                                }
                            }
                        }
                        series = SelectAttributeValue(xmlDocument, type, key, LocalText.StringTable.jJvQsjMKLXY(661444));
                        if (series != null && series != "")
                        {
                            string[] parts = series.Substring(0, series.IndexOf('~')).Trim().Split(',');
                            foreach (string value in parts)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    metrics.Ranges2LValues.Add(double.Parse(value));
                                }
                            }
                            parts = series.Substring(series.IndexOf('~') + 1).Trim().Split(',');
                            foreach (string pair in parts)
                            {
                                // Here empty pairs are not filtered out as in the other five
                                // series. An empty entry, such as one left by a trailing comma,
                                // reaches double.Parse, fails, and is logged rather than silently
                                // skipped.
                                try
                                {
                                    metrics.Ranges2L.Add(new double[2]
                                    {
                                        double.Parse(pair.Split('_')[0]),
                                        double.Parse(pair.Split('_')[1])
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Logger.Log(ex.Message + LocalText.StringTable.jJvQsjMKLXY(661462) + pair);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log(ex.ToString());
                    }
                    // Reached even when series parsing failed. position is incremented before Add,
                    // so a duplicate key that throws on Add still uses up an index, while keys
                    // skipped earlier do not.
                    metrics.StatName = key;
                    metrics.StatIndex = position++;
                    dictionary.Add(key, metrics);
                }
                catch (Exception ex)
                {
                    Logger.Log(ex.ToString());
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Reads the key list from the encrypted file chosen by blueian: one attribute of a fixed
        /// entry, split on commas. The first occurrence of one table-defined name is removed.
        /// Unless capsNumsSlash is true, the first three remaining entries are also dropped.
        /// Example: "a,b,c,d,e" with no match to remove returns d and e.
        /// </summary>
        public static string[] ListMetricKeys(bool blueian, bool capsNumsSlash = false)
        {
            XmlDocument xmlDocument = new XmlDocument();
            string xml = ReadEncryptedFile(Licensing2.LicenseState.DataFolder + LocalText.StringTable.jJvQsjMKLXY(661486) + ((!blueian) ? LocalText.StringTable.jJvQsjMKLXY(661492) : LocalText.StringTable.jJvQsjMKLXY(661516)), CipherKey);
            xmlDocument.LoadXml(xml);
            // SitAndGo is passed so that SelectAttributeValue uses its tournament-style path. A
            // missing attribute returns "", which splits into a single empty key.
            List<string> list = new List<string>(SelectAttributeValue(xmlDocument, ResultKind.SitAndGo, LocalText.StringTable.jJvQsjMKLXY(661546), LocalText.StringTable.jJvQsjMKLXY(661564)).Split(','));
            list.Remove(LocalText.StringTable.jJvQsjMKLXY(661580));
            if (!capsNumsSlash)
            {
                // With fewer than three entries, for example the single "" from a missing
                // attribute, GetRange receives a negative count and throws to the caller.
                return list.GetRange(3, list.Count - 3).ToArray();
            }
            return list.ToArray();
        }

        /// <summary>
        /// Builds an XPath from table format strings, with one middle segment for SitAndGo and
        /// Tournament and another for every other kind, then fills in market and id. Returns the
        /// named attribute of the first match, or "" when either the node or the attribute is
        /// missing, and never null. LoadMetrics relies on this in its "" checks and fallbacks.
        /// </summary>
        public static string SelectAttributeValue(XmlDocument xdoc, ResultKind type, string market, string id)
        {
            string xpath = string.Format(LocalText.StringTable.jJvQsjMKLXY(661630) + ((type == ResultKind.SitAndGo || type == ResultKind.Tournament) ? LocalText.StringTable.jJvQsjMKLXY(661726) : LocalText.StringTable.jJvQsjMKLXY(661712)) + LocalText.StringTable.jJvQsjMKLXY(661736), market, id);
            XmlNode xmlNode = xdoc.DocumentElement.SelectSingleNode(xpath);
            if (xmlNode == null)
            {
                return "";
            }
            // The XmlAttributeCollection indexer returns null for an absent attribute rather than
            // throwing, which is why the check below is needed.
            XmlAttribute xmlAttribute = xmlNode.Attributes[LocalText.StringTable.jJvQsjMKLXY(661828)];
            if (xmlAttribute == null)
            {
                return "";
            }
            return xmlAttribute.Value;
        }
    }
}
