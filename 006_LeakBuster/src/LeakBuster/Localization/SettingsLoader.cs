/*
 * Reads two kinds of data from DES-encrypted XML files and keeps it in static fields: translations
 * of UI strings, and per-statistic threshold settings. DecryptFile turns a file into an XML
 * string, and LoadTranslations or LoadSettings parse it. LoadSettings looks up each value through
 * ReadXmlValue and takes its statistic names from LoadStatNames. Results are loaded lazily on
 * first use and cached until the process ends; nothing here clears the caches. GetTranslation
 * reads the shared CurrentLanguage string, so the set of language strings used here must match the
 * "language" attributes in the translation XML.
 */
using System;
using System.Data;
using System.Configuration;
using System.Xml;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;


namespace LeakBuster.Localization
{
    /// <summary>
    /// Every member is static, so language, key and caches are shared by all callers in the
    /// process.
    /// </summary>
    class SettingsLoader
    {
        // Hashkey to transfor configurations to binary format
        public static string EncryptionKey = "CHANGEME";

        // Variable to indicate current language
        public static string CurrentLanguage = "";

        /// <summary>
        /// Outer key is a translation element's "ref" attribute; inner key is a text element's
        /// "language" attribute; the value is that element's text. It stays null until
        /// GetTranslation first triggers LoadTranslations.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> translations = null;
        /// <summary>
        /// Filled on first GetSettings call from statistics.dat; keys are statistic names and
        /// values are ConfigSection objects.
        /// </summary>
        internal static System.Collections.Hashtable settingsCache = null;
        /// <summary>
        /// Filled on first GetExtendedSettings call from mystatistics.dat; keys combine a statistic
        /// name with a test label, as built in LoadSettings.
        /// </summary>
        internal static System.Collections.Hashtable extendedSettingsCache = null;

        /// <summary>
        /// Any string not listed, including the initial empty one, maps to English. GetTranslation
        /// still uses the raw string, so with CurrentLanguage "" this reports English while lookups
        /// use the key "".
        /// </summary>
        internal static LeakBuster.BL.Translations.Languages GetCurrentLanguage()
        {
            switch (CurrentLanguage)
            {
                case "English":
                    return LeakBuster.BL.Translations.Languages.English;
                case "Spanish":
                    return LeakBuster.BL.Translations.Languages.Spanish;
                case "Italian":
                    return LeakBuster.BL.Translations.Languages.Italian;
                case "Russian":
                    return LeakBuster.BL.Translations.Languages.Russian;
                case "French":
                    return LeakBuster.BL.Translations.Languages.French;
                case "German":
                    return LeakBuster.BL.Translations.Languages.German;
                case "Dutch":
                    return LeakBuster.BL.Translations.Languages.Dutch;

                default:
                    return LeakBuster.BL.Translations.Languages.English;
            }
        }

        /// <summary>
        /// Writes the same strings that GetCurrentLanguage and GetLanguageCodes use. An enum value
        /// with no case here leaves CurrentLanguage unchanged.
        /// </summary>
        internal static void SetCurrentLanguage(LeakBuster.BL.Translations.Languages language)
        {
            switch (language)
            {
                case LeakBuster.BL.Translations.Languages.English:
                    CurrentLanguage = "English";
                    return;
                case LeakBuster.BL.Translations.Languages.Spanish:
                    CurrentLanguage = "Spanish";
                    return;
                case LeakBuster.BL.Translations.Languages.Italian:
                    CurrentLanguage = "Italian";
                    return;
                case LeakBuster.BL.Translations.Languages.Russian:
                    CurrentLanguage = "Russian";
                    return;
                case LeakBuster.BL.Translations.Languages.French:
                    CurrentLanguage = "French";
                    return;
                case LeakBuster.BL.Translations.Languages.German:
                    CurrentLanguage = "German";
                    return;
                case LeakBuster.BL.Translations.Languages.Dutch:
                    CurrentLanguage = "Dutch";
                    return;
            }
        }


