/*
 * Exposes each stored setting as a string property backed by a single ConfigFile that is seeded
 * with ConfigDefaults.Values. Both constructors create that ConfigFile first and then call
 * GetSettings to copy every key into its backing field. Setting a property only changes the
 * in-memory field. Nothing reaches the ConfigFile until SaveSettings pushes every field through
 * SetValue and then calls Write. RestoreDefaults resets the ConfigFile and reloads every field,
 * discarding any unsaved property edits. Adding a setting means adding a row to ConfigDefaults, a
 * field and property here, and one line in each of GetSettings and SaveSettings.
 */
using Selromex.Utility;

namespace TagChecker
{
    public class ConfigSettings
    {
        /// <summary>
        /// Assigned by both constructors before any other use. It is the one store that GetSettings
        /// reads from and SaveSettings and RestoreDefaults write to.
        /// </summary>
        private ConfigFile mConfigFile = null;
        #region Properties

        /// <summary>
        /// Every setting is kept as a raw string, flags and numbers included. Any parsing into
        /// bool, int or font types is left to the callers.
        /// </summary>
        private string DoPasswordProtect;
        public string DOPASSWORDPROTECT
        {
            get { return DoPasswordProtect; }
            set { DoPasswordProtect = value; }
        }

        private string DESPassword;
        /// <summary>
        /// Holds the value exactly as read from the ConfigFile; this class neither encrypts nor
        /// decrypts it.
        /// </summary>
        public string DESPASSWORD
        {
            get { return DESPassword; }
            set { DESPassword = value; }
        }

        private string DoClearDataTimer;
        public string DOCLEARDATATIMER
        {
            get { return DoClearDataTimer; }
            set { DoClearDataTimer = value; }
        }

        private string TimerInterval;
        /// <summary>
        /// Defaults to "10". Because no parsing happens here, a non-numeric value is stored and
        /// saved unchanged.
        /// </summary>
        public string TIMERINTERVAL
        {
            get { return TimerInterval; }
            set { TimerInterval = value; }
        }

        private string DoScanTagsLog;
        public string DOSCANTAGSLOG
        {
            get { return DoScanTagsLog; }
            set { DoScanTagsLog = value; }
        }

        private string UseEUMultiID;
        public string USEEUMULTIID
        {
            get { return UseEUMultiID; }
            set { UseEUMultiID = value; }
        }

        private string DoFilterTimerID;
        public string DOFILTERTIMERID
        {
            get { return DoFilterTimerID; }
            set { DoFilterTimerID = value; }
        }

        /// <summary>
        /// Paired with DOFILTERTIMERID; both are loaded and saved independently, so the filter text
        /// survives even while the flag is "False".
        /// </summary>
        private string TimerIDFilter;
        public string TIMERIDFILTER
        {
            get { return TimerIDFilter; }
            set { TimerIDFilter = value; }
        }

        private string DoFilterEventCode;
        public string DOFILTEREVENTCODE
        {
            get { return DoFilterEventCode; }
            set { DoFilterEventCode = value; }
        }

        private string EventCodeFilter;
        public string EVENTCODEFILTER
        {
            get { return EventCodeFilter; }
            set { EventCodeFilter = value; }
        }

        private string DoAutoLoadDataFile;
        public string DOAUTOLOADDATAFILE
        {
            get { return DoAutoLoadDataFile; }
            set { DoAutoLoadDataFile = value; }
        }

        private string AutoLoadDataFile;
        public string AUTOLOADDATAFILE
        {
            get { return AutoLoadDataFile; }
            set { AutoLoadDataFile = value; }
        }

        private string UseSpecialFile;
        public string USESPECIALFILE
        {
            get { return UseSpecialFile; }
            set { UseSpecialFile = value; }
        }

        private string SpecialFile;
        public string SPECIALFILE
        {
            get { return SpecialFile; }
            set { SpecialFile = value; }
        }

