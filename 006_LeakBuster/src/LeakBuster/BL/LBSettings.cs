/*
 * Holds the application's user settings and persists them as XML in a folder under the user's
 * ApplicationData directory. It also keeps process-wide static state such as the application
 * directory, the feature switches and the currently selected database. Each static helper builds a
 * throwaway instance, calls LoadOrDefault to read the file or fall back to constructor defaults,
 * changes one value and calls Save to rewrite the whole file. Every change is therefore a full
 * read-then-write. Setting CurrentDB notifies SelectedDBChanged subscribers when the poker system
 * type changes, and it always records the choice in the file.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace LeakBuster.BL
{
    /// <summary>
    /// XmlSerializer writes only public instance properties and fields. The private backing fields
    /// are therefore persisted through their public properties, and static members never reach the
    /// file.
    /// </summary>
    [Serializable]
    public class LBSettings
    {
        private string pt3ConfigPath;

        private string pt4ConfigPath;

        [XmlIgnore]
        internal static bool initialized;

        [XmlIgnore]
        internal static string appDirectory;

        [XmlIgnore]
        internal static bool featureEnabled;

        [XmlIgnore]
        internal static bool featureDisabled;

        private Translations.Languages language;

        private bool gameType6Max;

        private bool subtitlesOn;

        private bool resultViewBB100;

        private bool showAnalysisOnStartup;

        private bool showTooltips;

        /// <summary>
        /// Public field, so XmlSerializer stores it with the settings. GetLastSelectedDB returns it
        /// and SaveLastSelectedDB updates it.
        /// </summary>
        public DBInfo LastSelectedDBInfo;

        [XmlIgnore]
        private static DBInfo SelectedDB_DONOTUSE;

        public string PT3ConfigPath
        {
            get
            {
                return this.pt3ConfigPath;
            }
            set
            {
                this.pt3ConfigPath = value;
            }
        }

        public string PT4ConfigPath
        {
            get
            {
                return this.pt4ConfigPath;
            }
            set
            {
                this.pt4ConfigPath = value;
            }
        }

        [XmlIgnore]
        internal static bool IsFeatureActive
        {
            get
            {
                return LBSettings.featureEnabled && !LBSettings.featureDisabled;
            }
        }

        public Translations.Languages Language
        {
            get
            {
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }

        public bool GameType6Max
        {
            get
            {
                return this.gameType6Max;
            }
            set
            {
                this.gameType6Max = value;
            }
        }

        public bool SubtitlesOn
        {
            get
            {
                return this.subtitlesOn;
            }
            set
            {
                this.subtitlesOn = value;
            }
        }

        public bool ResultViewBB100
        {
            get
            {
                return this.resultViewBB100;
            }
            set
            {
                this.resultViewBB100 = value;
            }
        }

        public bool ShowAnalysisOnStartup
        {
            get
            {
                return this.showAnalysisOnStartup;
            }
            set
            {
                this.showAnalysisOnStartup = value;
            }
        }

        public bool ShowTooltips
        {
            get
            {
                return this.showTooltips;
            }
            set
            {
                this.showTooltips = value;
            }
        }

        /// <summary>
        /// Builds the path from ApplicationData plus a resource-string suffix, and creates the
        /// directory on each call if it is missing so callers can write into it at once. The other
        /// paths here are this folder plus further suffixes.
        /// </summary>
        internal static string GetDataFolder()
        {
            string text = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + ResourceStrings.Messages.GetString(13566);
            if (!Directory.Exists(text))
            {
                Directory.CreateDirectory(text);
            }
            return text;
        }

        [XmlIgnore]
        internal static string SettingsPath
        {
            get
            {
                return GetDataFolder() + ResourceStrings.Messages.GetString(13632);
            }
        }

        [XmlIgnore]
        internal static string AltSettingsPath
        {
            get
            {
                return GetDataFolder() + ResourceStrings.Messages.GetString(13658);
            }
        }

        /// <summary>
        /// Raised from the CurrentDB setter, with the new DBInfo as sender and null event args.
        /// </summary>
        public static event EventHandler SelectedDBChanged;

        [XmlIgnore]
        internal static DBInfo CurrentDB
        {
            get
            {
                return LBSettings.SelectedDB_DONOTUSE;
            }
            // The event fires only when a previous database existed and its PokerSystemType
            // differs from the new one. The first assignment and same-type switches stay silent,
            // but every assignment is saved to the settings file.
            set
            {
                DBInfo previous = LBSettings.CurrentDB;
                LBSettings.SelectedDB_DONOTUSE = value;
                if (previous != null && LBSettings.SelectedDB_DONOTUSE.PokerSystemType != previous.PokerSystemType && LBSettings.SelectedDBChanged != null)
                {
                    LBSettings.SelectedDBChanged(LBSettings.SelectedDB_DONOTUSE, null);
                }
                LBSettings.SaveLastSelectedDB(LBSettings.SelectedDB_DONOTUSE);
            }
        }

        /// <summary>
        /// These defaults also apply to any element missing from a loaded file, because
        /// XmlSerializer calls this constructor before filling in the elements it finds.
        /// </summary>
        public LBSettings()
        {
            this.Language = Translations.Languages.NotSet;
            this.GameType6Max = true;
            this.ShowTooltips = true;
            this.ShowAnalysisOnStartup = true;
            this.ResultViewBB100 = true;
            this.SubtitlesOn = false;
        }

        /// <summary>
        /// Loads the current file or defaults, replaces only LastSelectedDBInfo and writes
        /// everything back, so the other stored settings are kept.
        /// </summary>
        internal static void SaveLastSelectedDB(DBInfo dbInfo)
        {
            LBSettings lbsettings = new LBSettings().LoadOrDefault();
            if (lbsettings == null)
            {
                lbsettings = new LBSettings();
            }
            lbsettings.LastSelectedDBInfo = dbInfo;
            lbsettings.Save();
        }

        public static DBInfo GetLastSelectedDB()
        {
            LBSettings lbsettings = new LBSettings().LoadOrDefault();
            if (lbsettings != null)
            {
                return lbsettings.LastSelectedDBInfo;
            }
            return null;
        }

        /// <summary>
        /// Falls back to true when nothing could be loaded. A missing or unreadable file yields a
        /// default instance whose ShowAnalysisOnStartup is already true.
        /// </summary>
        internal static bool ShouldShowAnalysisOnStartup()
        {
            LBSettings lbsettings = new LBSettings().LoadOrDefault();
            return lbsettings == null || lbsettings.ShowAnalysisOnStartup;
        }

        internal static void SetShowAnalysisOnStartup(bool show)
        {
            LBSettings lbsettings = new LBSettings().LoadOrDefault();
            if (lbsettings == null)
            {
                lbsettings = new LBSettings();
            }
            lbsettings.ShowAnalysisOnStartup = show;
            lbsettings.Save();
        }

        /// <summary>
        /// Overwrites the settings file (append is false) with this instance. Any serialization or
        /// I/O exception is logged and swallowed, so callers get no sign of failure, and the writer
        /// is closed in finally either way.
        /// </summary>
        internal void Save()
        {
            StreamWriter streamWriter = null;
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(LBSettings));
                streamWriter = new StreamWriter(LBSettings.GetDataFolder() + ResourceStrings.Messages.GetString(13686), false);
                xmlSerializer.Serialize(streamWriter, this);
            }
            catch (Exception ex)
            {
                Logger.Log(ResourceStrings.Messages.GetString(13716) + ex);
            }
            finally
            {
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
            }
        }

        /// <summary>
        /// Returns a new instance rather than filling this one: the file's contents when the file
        /// exists and parses, otherwise constructor defaults. The instance it is called on matters
        /// only when no file exists, in which case that instance is saved to create the file.
        /// </summary>
        internal LBSettings LoadOrDefault()
        {
            LBSettings lbsettings = new LBSettings();
            XmlSerializer xmlSerializer = null;
            FileStream fileStream = null;
            try
            {
                xmlSerializer = new XmlSerializer(typeof(LBSettings));
                FileInfo fileInfo = new FileInfo(LBSettings.GetDataFolder() + ResourceStrings.Messages.GetString(13734));
                if (fileInfo.Exists)
                {
                    fileStream = fileInfo.OpenRead();
                    // DTDs are prohibited and no resolver is set, so a file containing a DTD fails
                    // to read. The error lands in the catch below and the defaults are kept.
                    XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(fileStream, readerSettings))
                    {
                        lbsettings = (LBSettings)xmlSerializer.Deserialize(xmlReader);
                    }
                }
                else
                {
                    // On first run this writes the calling instance, which the static helpers pass
                    // freshly constructed, so the new file holds the defaults.
                    this.Save();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including malformed XML, is logged, and the default instance
                // created above is returned instead.
                Logger.Log(ResourceStrings.Messages.GetString(13764) + ex);
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            return lbsettings;
        }

        /// <summary>
        /// Runs once before the type is first used. appDirectory is the folder holding the
        /// executing assembly's file.
        /// </summary>
        static LBSettings()
        {
            LBSettings.initialized = false;
            LBSettings.appDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }
    }
}