        /// <summary>
        /// Reads the current translation xml file to localize the strings using the language value
        /// </summary>
        private static void LoadTranslations()
        {
            // Any failure is logged and not rethrown: a missing file, a failed decryption, bad
            // XML, or a duplicate key.
            try
            {
                // Assigned before anything can fail, so after a failure translations is empty or
                // partly filled but not null. GetTranslation then never calls this again and
                // returns "" for keys that were not loaded.
                translations = new Dictionary<string, Dictionary<string, string>>();
                XmlDocument xmlDocument = new XmlDocument();
                // With no resolver the parser does not fetch external DTDs or entities that the
                // document refers to.
                xmlDocument.XmlResolver = null;
                // The relative path is resolved against the process's current directory. If
                // DecryptFile returns null, LoadXml throws, and the catch below handles it.
                string xmlstring = DecryptFile("Data/Languages.xml", EncryptionKey);
                xmlDocument.LoadXml(xmlstring);

                // Matches translation elements at any depth. For example, <translation
                // ref="Save"><text language="Spanish">Guardar</text></translation> yields
                // translations["Save"]["Spanish"] = "Guardar".
                foreach (XmlElement element in xmlDocument.GetElementsByTagName("translation"))
                {
                    Dictionary<string, string> languages = new Dictionary<string, string>();
                    foreach (XmlElement subElement in element.GetElementsByTagName("text"))
                    {
                        // Dictionary.Add throws if a language appears twice in one translation,
                        // which ends the whole load at that point.
                        languages.Add(subElement.GetAttribute("language"), subElement.InnerText);
                    }
                    // A repeated ref also throws here, so every translation after it is left out.
                    translations.Add(element.GetAttribute("ref"), languages);
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Read Translation: " + ex);
            }

        }

        /// <summary>
        /// Array position equals the index used by GetLanguageIndex and GetLanguageFromIndex:
        /// English 0, Spanish 1, Italian 2, Russian 3, French 4, German 5, Dutch 6.
        /// </summary>
        internal static string[] GetLanguageCodes()
        {
            return new string[7] { "English", "Spanish", "Italian", "Russian", "French", "German", "Dutch" };
        }

        /// <summary>
        /// Maps each listed language to its position in GetLanguageCodes, as the inverse of
        /// GetLanguageFromIndex.
        /// </summary>
        internal static int GetLanguageIndex(LeakBuster.BL.Translations.Languages language)
        {
            switch (language)
            {
                case LeakBuster.BL.Translations.Languages.Russian:
                    return 3;
                case LeakBuster.BL.Translations.Languages.Italian:
                    return 2;
                case LeakBuster.BL.Translations.Languages.Spanish:
                    return 1;
                case LeakBuster.BL.Translations.Languages.English:
                    return 0;
                case LeakBuster.BL.Translations.Languages.French:
                    return 4;
                case LeakBuster.BL.Translations.Languages.German:
                    return 5;
                case LeakBuster.BL.Translations.Languages.Dutch:
                    return 6;
            }
            // An enum value with no case maps to 6, the Dutch slot.
            return 6;
        }

        /// <summary>
        /// Any index outside 0 to 5 yields Dutch, including 6 itself and negative numbers such as
        /// -1.
        /// </summary>
        internal static LeakBuster.BL.Translations.Languages GetLanguageFromIndex(int index)
        {
            switch (index)
            {
                case 5:
                    return LeakBuster.BL.Translations.Languages.German;
                case 4:
                    return LeakBuster.BL.Translations.Languages.French;
                case 3:
                    return LeakBuster.BL.Translations.Languages.Russian;
                case 2:
                    return LeakBuster.BL.Translations.Languages.Italian;
                case 1:
                    return LeakBuster.BL.Translations.Languages.Spanish;
                case 0:
                    return LeakBuster.BL.Translations.Languages.English;
            }
            return LeakBuster.BL.Translations.Languages.Dutch;
        }

        /// <summary>
        /// Temporarily switches the shared CurrentLanguage, looks up the text and switches back.
        /// The restore goes through GetCurrentLanguage, so an unrecognized or empty previous value
        /// comes back as "English". For example, "" before the call becomes "English" after it.
        /// </summary>
        internal static string TranslateForLanguage(string text, LeakBuster.BL.Translations.Languages language)
        {
            LeakBuster.BL.Translations.Languages languages = SettingsLoader.GetCurrentLanguage();
            SetCurrentLanguage(language);
            string result = SettingsLoader.GetTranslation(text);
            SetCurrentLanguage(languages);
            return result;
        }

        /// <summary>
        /// The first call loads translations. A null key, an unknown key, or a key with no text for
        /// the current language each return "", with no fallback to another language.
        /// </summary>
        internal static string GetTranslation(string key)
        {
            if (translations == null)
            {
                SettingsLoader.LoadTranslations();
            }
            if (key == null)
                return "";

            if (translations != null && translations.ContainsKey(key) && translations[key].ContainsKey(SettingsLoader.CurrentLanguage))
            {
                return translations[key][SettingsLoader.CurrentLanguage];
            }
            else
                return "";
        }

        /// <summary>
        /// Reads the whole file as text with StreamReader's default encoding detection. Exceptions
        /// such as a missing file reach the caller.
        /// </summary>
        internal static string ReadTextFile(string path, string key)
        {
            StreamReader fileReader = new StreamReader(path);

            string xmlstring = fileReader.ReadToEnd();
            fileReader.Close();

            return xmlstring;
        }

        /// <summary>
        /// The ASCII bytes of key serve as both the DES key and the IV, so key must be exactly 8
        /// ASCII characters. Any other length makes the setter throw, and the method logs the error
        /// and returns null. It reverses EncryptToFile when given the same key.
        /// </summary>
        internal static string DecryptFile(string path, string key)
        {
            FileStream fileStream = null;
            try
            {
                fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                ICryptoTransform icryptoTransform = new DESCryptoServiceProvider()
                {
                    Key = Encoding.ASCII.GetBytes(key),
                    IV = Encoding.ASCII.GetBytes(key)
                }.CreateDecryptor();
                // StreamReader decodes as UTF-8 by default, which matches the UTF-8 bytes
                // EncryptToFile writes. A wrong key or damaged padding throws while reading, and
                // the catch handles it.
                StreamReader streamReader = new StreamReader(new CryptoStream(fileStream, icryptoTransform, CryptoStreamMode.Read));
                string str = streamReader.ReadToEnd();
                streamReader.Close();
                fileStream.Close();
                return str;
            }
            catch (Exception ex)
            {
                Logger.Log("ErrorReadEncryptedFile: " + ex);
            }
            finally
            {
                if (fileStream != null)
                    fileStream.Close();
            }
            // Reached only after an exception has been logged, so callers get null rather than an
            // exception.
            return null;
        }


        /// <summary>
        /// Encrypt the Statistics parameters and store it into binary format
        /// </summary>
        /// <param name="path">Destination path</param>
        /// <param name="text">Text to encrypt</param>
        public static void EncryptToFile(string path, string text)
        {
            FileStream fileStream = null;
            string key = SettingsLoader.EncryptionKey;

            try
            {
                // FileMode.Create truncates an existing file first, so an error after this point
                // leaves the file empty or partly written.
                fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
                // The key comes from EncryptionKey and must be 8 ASCII characters, as in
                // DecryptFile; otherwise the setter throws and the error is only logged.
                ICryptoTransform icryptoTransform = new DESCryptoServiceProvider()
                {
                    Key = Encoding.ASCII.GetBytes(key),
                    IV = Encoding.ASCII.GetBytes(key)
                }.CreateEncryptor();
                CryptoStream cryptoStream = new CryptoStream(fileStream, icryptoTransform, CryptoStreamMode.Write);
                // The text is encoded as UTF-8 and written one byte at a time. A null text throws,
                // and the error is logged.
                foreach (byte num in new UTF8Encoding().GetBytes(text))
                    cryptoStream.WriteByte(num);
                cryptoStream.Flush();
                // FlushFinalBlock pads and writes the last cipher block. Without it the file would
                // lack its final block, and DecryptFile would fail on it.
                cryptoStream.FlushFinalBlock();
            }
            catch (Exception ex)
            {
                Logger.Log("ErrorWriteEncryptedFile: " + ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Flush();
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text after value1 and up to the next value2, or to the end when
        /// value2 is "". With flag true it uses the last value1 and ordinal searches; otherwise it
        /// uses the first value1 with culture-sensitive IndexOf. For example, "a=1;b=2;" with "b="
        /// and ";" gives start 6 and end 7, so the result is "2". If value2 does not follow,
        /// IndexOf gives -1 and Substring throws; a null str also throws. Both cases are logged and
        /// return "".
        /// </summary>
        public static string ExtractBetweenMarkers(string str, string value1, string value2, bool flag)
        {
            string result;
            try
            {
                if (flag)
                {
                    if (!str.Contains(value1))
                        return "";
                    int startIndex = str.LastIndexOf(value1, StringComparison.Ordinal) + value1.Length;
                    int num = value2 == "" ? str.Length : str.IndexOf(value2, startIndex, StringComparison.Ordinal);
                    result = str.Substring(startIndex, num - startIndex).Trim();
                }
                else
                {
                    if (!str.Contains(value1))
                        return "";
                    int startIndex = str.IndexOf(value1) + value1.Length;
                    int num = value2 == "" ? str.Length : str.IndexOf(value2, startIndex);
                    result = str.Substring(startIndex, num - startIndex).Trim();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("HS: " + ex);
                result = "";
            }
            return result;
        }

        /// <summary>
        /// Loads on first use and caches the result. If LoadSettings throws, for example because
        /// decryption returned null, the cache stays null and the next call tries again.
        /// </summary>
        internal static System.Collections.Hashtable GetSettings()
        {
            if (SettingsLoader.settingsCache == null)
                SettingsLoader.settingsCache = SettingsLoader.LoadSettings(false);
            return SettingsLoader.settingsCache;
        }

        /// <summary>
        /// Uses the same lazy pattern as GetSettings, but for the combined keys from
        /// mystatistics.dat.
        /// </summary>
        internal static System.Collections.Hashtable GetExtendedSettings()
        {
            if (SettingsLoader.extendedSettingsCache == null)
                SettingsLoader.extendedSettingsCache = SettingsLoader.LoadSettings(true);
            return SettingsLoader.extendedSettingsCache;
        }

        /// <summary>
        /// Builds a Hashtable from statistic key to ConfigSection, with one entry per statistic
        /// whose required values all parse. Exceptions from decryption, XML loading or
        /// LoadStatNames are not caught here and reach the caller.
        /// </summary>
        public static System.Collections.Hashtable LoadSettings(bool blnMyStatistic)
        {
            System.Collections.Hashtable hashtable = new System.Collections.Hashtable();
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // appDirectory is joined with a path that starts with a slash, so it is used without a
            // trailing separator.
            string xmlstring = DecryptFile(string.Format("{0}{1}", LeakBuster.BL.LBSettings.appDirectory, (blnMyStatistic ? "/mystatistics.dat" : "/statistics.dat")), SettingsLoader.EncryptionKey);
            xmlDocument.LoadXml(xmlstring);

            // These are the different subdivisions in which statistics can be measured or configured
            List<string> fromMainConstants = new List<string>(SettingsLoader.LoadStatNames(blnMyStatistic, false));

            // Incremented once for each statistic that gets past all parsing, so StatIndex follows
            // list order and skips failed entries. If the second name fails, the third gets index
            // 1.
            int num = 0;

            // In extended mode each statistic name is combined with each of six test labels as
            // "name && label", so 2 names give 12 keys. The STAT attributes in mystatistics.dat
            // must use these combined strings.
            if (blnMyStatistic)
            {

                List<string> antigens = new List<string>();

                string[] getAntigens = { "HIV/Syphilis", "HIV/HCV", "HIV/HCV/Syphilis", "TP-Rapid", "HCV-Rapid", "Malaria-Rapid" };

                foreach (string stat in fromMainConstants)
                {
                    foreach (var getStat in getAntigens)
                    {
                        antigens.Add(stat + " && " + getStat);
                    }
                }

                fromMainConstants = antigens;

            }

            // Takes names from the front, so list order decides StatIndex.
            while (fromMainConstants.Count > 0)
            {
                try
                {
                    string key = fromMainConstants[0];

                    fromMainConstants.RemoveAt(0);

                    // A missing numeric value comes back as "", and double.Parse throws on it. The
                    // outer catch logs "HSB" and skips this whole statistic. Advice texts may be
                    // missing and simply stay "".
                    LeakBuster.BL.ConfigSection configSection = new LeakBuster.BL.ConfigSection()
                    {
                        AdviceHighLeakInRangeNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceHighLeakInRangeNB"),
                        AdviceLowLeakInRangeNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceLowLeakInRangeNB"),
                        LBI = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "LBI"), CultureInfo.InvariantCulture),
                        LBIH = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "LBIH"), CultureInfo.InvariantCulture),
                        LBIL = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "LBIL"), CultureInfo.InvariantCulture),
                        OptHigh1 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "OptHigh1"), CultureInfo.InvariantCulture),
                        OptLow1 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "OptLow1"), CultureInfo.InvariantCulture),
                        OptHigh2 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "OptHigh2"), CultureInfo.InvariantCulture),
                        OptLow2 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "OptLow2"), CultureInfo.InvariantCulture)
                    };
                    // Warning thresholds are optional: an empty value falls back to the matching
                    // Opt value. For example, OptHigh1 2.5 with no WrnHigh1 gives WrnHigh1 2.5.
                    string wrnHigh1 = SettingsLoader.ReadXmlValue(xmlDocument, key, "WrnHigh1");
                    configSection.WrnHigh1 = wrnHigh1.Equals("") ? configSection.OptHigh1 : double.Parse(wrnHigh1, CultureInfo.InvariantCulture);
                    string wrnLow1 = SettingsLoader.ReadXmlValue(xmlDocument, key, "WrnLow1");
                    configSection.WrnLow1 = wrnLow1.Equals("") ? configSection.OptLow1 : double.Parse(wrnLow1, CultureInfo.InvariantCulture);
                    string wrnHigh2 = SettingsLoader.ReadXmlValue(xmlDocument, key, "WrnHigh2");
                    configSection.WrnHigh2 = wrnHigh2.Equals("") ? configSection.OptHigh2 : double.Parse(wrnHigh2, CultureInfo.InvariantCulture);
                    string wrnLow2 = SettingsLoader.ReadXmlValue(xmlDocument, key, "WrnLow2");
                    configSection.WrnLow2 = wrnLow2.Equals("") ? configSection.OptLow2 : double.Parse(wrnLow2, CultureInfo.InvariantCulture);
                    // Scr and Multi values are required like LBI; a missing one drops the
                    // statistic.
                    configSection.ScrHigh1 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "ScrHigh1"), CultureInfo.InvariantCulture);
                    configSection.ScrLow1 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "ScrLow1"), CultureInfo.InvariantCulture);
                    configSection.ScrHigh2 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "ScrHigh2"), CultureInfo.InvariantCulture);
                    configSection.ScrLow2 = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "ScrLow2"), CultureInfo.InvariantCulture);
                    configSection.Multi1H = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "Multi1H"), CultureInfo.InvariantCulture);
                    configSection.Multi1L = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "Multi1L"), CultureInfo.InvariantCulture);
                    configSection.Multi2H = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "Multi2H"), CultureInfo.InvariantCulture);
                    configSection.Multi2L = double.Parse(SettingsLoader.ReadXmlValue(xmlDocument, key, "Multi2L"), CultureInfo.InvariantCulture);
                    configSection.AdviceHighNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceHighNB");
                    configSection.AdviceHighTitleNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceHighTitleNB");
                    configSection.AdviceHighLink = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceHighLink");
                    configSection.AdviceLowNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceLowNB");
                    configSection.AdviceLowTitleNB = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceLowTitleNB");
                    configSection.AdviceLowLink = SettingsLoader.ReadXmlValue(xmlDocument, key, "AdviceLowLink");
                    // A comma-separated list of integers; non-numeric items and repeats are
                    // ignored. For example, "3,x,3,5" adds 3 and 5.
                    string filtersHigh = SettingsLoader.ReadXmlValue(xmlDocument, key, "FiltersHigh");
                    foreach (string item in filtersHigh.Split(','))
                    {
                        int result;
                        if (int.TryParse(item, out result) && !configSection.FiltersHigh.Contains(result))
                            configSection.FiltersHigh.Add(result);
                    }
                    string filtersLow = SettingsLoader.ReadXmlValue(xmlDocument, key, "FiltersLow");
                    foreach (string item in filtersLow.Split(','))
                    {
                        int result;
                        if (int.TryParse(item, out result) && !configSection.FiltersLow.Contains(result))
                            configSection.FiltersLow.Add(result);
                    }

                    // Range errors are caught separately: the statistic is still added, but the
                    // failing field and all range fields after it stay as they were, and "HSH" is
                    // logged.
                    try
                    {
                        // The layout is values before '~' and pairs after it. Values are
                        // comma-separated doubles; pairs are comma-separated "low_high". For
                        // example, "1,2~0_5,5_10" gives values [1, 2] and ranges [0,5] and [5,10].
                        // Without a '~', IndexOf returns -1 and Substring throws.
                        string idealRanges1 = SettingsLoader.ReadXmlValue(xmlDocument, key, "IdealRanges1");
                        if (!string.IsNullOrEmpty(idealRanges1))
                        {
                            foreach (string item in idealRanges1.Substring(0, idealRanges1.IndexOf('~')).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.IdealRangesValues1.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            }
                            foreach (string item in idealRanges1.Substring(idealRanges1.IndexOf('~') + 1).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.IdealRanges1.Add(new double[2]
                                    {
                    double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                    double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                    });
                            }
                        }
                        // Uses the same '~' layout as IdealRanges1; empty items are skipped.
                        string idealRanges2 = SettingsLoader.ReadXmlValue(xmlDocument, key, "IdealRanges2");
                        if (!string.IsNullOrEmpty(idealRanges2))
                        {
                            foreach (string item in idealRanges2.Substring(0, idealRanges2.IndexOf('~')).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.IdealRangesValues2.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            }
                            foreach (string item in idealRanges2.Substring(idealRanges2.IndexOf('~') + 1).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.IdealRanges2.Add(new double[2]
                                    {
                    double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                    double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                    });
                            }
                        }
                        // Uses the same '~' layout, filling Ranges1HValues and the Ranges1H pairs.
                        string ranges1H = SettingsLoader.ReadXmlValue(xmlDocument, key, "Ranges1H");
                        if (!string.IsNullOrEmpty(ranges1H))
                        {
                            foreach (string item in ranges1H.Substring(0, ranges1H.IndexOf('~')).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges1HValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            }
                            foreach (string item in ranges1H.Substring(ranges1H.IndexOf('~') + 1).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges1H.Add(new double[2]
                                    {
                    double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                    double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                    });
                            }
                        }
                        // Uses the same '~' layout, filling Ranges1LValues and the Ranges1L pairs.
                        string ranges1L = SettingsLoader.ReadXmlValue(xmlDocument, key, "Ranges1L");
                        if (!string.IsNullOrEmpty(ranges1L))
                        {
                            foreach (string item in ranges1L.Substring(0, ranges1L.IndexOf('~')).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges1LValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            }
                            foreach (string item in ranges1L.Substring(ranges1L.IndexOf('~') + 1).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges1L.Add(new double[2]
                                    {
                    double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                    double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                    });
                            }
                        }
                        // Uses the same '~' layout, filling Ranges2HValues and the Ranges2H pairs.
                        string ranges2H = SettingsLoader.ReadXmlValue(xmlDocument, key, "Ranges2H");
                        if (!string.IsNullOrEmpty(ranges2H))
                        {
                            foreach (string item in ranges2H.Substring(0, ranges2H.IndexOf('~')).Trim().Split(','))
                                configSection.Ranges2HValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            foreach (string item in ranges2H.Substring(ranges2H.IndexOf('~') + 1).Trim().Split(','))
                                configSection.Ranges2H.Add(new double[2]
                                {
                double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                });
                        }
                        string ranges2L = SettingsLoader.ReadXmlValue(xmlDocument, key, "Ranges2L");
                        // ReadXmlValue returns "" rather than null, so this acts like the
                        // IsNullOrEmpty checks above.
                        if (ranges2L != null && ranges2L != "")
                        {
                            foreach (string item in ranges2L.Substring(0, ranges2L.IndexOf('~')).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges2LValues.Add(double.Parse(item, CultureInfo.InvariantCulture));
                            }
                            foreach (string item in ranges2L.Substring(ranges2L.IndexOf('~') + 1).Trim().Split(','))
                            {
                                if (!string.IsNullOrEmpty(item))
                                    configSection.Ranges2L.Add(new double[2]
                                    {
                    double.Parse(item.Split('_')[0], CultureInfo.InvariantCulture),
                    double.Parse(item.Split('_')[1], CultureInfo.InvariantCulture)
                                    });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Log("HSH: " + ex);
                    }

                    // In extended mode StatName holds the combined "name && label" key.
                    configSection.StatName = key;
                    configSection.StatIndex = num++;
                    // Hashtable.Add throws on a repeated key. By then num has already been
                    // incremented, so a duplicate name still uses up an index.
                    hashtable.Add(key, configSection);
                }
                catch (Exception ex)
                {
                    Logger.Log("HSB: " + ex);
                }
            }
            return hashtable;
        }
        /// <summary>
        /// Reads the comma-separated UserIndicators value of the GradesOrder statistic. With minus
        /// true it returns every entry; otherwise it drops the first three, so "a,b,c,d,e" gives
        /// ["d","e"]. Fewer than three entries, including an empty value that splits to [""], make
        /// GetRange throw, and nothing here catches it.
        /// </summary>
        public static string[] LoadStatNames(bool blnMyStatistic, bool minus)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // This decrypts the same file that LoadSettings has just decrypted, so each settings
            // load reads it twice.
            string xmlstring = DecryptFile(LeakBuster.BL.LBSettings.appDirectory + "/" + (blnMyStatistic ? "mystatistics.dat" : "statistics.dat"), SettingsLoader.EncryptionKey);
            xmlDocument.LoadXml(xmlstring);
            var grades = SettingsLoader.ReadXmlValue(xmlDocument, "GradesOrder", "UserIndicators").Split(',');
            if (minus)
                return grades;
            var result = new List<string>(grades).GetRange(3, grades.Length - 3).ToArray();
            return result;
        }

        /// <summary>
        /// Read a configuration from the node and tag passed as parameter
        /// </summary>
        /// <param name="doc">XML Configuration file</param>
        /// <param name="strStat">Statistic name</param>
        /// <param name="strName">Configuration name</param>
        /// <returns>The configuration value, or an empty string when it is missing</returns>
        public static string ReadXmlValue(XmlDocument doc, string strStat, string strName)
        {
            string result;
            // Expects a LeakBuster root with Statistic children carrying STAT and Configuration
            // children carrying Name and Value. For example, ("A", "LBI") matches <Statistic
            // STAT="A"><Configuration Name="LBI" Value="1.5"/></Statistic> and returns "1.5".
            string str = string.Format("/LeakBuster/Statistic[@STAT='{0}']/Configuration[@Name='{1}']", strStat, strName);
            // If several nodes match, only the first in document order is used.
            XmlNode xmlNode = doc.DocumentElement.SelectSingleNode(str);
            if (xmlNode == null)
            {
                result = "";
            }
            else
            {
                XmlAttribute xmlAttribute = xmlNode.Attributes["Value"];
                // A missing node and a missing Value attribute both give "", so callers cannot
                // tell an absent setting from an empty one.
                result = xmlAttribute == null ? "" : xmlAttribute.Value;
            }
            return result;
        }
    }
}