        private string DataFileSeparator;
        /// <summary>
        /// Defaults to an empty string, so callers receive "" rather than null unless the
        /// ConfigFile returns null.
        /// </summary>
        public string DATAFILESEPARATOR
        {
            get { return DataFileSeparator; }
            set { DataFileSeparator = value; }
        }

        private string DoStringMessage;
        public string DOSTRINGMESSAGE
        {
            get { return DoStringMessage; }
            set { DoStringMessage = value; }
        }

        private string StringMessage1;
        /// <summary>
        /// Only the first of the five messages has a non-empty default; messages 2 to 5 default to
        /// "".
        /// </summary>
        public string STRINGMESSAGE1
        {
            get { return StringMessage1; }
            set { StringMessage1 = value; }
        }

        private string StringMessage2;
        public string STRINGMESSAGE2
        {
            get { return StringMessage2; }
            set { StringMessage2 = value; }
        }

        private string StringMessage3;
        public string STRINGMESSAGE3
        {
            get { return StringMessage3; }
            set { StringMessage3 = value; }
        }

        private string StringMessage4;
        public string STRINGMESSAGE4
        {
            get { return StringMessage4; }
            set { StringMessage4 = value; }
        }

        private string StringMessage5;
        public string STRINGMESSAGE5
        {
            get { return StringMessage5; }
            set { StringMessage5 = value; }
        }

        private string HTMLFile;
        public string HTMLFILE
        {
            get { return HTMLFile; }
            set { HTMLFile = value; }
        }

        private string DoGridDisplay;
        public string DOGRIDDISPLAY
        {
            get { return DoGridDisplay; }
            set { DoGridDisplay = value; }
        }

        private string DisplayDuplicateTagRead;
        public string DISPLAYDUPLICATETAGREAD
        {
            get { return DisplayDuplicateTagRead; }
            set { DisplayDuplicateTagRead = value; }
        }

        private string DoNetworkTagRead;
        public string DONETWORKTAGREAD
        {
            get { return DoNetworkTagRead; }
            set { DoNetworkTagRead = value; }
        }

        private string DoDisplayCorrectDataPrompt;
        public string DODISPLAYCORRECTDATAPROMPT
        {
            get { return DoDisplayCorrectDataPrompt; }
            set { DoDisplayCorrectDataPrompt = value; }
        }

        private string DoDisplayNoDataPrompt;
        public string DODISPLAYNODATAPROMPT
        {
            get { return DoDisplayNoDataPrompt; }
            set { DoDisplayNoDataPrompt = value; }
        }	

        private string Language;
        /// <summary>
        /// Stored under the literal key "LANGUAGE", which must match the literal used in
        /// ConfigDefaults, SaveSettings and GetSettings.
        /// </summary>
        public string LANGUAGE
        {
            get { return Language; }
            set { Language = value; }
        }

        private string HeaderTextFont;
        /// <summary>
        /// Each text area (header, participant, instruction, grid) has a font name, style and size.
        /// All four default to "Microsoft Sans Serif", "Bold" and "16".
        /// </summary>
        public string HEADERTEXTFONT
        {
            get { return HeaderTextFont; }
            set { HeaderTextFont = value; }
        }
        
        private string HeaderTextStyle;
        public string HEADERTEXTSTYLE
        {
            get { return HeaderTextStyle; }
            set { HeaderTextStyle = value; }
        }

        private string HeaderTextFontSize;
        public string HEADERTEXTFONTSIZE
        {
            get { return HeaderTextFontSize; }
            set { HeaderTextFontSize = value; }
        }
        private string ParticipantTextFont;
        public string PARTICIPANTTEXTFONT
        {
            get { return ParticipantTextFont; }
            set { ParticipantTextFont = value; }
        }

        private string ParticipantTextStyle;
        public string PARTICIPANTTEXTSTYLE
        {
            get { return ParticipantTextStyle; }
            set { ParticipantTextStyle = value; }
        }

