/*
 * Gives each setting key one spelling, as a string constant whose value equals its name, for the
 * code that reads and writes the settings file.
 */
namespace Selromex.Utility
{
    /// <summary>
    /// The keys of the settings file. Each key is its own name, as the literal "LANGUAGE" is.
    /// </summary>
    public class ConfigKeys
    {
        public const string DOPASSWORDPROTECT = "DOPASSWORDPROTECT";
        public const string DESPASSWORD = "DESPASSWORD";
        /// <summary>
        /// The tests show this flag accepting "True" and "false", while "yes" stops the load.
        /// </summary>
        public const string DOCLEARDATATIMER = "DOCLEARDATATIMER";
        /// <summary>
        /// Read as a whole number: "25" in the file gives AppGlobals.TimerInterval 25.
        /// </summary>
        public const string TIMERINTERVAL = "TIMERINTERVAL";
        public const string DOSCANTAGSLOG = "DOSCANTAGSLOG";
        public const string USEEUMULTIID = "USEEUMULTIID";
        public const string DOFILTERTIMERID = "DOFILTERTIMERID";
        public const string TIMERIDFILTER = "TIMERIDFILTER";
        public const string DOFILTEREVENTCODE = "DOFILTEREVENTCODE";
        public const string EVENTCODEFILTER = "EVENTCODEFILTER";
        public const string DOAUTOLOADDATAFILE = "DOAUTOLOADDATAFILE";
        public const string AUTOLOADDATAFILE = "AUTOLOADDATAFILE";
        public const string USESPECIALFILE = "USESPECIALFILE";
        public const string SPECIALFILE = "SPECIALFILE";
        /// <summary>
        /// Holds one character: ";" in the file gives AppGlobals.DataFileSeparator ';'.
        /// </summary>
        public const string DATAFILESEPARATOR = "DATAFILESEPARATOR";
        public const string DOSTRINGMESSAGE = "DOSTRINGMESSAGE";
        /// <summary>
        /// The message keys are numbered 1 to 5; a sixth message would need its own constant.
        /// </summary>
        public const string STRINGMESSAGE1 = "STRINGMESSAGE1";
        public const string STRINGMESSAGE2 = "STRINGMESSAGE2";
        public const string STRINGMESSAGE3 = "STRINGMESSAGE3";
        public const string STRINGMESSAGE4 = "STRINGMESSAGE4";
        public const string STRINGMESSAGE5 = "STRINGMESSAGE5";
        public const string HTMLFILE = "HTMLFILE";
        public const string DOGRIDDISPLAY = "DOGRIDDISPLAY";
        public const string DISPLAYDUPLICATETAGREAD = "DISPLAYDUPLICATETAGREAD";
        public const string DONETWORKTAGREAD = "DONETWORKTAGREAD";
        public const string DODISPLAYCORRECTDATAPROMPT = "DODISPLAYCORRECTDATAPROMPT";
        public const string DODISPLAYNODATAPROMPT = "DODISPLAYNODATAPROMPT";
        /// <summary>
        /// Header, Participant, Instruction and Grid each have a font key, a style key and a size
        /// key. For Header, "DejaVu Sans", "Italic" and "20" make GetFont("Header") return an
        /// italic 20-point font.
        /// </summary>
        public const string HEADERTEXTFONT = "HEADERTEXTFONT";
        public const string HEADERTEXTSTYLE = "HEADERTEXTSTYLE";
        public const string HEADERTEXTFONTSIZE = "HEADERTEXTFONTSIZE";
        public const string PARTICIPANTTEXTFONT = "PARTICIPANTTEXTFONT";
        public const string PARTICIPANTTEXTSTYLE = "PARTICIPANTTEXTSTYLE";
        public const string PARTICIPANTTEXTFONTSIZE = "PARTICIPANTTEXTFONTSIZE";
        public const string INSTRUCTIONTEXTFONT = "INSTRUCTIONTEXTFONT";
        public const string INSTRUCTIONTEXTSTYLE = "INSTRUCTIONTEXTSTYLE";
        public const string INSTRUCTIONTEXTFONTSIZE = "INSTRUCTIONTEXTFONTSIZE";
        public const string GRIDTEXTFONT = "GRIDTEXTFONT";
        public const string GRIDTEXTSTYLE = "GRIDTEXTSTYLE";
        /// <summary>
        /// Each value is the name stored in the file, so changing a value makes files written
        /// earlier lose that setting.
        /// </summary>
        public const string GRIDTEXTFONTSIZE = "GRIDTEXTFONTSIZE";
    }
}
