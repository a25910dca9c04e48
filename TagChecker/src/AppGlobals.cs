/*
 * Keeps the application's process-wide settings and shared objects in static members, loads them
 * from a config file at startup, and uses them to choose the UI culture and build fonts.
 * InitGlobals is the entry point. It points the daily debug log at the base directory, creates the
 * shared dictionaries and reader block, and builds the ConfigSettings object. It then reads every
 * setting through GetGlobalsFromFile when the .config file exists, and finally applies the
 * language through GlobalizeApp. Each settings property keeps its value in a private field and
 * copies it, as a string, into FileConfigs on every set; if that copy throws, the exception is
 * logged and the field still holds the new value. GetFont later turns the stored font name, style
 * and size strings into a Font for one named area of the screen.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.Drawing;

#region "Directives"
using LowLevelLibWrapper;
using UtilityClass;
using Reader;
#endregion

namespace TagChecker
{
    /// <summary>
    /// Has only static members, so every form that touches it shares the same values. FileConfigs,
    /// AppRegUtils, RFIDBlock and both dictionaries are null until InitGlobals has run.
    /// </summary>
    class AppGlobals
    {
        #region "Structures"

        #endregion

        #region "Constants"

        /// <summary>
        /// Built during type initialization, before InitGlobals, so it exists even when startup
        /// loading fails part way.
        /// </summary>
        public static AppMessageBox HelpDialog = new AppMessageBox(1, "Information", true);

        /// <summary>
        /// Holds null until InitGlobals replaces it with a new TorrorexBlock; code that reaches it
        /// earlier gets null.
        /// </summary>
        public static TorrorexBlock RFIDBlock = null;

        public static readonly string DEBUGFILE = "Debug.txt";
        /// <summary>
        /// Prefix of the per-day debug log name. InitGlobals appends month-day-year and ".txt", so
        /// each calendar day gets its own file. The field is not readonly, so a change made before
        /// InitGlobals changes the name used.
        /// </summary>
        public static string TC_DEBUG_FILE = "TC-Debug-";

        /// <summary>
        /// Named aliases for true and false. They are readonly rather than const, so their values
        /// are fixed at type initialization and not inlined at compile time.
        /// </summary>
        public static readonly bool GOOD = true;
        public static readonly bool BAD = false;

        public static readonly int IMAXBIBNUMCHAR_COUNT = 7;

        /// <summary>
        /// Untyped list created at type initialization; this class only creates it and never fills
        /// or clears it.
        /// </summary>
        public static ArrayList DataFileHeaders = new ArrayList();
        public static bool CheckParticipantData = false;

        /// <summary>
        /// Read-only field kept apart from the DESPassword property, which stores its value in
        /// despassword and in FileConfigs instead.
        /// </summary>
        public static readonly string DESPASSWORD = "<DES_PASSWORD>";
        /// <summary>
        /// Starts empty; this class never assigns it again.
        /// </summary>
        public static string TagsReadLogFileName = string.Empty;

        #endregion

        #region "Variables"

        // Arguments set as Global
        public static AppUtilsReg AppRegUtils;

        /// <summary>
        /// Created in InitGlobals, either for the install directory or through the parameterless
        /// constructor. Every settings setter below writes into it, so a setter called before
        /// InitGlobals hits a null reference; that exception is caught and logged, and only the
        /// private field changes.
        /// </summary>
        public static ConfigSettings FileConfigs;

        /// <summary>
        /// Defaults used when no config file exists or a key is missing: password protection on and
        /// the password empty.
        /// </summary>
        private static bool dopasswordprotect = true;
        private static string despassword = string.Empty;

        /// <summary>
        /// Data-clear timer on with an interval of 10 until the config supplies other values; the
        /// interval is only reloaded when DOCLEARDATATIMER is present.
        /// </summary>
        private static bool docleardatatimer = true;
        private static int timerinterval = 10;
        private static bool doscantagslog = false;
        private static bool douseeumultiid = false;

        /// <summary>
        /// The two filter switches start off, each paired with an empty filter string that is only
        /// reloaded when its switch key exists in the config.
        /// </summary>
        private static bool dofiltertimerid = false;
        private static string timeridfilter = string.Empty;
        private static bool dofiltereventcode = false;
        private static string eventcodefilter = string.Empty;

        private static bool doautoloaddatafile = false;
        private static string autoloaddatafile = string.Empty;
        private static bool dousespecialfile = false;
        private static string specialfile = string.Empty;
        /// <summary>
        /// Comma until a one-character DATAFILESEPARATOR value replaces it; GetGlobalsFromFile
        /// ignores values of any other length.
        /// </summary>
        private static char datafileseparator = ',';
        /// <summary>
        /// Keyed by int. It stays null until InitGlobals creates it empty, and a second InitGlobals
        /// call replaces it with a fresh dictionary rather than clearing the old one.
        /// </summary>
        public static Dictionary<int, ParticipantData> DictFileData;
        /// <summary>
        /// Same lifetime as DictFileData, but keyed and valued by strings.
        /// </summary>
        public static Dictionary<string, string> DictSpecialFileData;

        /// <summary>
        /// The message display is on by default with one preset first text; the other four texts
        /// start empty. GetGlobalsFromFile changes them only when DOSTRINGMESSAGE is present.
        /// </summary>
        private static bool dostringmessage = true;
        private static string stringmessage1 = "Don't Worry - Be Happy";
        private static string stringmessage2 = string.Empty;
        private static string stringmessage3 = string.Empty;
        private static string stringmessage4 = string.Empty;
        private static string stringmessage5 = string.Empty;

        /// <summary>
        /// All twelve font fields start empty. GetFont parses the size strings with float.Parse,
        /// which throws on an empty string, so until the config fills them the four named areas get
        /// null from GetFont.
        /// </summary>
        private static string headertextfont = string.Empty;
        private static string headertextstyle = string.Empty;
        private static string headertextfontsize = string.Empty;
        private static string participanttextfont = string.Empty;
        private static string participanttextstyle = string.Empty;
        private static string participanttextfontsize = string.Empty;
        private static string instructiontextfont = string.Empty;
        private static string instructiontextstyle = string.Empty;
        private static string instructiontextfontsize = string.Empty;
        private static string gridtextfont = string.Empty;
        private static string gridtextstyle = string.Empty;
        private static string gridtextfontsize = string.Empty;
        private static string htmlfile = string.Empty;

        /// <summary>
        /// Null until the InstallDir setter runs. InitGlobals reads InstallDir.Length straight
        /// after assigning it, so the value stored there must not be null.
        /// </summary>
        private static string installdir;
        /// <summary>
        /// All display and network-read switches start off and keep that value when their key is
        /// missing from the config.
        /// </summary>
        private static bool dogriddisplay = false;
        private static bool displayduplicatetagread = false;
        private static bool donetworktagread = false;
        private static bool dodisplaycorrectdataprompt = false;
        private static bool dodisplaynodataprompt = false;

        #endregion

        #region "Language  Variables"

        /// <summary>
        /// Stays null until SetResource runs inside GlobalizeApp, so RM returns null before
        /// InitGlobals has finished.
        /// </summary>
        private static ResourceManager MyResourceManager;
        /// <summary>
        /// Initializing from a const that is declared further down is allowed, because consts are
        /// compile-time values and have no initialization order.
        /// </summary>
        private static string mylanguage = ENGLISH;
        /// <summary>
        /// SetCulture compares these keys with ==, which is exact and case-sensitive: "english"
        /// matches none of them and leaves the culture unchanged.
        /// </summary>
        public const string RUSSIAN = "RUSSIAN";
        public const string ENGLISH = "ENGLISH";
        public const string JAPANESE = "JAPANESE";
        /// <summary>
        /// Built once at type initialization from the application base directory with a Resources
        /// subfolder appended.
        /// </summary>
        private static string strResourcesPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + "Resources" + "\\";
        private const string ResFileEN = "Resource-EN.resx";
        private const string ResFileRU = "Resource-RU.resx";
        private const string ResFileJP = "Resource-JP.resx";
        /// <summary>
        /// Static field initializers run in textual order, so this line relies on strResourcesPath
        /// above it already being set. Placed above it, this would see null and yield just
        /// "Resource-EN.resx".
        /// </summary>
        private static string ResFile = strResourcesPath + ResFileEN;

        #endregion

        #region "Properties"

        /// <summary>
        /// A plain field wrapper; unlike the settings properties below, it is not copied into
        /// FileConfigs.
        /// </summary>
        public static string InstallDir
        {
            get { return installdir; }
            set { installdir = value; }
        }

        #endregion

        #region "Language and Reading Resources Properties"

        /// <summary>
        /// Read-only; it returns whatever manager SetResource last created.
        /// </summary>
        public static ResourceManager RM
        {
            get { return MyResourceManager; }
        }

        /// <summary>
        /// The setter writes ResFile directly, and the next SetCulture call with a known language
        /// overwrites that value again.
        /// </summary>
        public static string ResourceFile
        {
            get { return ResFile; }
            set { ResFile = value; }
        }

        /// <summary>
        /// The setter stores the value and mirrors it to FileConfigs.LANGUAGE but does not call
        /// SetCulture. The thread culture and ResFile change only when SetCulture or GlobalizeApp
        /// runs afterwards.
        /// </summary>
        public static string MyLanguage
        {
            get { return mylanguage; }
            set
            {
                mylanguage = value;
                try
                {
                    FileConfigs.LANGUAGE = mylanguage;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:MyLanguage EXCEPTION: MyLanguage: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The bool is stored in FileConfigs through ToString, which yields "True" or "False";
        /// GetGlobalsFromFile reads that back with Convert.ToBoolean.
        /// </summary>
        public static bool DoGridDisplay
        {
            get { return dogriddisplay; }
            set
            {
                dogriddisplay = value;
                try
                {
                    FileConfigs.DOGRIDDISPLAY = dogriddisplay.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoGridDisplay() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Same write-through pattern: field first, then FileConfigs. A failure in the second step
        /// is logged and does not undo the first.
        /// </summary>
        public static bool DoPasswordProtect
        {
            get { return dopasswordprotect; }
            set
            {
                dopasswordprotect = value;
                try
                {
                    FileConfigs.DOPASSWORDPROTECT = dopasswordprotect.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoPasswordProtect() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Besides FileConfigs, the value is pushed to Security.EncryptedPwd. That happens after
        /// the FileConfigs write, so if the FileConfigs write throws, Security keeps its old value
        /// while despassword already holds the new one.
        /// </summary>
        public static string DESPassword
        {
            get { return despassword; }
            set
            {
                despassword = value;
                try
                {
                    FileConfigs.DESPASSWORD = despassword;
                    Security.EncryptedPwd = despassword;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DESPassword() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Switch for the data-clear timer. GetGlobalsFromFile reads TimerInterval only when this
        /// key is present.
        /// </summary>
        public static bool DoClearDataTimer
        {
            get { return docleardatatimer; }
            set
            {
                docleardatatimer = value;
                try
                {
                    FileConfigs.DOCLEARDATATIMER = docleardatatimer.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoClearDataTimer() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The int is stored as a decimal string. On load it is read back with Convert.ToInt32,
        /// which throws on non-numeric text or a value outside the int range such as 3000000000.
        /// That exception ends the whole load.
        /// </summary>
        public static int TimerInterval
        {
            get { return timerinterval; }
            set
            {
                timerinterval = value;
                try
                {
                    FileConfigs.TIMERINTERVAL = timerinterval.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:TimerInterval() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Switch stored as "True" or "False", like the other bool settings.
        /// </summary>
        public static bool DoScanTagsLog
        {
            get { return doscantagslog; }
            set
            {
                doscantagslog = value;
                try
                {
                    FileConfigs.DOSCANTAGSLOG = doscantagslog.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoScanTagsLog() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Read from the config independently of every other key.
        /// </summary>
        public static bool UseEUMultiID
        {
            get { return douseeumultiid; }
            set
            {
                douseeumultiid = value;
                try
                {
                    FileConfigs.USEEUMULTIID = douseeumultiid.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:UseEUMultiID() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Paired with TimerIDFilter. The filter string is only loaded when this switch key exists
        /// in the config.
        /// </summary>
        public static bool DoFilterTimerID
        {
            get { return dofiltertimerid; }
            set
            {
                dofiltertimerid = value;
                try
                {
                    FileConfigs.DOFILTERTIMERID = dofiltertimerid.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoFilterTimerID() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Stored verbatim with no validation; an empty value is kept as it is.
        /// </summary>
        public static string TimerIDFilter
        {
            get { return timeridfilter; }
            set
            {
                timeridfilter = value;
                try
                {
                    FileConfigs.TIMERIDFILTER = timeridfilter;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:TimerIDFilter() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Paired with EventCodeFilter in the same nested way as the timer ID pair.
        /// </summary>
        public static bool DoFilterEventCode
        {
            get { return dofiltereventcode; }
            set
            {
                dofiltereventcode = value;
                try
                {
                    FileConfigs.DOFILTEREVENTCODE = dofiltereventcode.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoFilterTimerID() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Stored verbatim and only reloaded when DOFILTEREVENTCODE is present.
        /// </summary>
        public static string EventCodeFilter
        {
            get { return eventcodefilter; }
            set
            {
                eventcodefilter = value;
                try
                {
                    FileConfigs.EVENTCODEFILTER = eventcodefilter;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:EventCodeFilter() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Paired with AutoLoadDataFile, which is loaded only when this switch key exists.
        /// </summary>
        public static bool DoAutoLoadDataFile
        {
            get { return doautoloaddatafile; }
            set
            {
                doautoloaddatafile = value;
                try
                {
                    FileConfigs.DOAUTOLOADDATAFILE = doautoloaddatafile.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoAutoLoadDataFile() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Path or name kept as a plain string; nothing here checks that the file exists.
        /// </summary>
        public static string AutoLoadDataFile
        {
            get { return autoloaddatafile; }
            set
            {
                autoloaddatafile = value;
                try
                {
                    FileConfigs.AUTOLOADDATAFILE = autoloaddatafile;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:AutoLoadDataFile() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Unlike the filter and auto-load pairs, this switch and SpecialFile are read from the
        /// config independently of each other.
        /// </summary>
        public static bool UseSpecialFile
        {
            get { return dousespecialfile; }
            set
            {
                dousespecialfile = value;
                try
                {
                    FileConfigs.USESPECIALFILE = dousespecialfile.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:UseSpecialFile() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Kept as given, with no existence check.
        /// </summary>
        public static string SpecialFile
        {
            get { return specialfile; }
            set
            {
                specialfile = value;
                try
                {
                    FileConfigs.SPECIALFILE = specialfile;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:SpecialFile() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// char.ToString always gives a one-character string, so a value saved here passes the
        /// length-1 check when it is read back.
        /// </summary>
        public static char DataFileSeparator
        {
            get { return datafileseparator; }
            set
            {
                datafileseparator = value;
                try
                {
                    FileConfigs.DATAFILESEPARATOR = datafileseparator.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DataFileSeparator() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Governs whether StringMessage1 to StringMessage5 are reloaded at all. Without this key,
        /// all five keep their defaults.
        /// </summary>
        public static bool DoStringMessage
        {
            get { return dostringmessage; }
            set
            {
                dostringmessage = value;
                try
                {
                    FileConfigs.DOSTRINGMESSAGE = dostringmessage.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoStringMessage() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Defaults to the preset text in stringmessage1 and is replaced only from the config or by
        /// direct assignment.
        /// </summary>
        public static string StringMessage1
        {
            get { return stringmessage1; }
            set
            {
                stringmessage1 = value;
                try
                {
                    FileConfigs.STRINGMESSAGE1 = stringmessage1;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:StringMessage1() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The second to fifth messages default to empty strings and follow the same write-through
        /// pattern.
        /// </summary>
        public static string StringMessage2
        {
            get { return stringmessage2; }
            set
            {
                stringmessage2 = value;
                try
                {
                    FileConfigs.STRINGMESSAGE2 = stringmessage2;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:StringMessage2() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string StringMessage3
        {
            get { return stringmessage3; }
            set
            {
                stringmessage3 = value;
                try
                {
                    FileConfigs.STRINGMESSAGE3 = stringmessage3;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:StringMessage3() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string StringMessage4
        {
            get { return stringmessage4; }
            set
            {
                stringmessage4 = value;
                try
                {
                    FileConfigs.STRINGMESSAGE4 = stringmessage4;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:StringMessage4() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string StringMessage5
        {
            get { return stringmessage5; }
            set
            {
                stringmessage5 = value;
                try
                {
                    FileConfigs.STRINGMESSAGE5 = stringmessage5;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:StringMessage5() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Stored as a plain string; this class does not open or check it.
        /// </summary>
        public static string HTMLFile
        {
            get { return htmlfile; }
            set
            {
                htmlfile = value;
                try
                {
                    FileConfigs.HTMLFILE = htmlfile;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:HTMLFile() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Display switch that is read independently from the config.
        /// </summary>
        public static bool DisplayDuplicateTagRead
        {
            get { return displayduplicatetagread; }
            set
            {
                displayduplicatetagread = value;
                try
                {
                    FileConfigs.DISPLAYDUPLICATETAGREAD = displayduplicatetagread.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DisplayDuplicateTagRead() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Display switch that is read independently from the config.
        /// </summary>
        public static bool DoNetworkTagRead
        {
            get { return donetworktagread; }
            set
            {
                donetworktagread = value;
                try
                {
                    FileConfigs.DONETWORKTAGREAD = donetworktagread.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoNetworkTagRead() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Prompt switch, off by default.
        /// </summary>
        public static bool DoDisplayCorrectDataPrompt
        {
            get { return dodisplaycorrectdataprompt; }
            set
            {
                dodisplaycorrectdataprompt = value;
                try
                {
                    FileConfigs.DODISPLAYCORRECTDATAPROMPT = dodisplaycorrectdataprompt.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoDisplayCorrectDataPrompt() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Prompt switch, off by default.
        /// </summary>
        public static bool DoDisplayNoDataPrompt
        {
            get { return dodisplaynodataprompt; }
            set
            {
                dodisplaynodataprompt = value;
                try
                {
                    FileConfigs.DODISPLAYNODATAPROMPT = dodisplaynodataprompt.ToString();
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:DoDisplayNoDataPrompt() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The font name is stored without validation. A name Font cannot use only shows up when
        /// GetFont builds the font.
        /// </summary>
        public static string HeaderTextFont
        {
            get { return headertextfont; }
            set
            {
                headertextfont = value;
                try
                {
                    FileConfigs.HEADERTEXTFONT = headertextfont;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:HeaderTextFont() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Must be a FontStyle name (or comma-separated names, or a number) for GetFont's
        /// Enum.Parse to succeed. Otherwise GetFont returns null.
        /// </summary>
        public static string HeaderTextStyle
        {
            get { return headertextstyle; }
            set
            {
                headertextstyle = value;
                try
                {
                    FileConfigs.HEADERTEXTSTYLE = headertextstyle;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:HeaderTextStyle() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Kept as text and parsed with float.Parse in GetFont under the current thread culture.
        /// Values of 1 or less make GetFont fall back to its default font.
        /// </summary>
        public static string HeaderTextFontSize
        {
            get { return headertextfontsize; }
            set
            {
                headertextfontsize = value;
                try
                {
                    FileConfigs.HEADERTEXTFONTSIZE = headertextfontsize;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:HeaderTextFontSize() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The participant font triple follows the same rules as the header triple.
        /// </summary>
        public static string ParticipantTextFont
        {
            get { return participanttextfont; }
            set
            {
                participanttextfont = value;
                try
                {
                    FileConfigs.PARTICIPANTTEXTFONT = participanttextfont;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:ParticipantTextFont() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string ParticipantTextStyle
        {
            get { return participanttextstyle; }
            set
            {
                participanttextstyle = value;
                try
                {
                    FileConfigs.PARTICIPANTTEXTSTYLE = participanttextstyle;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:ParticipantTextStyle() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string ParticipantTextFontSize
        {
            get { return participanttextfontsize; }
            set
            {
                participanttextfontsize = value;
                try
                {
                    FileConfigs.PARTICIPANTTEXTFONTSIZE = participanttextfontsize;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:ParticipantTextFontSize() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The instruction font triple follows the same rules as the header triple.
        /// </summary>
        public static string InstructionTextFont
        {
            get { return instructiontextfont; }
            set
            {
                instructiontextfont = value;
                try
                {
                    FileConfigs.INSTRUCTIONTEXTFONT = instructiontextfont;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:InstructionTextFont() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string InstructionTextStyle
        {
            get { return instructiontextstyle; }
            set
            {
                instructiontextstyle = value;
                try
                {
                    FileConfigs.INSTRUCTIONTEXTSTYLE = instructiontextstyle;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:InstructionTextStyle() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string InstructionTextFontSize
        {
            get { return instructiontextfontsize; }
            set
            {
                instructiontextfontsize = value;
                try
                {
                    FileConfigs.INSTRUCTIONTEXTFONTSIZE = instructiontextfontsize;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:InstructionTextFontSize() EXCEPTION: " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The grid font triple follows the same rules as the header triple.
        /// </summary>
        public static string GridTextFont
        {
            get { return gridtextfont; }
            set
            {
                gridtextfont = value;
                try
                {
                    FileConfigs.GRIDTEXTFONT = gridtextfont;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GridTextFont() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string GridTextStyle
        {
            get { return gridtextstyle; }
            set
            {
                gridtextstyle = value;
                try
                {
                    FileConfigs.GRIDTEXTSTYLE = gridtextstyle;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GridTextStyle() EXCEPTION: " + ex.ToString());
                }
            }
        }

        public static string GridTextFontSize
        {
            get { return gridtextfontsize; }
            set
            {
                gridtextfontsize = value;
                try
                {
                    FileConfigs.GRIDTEXTFONTSIZE = gridtextfontsize;
                }
                catch (Exception ex)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GridTextFontSize() EXCEPTION: " + ex.ToString());
                }
            }
        }

        #endregion

        #region "Constructor"

        #endregion

        #region "Miscellaneous Functions"

        /// <summary>
        /// Must run before any other member of this class that depends on objects it creates. Each
        /// step below relies on the one before it.
        /// </summary>
        public static void InitGlobals()
        {
            // Sets the log location first, so every later LogToFile call, including those in
            // CheckForConfigFile and GetGlobalsFromFile, writes to the dated file.
            LogFile.LogFilePath = AppUtils.GetBaseDir();
            LogFile.LogFileName = TC_DEBUG_FILE + DateTime.Now.ToString("MM-dd-yyyy") + ".txt";
            LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() Start");

            // Writes the running assembly's version to the log at every start.
            LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // Initialize
            AppRegUtils = new AppUtilsReg();
            // Fresh, empty dictionaries. Any data from an earlier call is dropped with the old
            // instances.
            DictFileData = new Dictionary<int, ParticipantData>();
            DictSpecialFileData = new Dictionary<string, string>();

            RFIDBlock = new TorrorexBlock();

            // An empty base directory selects the parameterless ConfigSettings constructor in the
            // branch below.
            InstallDir = AppUtils.GetBaseDir();

            if (InstallDir.Length > 0)
            {
                LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() InstallDir Exists: " + InstallDir);
                FileConfigs = new ConfigSettings(InstallDir);
            }
            else
            {
                LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() InstallDir Doesn't Exist, Create new ConfigSettings");
                FileConfigs = new ConfigSettings();
            }

            // FileConfigs must exist before this point: GetGlobalsFromFile reads from it, and
            // every setter it calls writes back into it. The existence check builds its own path
            // from GetBaseDir rather than using FileConfigs.
            if (CheckForConfigFile())
            {
                LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() About to GetGlobalsFromFile()");
                GetGlobalsFromFile();
            }

            // Runs after loading, so a LANGUAGE value from the config decides the culture. Without
            // a config file, the ENGLISH default applies.
            GlobalizeApp();

            LogFile.LogToFile("TagChecker:AppGlobals:InitGlobals() End");
        }

        /// <summary>
        /// Returns true only when the file exists. Any exception while building the path or
        /// checking it is logged and gives false, so InitGlobals then skips loading.
        /// </summary>
        private static bool CheckForConfigFile()
        {
            bool retVal = false;
            try
            {
                LogFile.LogToFile("AppGlobals:CheckForConfigFile() Start");
                string myAppDir = AppUtils.GetBaseDir();
                string myAppName = Assembly.GetExecutingAssembly().GetName().Name;
                // The directory and file name are joined directly with no separator added. For an
                // assembly named TagChecker, this gives the base directory string followed by
                // "TagChecker.config".
                string myFileConfigName = myAppDir + myAppName + ".config";
                if (File.Exists(myFileConfigName))
                {
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:AppGlobals:CheckForConfigFile() EXCEPTION: " + ex.ToString());
            }
            return retVal;
        }

        /// <summary>
        /// Copies each config key into its property, treating a null value as a missing key that
        /// keeps the current value. Because the setters write into FileConfigs, every loaded value
        /// is written back into it unchanged. The whole body sits in one try, so the first failed
        /// conversion skips every later key, LANGUAGE included.
        /// </summary>
        private static void GetGlobalsFromFile()
        {
            string Value = string.Empty;

            try
            {
                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOPASSWORDPROTECT");
                Value = FileConfigs.DOPASSWORDPROTECT;
                if (Value != null)
                {
                    // Convert.ToBoolean on a string accepts "True" or "False" in any letter case.
                    // Any other text, such as "yes" or "1", throws a FormatException and ends the
                    // load here.
                    DoPasswordProtect = Convert.ToBoolean(Value);
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() DOPASSWORDPROTECT: " + DoPasswordProtect);
                    Value = string.Empty;

                    // The password is only read inside this block. If DOPASSWORDPROTECT is
                    // missing, the stored password is not loaded either.
                    Value = FileConfigs.DESPASSWORD;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DESPASSWORD");
                        // Passing through the property also updates Security.EncryptedPwd.
                        DESPassword = Value;
                        Value = string.Empty;
                    }
                }

                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOCLEARDATATIMER");
                Value = FileConfigs.DOCLEARDATATIMER;
                if (Value != null)
                {
                    DoClearDataTimer = Convert.ToBoolean(Value);
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() DoClearDataTimer: " + DoClearDataTimer);
                    Value = string.Empty;

                    Value = FileConfigs.TIMERINTERVAL;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get TIMERINTERVAL: " + Value);
                        // For example, "15" gives 15, while "15s" throws and stops all later keys
                        // from loading.
                        TimerInterval = Convert.ToInt32(Value);
                        Value = string.Empty;
                    }
                }

                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOSCANTAGSLOG");
                Value = FileConfigs.DOSCANTAGSLOG;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOSCANTAGSLOG: " + Value);
                    DoScanTagsLog = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                // This switch, unlike the filter switches, has no dependent key.
                Value = FileConfigs.USEEUMULTIID;
                if (Value != null)
                {
                    UseEUMultiID = Convert.ToBoolean(Value);
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() USEEUMULTIID: " + Value);
                    Value = string.Empty;
                }

                Value = FileConfigs.DOFILTERTIMERID;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOFILTERTIMERID: " + Value);
                    DoFilterTimerID = Convert.ToBoolean(Value);
                    Value = string.Empty;

                    // Nested: only read when DOFILTERTIMERID is present.
                    Value = FileConfigs.TIMERIDFILTER;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get TIMERIDFILTER: " + Value);
                        TimerIDFilter = Value;
                        Value = string.Empty;
                    }
                }

                Value = FileConfigs.DOFILTEREVENTCODE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOFILTEREVENTCODE: " + Value);
                    DoFilterEventCode = Convert.ToBoolean(Value);
                    Value = string.Empty;

                    // Nested the same way under DOFILTEREVENTCODE.
                    Value = FileConfigs.EVENTCODEFILTER;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get EVENTCODEFILTER: " + Value);
                        EventCodeFilter = Value;
                        Value = string.Empty;
                    }
                }

                Value = FileConfigs.DOAUTOLOADDATAFILE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOAUTOLOADDATAFILE: " + Value);
                    DoAutoLoadDataFile = Convert.ToBoolean(Value);
                    Value = string.Empty;

                    // Nested under DOAUTOLOADDATAFILE.
                    Value = FileConfigs.AUTOLOADDATAFILE;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get AUTOLOADDATAFILE: " + Value);
                        AutoLoadDataFile = Value;
                        Value = string.Empty;
                    }
                }
                Value = FileConfigs.DATAFILESEPARATOR;
                if (Value != null)
                {
                    // Only an exactly one-character value is used. For example, ";" becomes the
                    // separator, while "" or "; " is skipped and the comma default stays.
                    if (Value.Length == 1)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DATAFILESEPARATOR: " + Value);
                        // For a one-character string, Convert.ToChar returns that single
                        // character.
                        DataFileSeparator = Convert.ToChar(Value);
                        Value = string.Empty;
                    }
                }

                Value = FileConfigs.DOSTRINGMESSAGE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOSTRINGMESSAGE: " + Value);
                    DoStringMessage = Convert.ToBoolean(Value);
                    Value = string.Empty;

                    // The five message texts are read only inside the DOSTRINGMESSAGE block.
                    // Without that key, all five keep their defaults, including the preset first
                    // message.
                    Value = FileConfigs.STRINGMESSAGE1;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get STRINGMESSAGE1: " + Value);
                        StringMessage1 = Value;
                        Value = string.Empty;
                    }

                    Value = FileConfigs.STRINGMESSAGE2;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get STRINGMESSAGE2: " + Value);
                        StringMessage2 = Value;
                        Value = string.Empty;
                    }

                    Value = FileConfigs.STRINGMESSAGE3;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get STRINGMESSAGE3: " + Value);
                        StringMessage3 = Value;
                        Value = string.Empty;
                    }

                    Value = FileConfigs.STRINGMESSAGE4;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get STRINGMESSAGE4: " + Value);
                        StringMessage4 = Value;
                        Value = string.Empty;
                    }

                    Value = FileConfigs.STRINGMESSAGE5;

                    if (Value != null)
                    {
                        LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get STRINGMESSAGE5: " + Value);
                        StringMessage5 = Value;
                        Value = string.Empty;
                    }
                }

                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get HTMLFILE");
                Value = FileConfigs.HTMLFILE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get HTMLFILE: " + Value);
                    HTMLFile = Value;
                    Value = string.Empty;
                }

                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get UseSpecialFile");
                // Read on its own, not nested like the other file-related pair.
                Value = FileConfigs.USESPECIALFILE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get UseSpecialFile: " + Value);
                    UseSpecialFile = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get SpecialFile");
                // Loaded even when USESPECIALFILE is missing or false.
                Value = FileConfigs.SPECIALFILE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get SpecialFile: " + Value);
                    SpecialFile = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.DOGRIDDISPLAY;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DOGRIDDISPLAY: " + Value);
                    DoGridDisplay = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                Value = FileConfigs.DISPLAYDUPLICATETAGREAD;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DISPLAYDUPLICATETAGREAD: " + Value);
                    DisplayDuplicateTagRead = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                Value = FileConfigs.DONETWORKTAGREAD;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DONETWORKTAGREAD: " + Value);
                    DoNetworkTagRead = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                Value = FileConfigs.DODISPLAYCORRECTDATAPROMPT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DODISPLAYCORRECTDATAPROMPT: " + Value);
                    DoDisplayCorrectDataPrompt = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                Value = FileConfigs.DODISPLAYNODATAPROMPT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get DODISPLAYNODATAPROMPT: " + Value);
                    DoDisplayNoDataPrompt = Convert.ToBoolean(Value);
                    Value = string.Empty;
                }

                // Stored verbatim. SetCulture acts only on an exact match with ENGLISH, RUSSIAN or
                // JAPANESE; any other value leaves the culture alone.
                Value = FileConfigs.LANGUAGE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get LANGUAGE: " + Value);
                    MyLanguage = Value;
                    Value = string.Empty;
                }

                // The font keys are copied without checks. An invalid size or style surfaces only
                // when GetFont parses it, as a null font.
                Value = FileConfigs.HEADERTEXTFONT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get HEADERTEXTFONT: " + Value);
                    HeaderTextFont = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.HEADERTEXTSTYLE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get HEADERTEXTSTYLE: " + Value);
                    HeaderTextStyle = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.HEADERTEXTFONTSIZE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get HEADERTEXTFONTSIZE: " + Value);
                    HeaderTextFontSize = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.PARTICIPANTTEXTFONT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get PARTICIPANTTEXTFONT: " + Value);
                    ParticipantTextFont = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.PARTICIPANTTEXTSTYLE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get PARTICIPANTTEXTSTYLE: " + Value);
                    ParticipantTextStyle = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.PARTICIPANTTEXTFONTSIZE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get PARTICIPANTTEXTFONTSIZE: " + Value);
                    ParticipantTextFontSize = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.INSTRUCTIONTEXTFONT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get INSTRUCTIONTEXTFONT: " + Value);
                    InstructionTextFont = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.INSTRUCTIONTEXTSTYLE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get INSTRUCTIONTEXTSTYLE: " + Value);
                    InstructionTextStyle = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.INSTRUCTIONTEXTFONTSIZE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get INSTRUCTIONTEXTFONTSIZE: " + Value);
                    InstructionTextFontSize = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.GRIDTEXTFONT;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get GRIDTEXTFONT: " + Value);
                    GridTextFont = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.GRIDTEXTSTYLE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get GRIDTEXTSTYLE: " + Value);
                    GridTextStyle = Value;
                    Value = string.Empty;
                }

                Value = FileConfigs.GRIDTEXTFONTSIZE;
                if (Value != null)
                {
                    LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() Get GRIDTEXTFONTSIZE: " + Value);
                    GridTextFontSize = Value;
                    Value = string.Empty;
                }

                // Logged only when every key was read without an exception.
                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() End");
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:AppGlobals:GetGlobalsFromFile() EXCEPTION: " + ex.ToString());
            }
        }

        #endregion

        #region "Language Functions"

        /// <summary>
        /// Sets both the formatting culture and the UI culture, but only for the calling thread.
        /// Other threads keep theirs. A name that matches none of the three keys changes nothing,
        /// and only the input is logged.
        /// </summary>
        public static void SetCulture(string MyCulture)
        {
            try
            {
                CultureInfo myculture;
                LogFile.LogToFile("TagChecker:AppGlobals:SetCulture() MyCulture: " + MyCulture);
                if (MyCulture == ENGLISH)
                {
                    myculture = new CultureInfo("en-US");
                    System.Threading.Thread.CurrentThread.CurrentCulture = myculture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = myculture;
                    // Only the path string changes here. SetResource does not use ResFile, so the
                    // loaded resources do not depend on it.
                    ResFile = strResourcesPath + ResFileEN;
                }
                else if (MyCulture == RUSSIAN)
                {
                    // ru-RU uses a comma as its decimal separator. Because GetFont parses size
                    // strings with the thread culture, a size written for one language may not
                    // parse the same way after switching to another.
                    myculture = new CultureInfo("ru-RU");
                    System.Threading.Thread.CurrentThread.CurrentCulture = myculture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = myculture;
                    ResFile = strResourcesPath + ResFileRU;
                }
                else if (MyCulture == JAPANESE)
                {
                    myculture = new CultureInfo("ja-JP");
                    System.Threading.Thread.CurrentThread.CurrentCulture = myculture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = myculture;
                    ResFile = strResourcesPath + ResFileJP;
                }
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:AppGlobals:SetCulture() EXCEPTION: " + ex.ToString());
            }
        }

        /// <summary>
        /// Each call builds a new manager for the "Resource" base name in this assembly, replacing
        /// the previous one. Lookups that pass no culture use the calling thread's CurrentUICulture
        /// at lookup time.
        /// </summary>
        private static void SetResource()
        {
            LogFile.LogToFile("TagChecker:AppGlobals:SetResource() Start");
            MyResourceManager = new ResourceManager("Resource", Assembly.GetExecutingAssembly());
            LogFile.LogToFile("TagChecker:AppGlobals:SetResource() MyResourceManager: End");
        }

        /// <summary>
        /// Applies the stored language to the current thread, then creates the resource manager
        /// that RM exposes.
        /// </summary>
        private static void GlobalizeApp()
        {
            LogFile.LogToFile("TagChecker:AppGlobals:GlobalizeApp() Start");
            SetCulture(MyLanguage);
            SetResource();
            ResourceFile = ResFile;
            LogFile.LogToFile("TagChecker:AppGlobals:GlobalizeApp() Finish");
        }

        #endregion

        /// <summary>
        /// Builds a new Font for one of four named text areas from the stored name, style and size
        /// strings. Any other area name gets a 16-point bold Microsoft Sans Serif. If any parse
        /// throws, the exception is logged and null is returned, so callers must handle null.
        /// </summary>
        public static Font GetFont(string TextToSet)
        {
            Font myFont = null;
            float fontSize = 0;
            FontStyle fontStyle;
            string fontName = string.Empty;

            try
            {
                // The match is exact and case-sensitive. "header" or a null argument falls through
                // to the default case.
                switch (TextToSet)
                {
                    case "Header":
                        // float.Parse uses the thread culture set by SetCulture. An empty size
                        // string, the initial value, throws here.
                        fontSize = float.Parse(HeaderTextFontSize);
                        // Enum.Parse ignores letter case and accepts comma-separated names. For
                        // example, "bold, italic" gives Bold|Italic, and a numeric string such as
                        // "3" maps to the same flags. An unknown name throws.
                        fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), HeaderTextStyle, true);
                        fontName = HeaderTextFont;
                        break;
                    case "Participant":
                        fontSize = float.Parse(ParticipantTextFontSize);
                        fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), ParticipantTextStyle, true);
                        fontName = ParticipantTextFont;
                        break;
                    case "Instruction":
                        fontSize = float.Parse(InstructionTextFontSize);
                        fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), InstructionTextStyle, true);
                        fontName = InstructionTextFont;
                        break;
                    case "Grid":
                        fontSize = float.Parse(GridTextFontSize);
                        fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), GridTextStyle, true);
                        fontName = GridTextFont;
                        break;
                    default:
                        fontSize = 16;
                        fontStyle = FontStyle.Bold;
                        fontName = "Microsoft Sans Serif";
                        break;
                }

                // A parsed size of 1 or less, such as "0.5", or an empty font name falls back to
                // 16-point bold Microsoft Sans Serif instead of using the stored values.
                if ((fontName.Length > 0) && (fontStyle.ToString().Length > 0) && (fontSize > 1))
                {
                    // Font is IDisposable, and a new instance is built on every call, so each
                    // returned font belongs to the caller.
                    myFont = new Font(fontName, fontSize, fontStyle);
                }
                else
                {
                    fontSize = 16;
                    fontStyle = FontStyle.Bold;
                    fontName = "Microsoft Sans Serif";
                    myFont = new Font(fontName, fontSize, fontStyle);
                }
                LogFile.LogToFile("TagChecker:AppGlobals:GetFont() MyFontName: " + fontName);
                LogFile.LogToFile("TagChecker:AppGlobals:GetFont() MyFontStyle: " + fontStyle.ToString());
                LogFile.LogToFile("TagChecker:AppGlobals:GetFont() MyFontSize: " + fontSize.ToString());
            }
            catch (Exception ex)
            {
                LogFile.LogToFile("TagChecker:AppGlobals:GetFont() EXCEPTION: " + ex.ToString());
            }
            // Null only when an exception was caught above. Otherwise this is the requested font
            // or the fallback.
            return myFont;
        }
    }
}