        private string ParticipantTextFontSize;
        public string PARTICIPANTTEXTFONTSIZE
        {
            get { return ParticipantTextFontSize; }
            set { ParticipantTextFontSize = value; }
        }
        private string InstructionTextFont;
        public string INSTRUCTIONTEXTFONT
        {
            get { return InstructionTextFont; }
            set { InstructionTextFont = value; }
        }

        private string InstructionTextStyle;
        public string INSTRUCTIONTEXTSTYLE
        {
            get { return InstructionTextStyle; }
            set { InstructionTextStyle = value; }
        }

        private string InstructionTextFontSize;
        public string INSTRUCTIONTEXTFONTSIZE
        {
            get { return InstructionTextFontSize; }
            set { InstructionTextFontSize = value; }
        }

        private string GridTextFont;
        public string GRIDTEXTFONT
        {
            get { return GridTextFont; }
            set { GridTextFont = value; }
        }

        private string GridTextStyle;
        public string GRIDTEXTSTYLE
        {
            get { return GridTextStyle; }
            set { GridTextStyle = value; }
        }

        private string GridTextFontSize;
        public string GRIDTEXTFONTSIZE
        {
            get { return GridTextFontSize; }
            set { GridTextFontSize = value; }
        }
		#endregion

        /// <summary>
        /// Builds the ConfigFile from the default table alone, then loads it. GetSettings must run
        /// after mConfigFile is assigned or it would dereference null.
        /// </summary>
        public ConfigSettings()
        {
            mConfigFile = new ConfigFile(ConfigDefaults.Values);

            GetSettings();
        }

        /// <summary>
        /// Same as the parameterless constructor, but forwards FilePath to ConfigFile along with
        /// the defaults.
        /// </summary>
        public ConfigSettings(string FilePath)
        {
            mConfigFile = new ConfigFile(ConfigDefaults.Values, FilePath);

            GetSettings();
        }

        /// <summary>
        /// The ConfigFile is reset before reading back, so the fields pick up the defaults.
        /// Reversing the two calls would leave the old values in the fields. No Write is called
        /// here; SaveSettings is the method that calls Write.
        /// </summary>
        public void RestoreDefaults()
        {
            mConfigFile.RestoreDefaults();
            GetSettings();
        }

        /// <summary>
        /// Copies all fields into the ConfigFile, one SetValue per key, then persists them with a
        /// single Write. A field still null from GetSettings is passed to SetValue as null.
        /// </summary>
        public void SaveSettings()
        {
            // Call corresponding Set proc here
            mConfigFile.SetValue(ConfigKeys.DOPASSWORDPROTECT,DoPasswordProtect);
            mConfigFile.SetValue(ConfigKeys.DESPASSWORD,DESPassword);
            mConfigFile.SetValue(ConfigKeys.DOCLEARDATATIMER,DoClearDataTimer);
            mConfigFile.SetValue(ConfigKeys.TIMERINTERVAL,TimerInterval);
            mConfigFile.SetValue(ConfigKeys.DOSCANTAGSLOG,DoScanTagsLog);
            mConfigFile.SetValue(ConfigKeys.USEEUMULTIID,UseEUMultiID);
            mConfigFile.SetValue(ConfigKeys.DOFILTERTIMERID,DoFilterTimerID);
            mConfigFile.SetValue(ConfigKeys.TIMERIDFILTER,TimerIDFilter);
            mConfigFile.SetValue(ConfigKeys.DOFILTEREVENTCODE,DoFilterEventCode);
            mConfigFile.SetValue(ConfigKeys.EVENTCODEFILTER,EventCodeFilter);
            mConfigFile.SetValue(ConfigKeys.DOAUTOLOADDATAFILE,DoAutoLoadDataFile);
            mConfigFile.SetValue(ConfigKeys.AUTOLOADDATAFILE,AutoLoadDataFile);
            mConfigFile.SetValue(ConfigKeys.USESPECIALFILE,UseSpecialFile);
            mConfigFile.SetValue(ConfigKeys.SPECIALFILE,SpecialFile);
            mConfigFile.SetValue(ConfigKeys.DATAFILESEPARATOR,DataFileSeparator);
            mConfigFile.SetValue(ConfigKeys.DOSTRINGMESSAGE,DoStringMessage);
            mConfigFile.SetValue(ConfigKeys.STRINGMESSAGE1,StringMessage1);
            mConfigFile.SetValue(ConfigKeys.STRINGMESSAGE2,StringMessage2);
            mConfigFile.SetValue(ConfigKeys.STRINGMESSAGE3,StringMessage3);
            mConfigFile.SetValue(ConfigKeys.STRINGMESSAGE4,StringMessage4);
            mConfigFile.SetValue(ConfigKeys.STRINGMESSAGE5,StringMessage5);
            mConfigFile.SetValue(ConfigKeys.HTMLFILE,HTMLFile);
            mConfigFile.SetValue(ConfigKeys.DOGRIDDISPLAY,DoGridDisplay);
            mConfigFile.SetValue(ConfigKeys.DISPLAYDUPLICATETAGREAD,DisplayDuplicateTagRead);
            mConfigFile.SetValue(ConfigKeys.DONETWORKTAGREAD,DoNetworkTagRead);
            mConfigFile.SetValue(ConfigKeys.DODISPLAYCORRECTDATAPROMPT,DoDisplayCorrectDataPrompt);
            mConfigFile.SetValue(ConfigKeys.DODISPLAYNODATAPROMPT,DoDisplayNoDataPrompt);
            // Uses the same literal key as GetSettings, so a saved language is found again on the
            // next load.
            mConfigFile.SetValue("LANGUAGE",Language);
            mConfigFile.SetValue(ConfigKeys.HEADERTEXTFONT, HeaderTextFont);
            mConfigFile.SetValue(ConfigKeys.HEADERTEXTSTYLE, HeaderTextStyle);
            mConfigFile.SetValue(ConfigKeys.HEADERTEXTFONTSIZE, HeaderTextFontSize);
            mConfigFile.SetValue(ConfigKeys.PARTICIPANTTEXTFONT, ParticipantTextFont);
            mConfigFile.SetValue(ConfigKeys.PARTICIPANTTEXTSTYLE, ParticipantTextStyle);
            mConfigFile.SetValue(ConfigKeys.PARTICIPANTTEXTFONTSIZE, ParticipantTextFontSize);
            mConfigFile.SetValue(ConfigKeys.INSTRUCTIONTEXTFONT, InstructionTextFont);
            mConfigFile.SetValue(ConfigKeys.INSTRUCTIONTEXTSTYLE, InstructionTextStyle);
            mConfigFile.SetValue(ConfigKeys.INSTRUCTIONTEXTFONTSIZE, InstructionTextFontSize);
            mConfigFile.SetValue(ConfigKeys.GRIDTEXTFONT, GridTextFont);
            mConfigFile.SetValue(ConfigKeys.GRIDTEXTSTYLE, GridTextStyle);
            mConfigFile.SetValue(ConfigKeys.GRIDTEXTFONTSIZE, GridTextFontSize);
            // Must come after every SetValue; a Write placed earlier would leave the later keys
            // out of what is persisted.
            mConfigFile.Write();
        }

        /// <summary>
        /// Overwrites every backing field from the ConfigFile, so any property change made since
        /// the last SaveSettings is lost. It is called by both constructors and by RestoreDefaults.
        /// </summary>
        private void GetSettings()
        {
            // Call corresponding Get proc here
            DoPasswordProtect=mConfigFile.GetString(ConfigKeys.DOPASSWORDPROTECT);
            DESPassword = mConfigFile.GetString(ConfigKeys.DESPASSWORD);
            DoClearDataTimer = mConfigFile.GetString(ConfigKeys.DOCLEARDATATIMER);
            TimerInterval = mConfigFile.GetString(ConfigKeys.TIMERINTERVAL);
            DoScanTagsLog = mConfigFile.GetString(ConfigKeys.DOSCANTAGSLOG);
            UseEUMultiID = mConfigFile.GetString(ConfigKeys.USEEUMULTIID);
            DoFilterTimerID = mConfigFile.GetString(ConfigKeys.DOFILTERTIMERID);
            TimerIDFilter = mConfigFile.GetString(ConfigKeys.TIMERIDFILTER);
            DoFilterEventCode = mConfigFile.GetString(ConfigKeys.DOFILTEREVENTCODE);
            EventCodeFilter = mConfigFile.GetString(ConfigKeys.EVENTCODEFILTER);
            DoAutoLoadDataFile = mConfigFile.GetString(ConfigKeys.DOAUTOLOADDATAFILE);
            AutoLoadDataFile = mConfigFile.GetString(ConfigKeys.AUTOLOADDATAFILE);
            UseSpecialFile = mConfigFile.GetString(ConfigKeys.USESPECIALFILE);
            SpecialFile = mConfigFile.GetString(ConfigKeys.SPECIALFILE);
            DataFileSeparator = mConfigFile.GetString(ConfigKeys.DATAFILESEPARATOR);
            DoStringMessage = mConfigFile.GetString(ConfigKeys.DOSTRINGMESSAGE);
            StringMessage1 = mConfigFile.GetString(ConfigKeys.STRINGMESSAGE1);
            StringMessage2 = mConfigFile.GetString(ConfigKeys.STRINGMESSAGE2);
            StringMessage3 = mConfigFile.GetString(ConfigKeys.STRINGMESSAGE3);
            StringMessage4 = mConfigFile.GetString(ConfigKeys.STRINGMESSAGE4);
            StringMessage5 = mConfigFile.GetString(ConfigKeys.STRINGMESSAGE5);
            HTMLFile = mConfigFile.GetString(ConfigKeys.HTMLFILE);
            DoGridDisplay = mConfigFile.GetString(ConfigKeys.DOGRIDDISPLAY);
            DisplayDuplicateTagRead = mConfigFile.GetString(ConfigKeys.DISPLAYDUPLICATETAGREAD);
            DoNetworkTagRead = mConfigFile.GetString(ConfigKeys.DONETWORKTAGREAD);
            DoDisplayCorrectDataPrompt= mConfigFile.GetString(ConfigKeys.DODISPLAYCORRECTDATAPROMPT);
            DoDisplayNoDataPrompt=mConfigFile.GetString(ConfigKeys.DODISPLAYNODATAPROMPT);
            // Reads with the literal "LANGUAGE" rather than a ConfigKeys constant, matching
            // SaveSettings.
            Language = mConfigFile.GetString("LANGUAGE");
            HeaderTextFont = mConfigFile.GetString(ConfigKeys.HEADERTEXTFONT);
            HeaderTextStyle = mConfigFile.GetString(ConfigKeys.HEADERTEXTSTYLE);
            HeaderTextFontSize = mConfigFile.GetString(ConfigKeys.HEADERTEXTFONTSIZE);
            ParticipantTextFont = mConfigFile.GetString(ConfigKeys.PARTICIPANTTEXTFONT);
            ParticipantTextStyle = mConfigFile.GetString(ConfigKeys.PARTICIPANTTEXTSTYLE);
            ParticipantTextFontSize = mConfigFile.GetString(ConfigKeys.PARTICIPANTTEXTFONTSIZE);
            InstructionTextFont = mConfigFile.GetString(ConfigKeys.INSTRUCTIONTEXTFONT);
            InstructionTextStyle = mConfigFile.GetString(ConfigKeys.INSTRUCTIONTEXTSTYLE);
            InstructionTextFontSize = mConfigFile.GetString(ConfigKeys.INSTRUCTIONTEXTFONTSIZE);
            GridTextFont = mConfigFile.GetString(ConfigKeys.GRIDTEXTFONT);
            GridTextStyle = mConfigFile.GetString(ConfigKeys.GRIDTEXTSTYLE);
            GridTextFontSize = mConfigFile.GetString(ConfigKeys.GRIDTEXTFONTSIZE);
        }
    }
}
