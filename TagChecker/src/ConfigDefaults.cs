/*
 * Supplies the built-in default for every setting as a key and string pair. ConfigSettings hands
 * this table to each ConfigFile it creates and again relies on it when restoring defaults, so
 * every key read or written there needs a row here.
 */
using Selromex.Utility;


namespace TagChecker
{
    public class ConfigDefaults
    {
        /// <summary>
        /// Each row holds the key in column 0 and its default in column 1. Every value is text:
        /// flags are "True" or "False" and numbers are decimal strings such as "10" or "16". The
        /// LANGUAGE row uses a literal key rather than a ConfigKeys constant, so the same literal
        /// in ConfigSettings must stay spelled identically.
        /// </summary>
        public static string[,] Values = 
            {
                {ConfigKeys.DOPASSWORDPROTECT,"True"}, 
                {ConfigKeys.DESPASSWORD,
                "ENCRYPTED_DEFAULT_PASSWORD_PLACEHOLDER"}, 
                {ConfigKeys.DOCLEARDATATIMER,"True"},
                {ConfigKeys.TIMERINTERVAL,"10"},
                {ConfigKeys.DOSCANTAGSLOG,"False"},
                {ConfigKeys.USEEUMULTIID,"False"},
                {ConfigKeys.DOFILTERTIMERID,"False"},
                {ConfigKeys.TIMERIDFILTER,""},
                {ConfigKeys.DOFILTEREVENTCODE,"False"},
                {ConfigKeys.EVENTCODEFILTER,""},
                {ConfigKeys.DOAUTOLOADDATAFILE,"False"},
                {ConfigKeys.AUTOLOADDATAFILE,""},
                {ConfigKeys.USESPECIALFILE,"False"},
                {ConfigKeys.SPECIALFILE,""},
                {ConfigKeys.DATAFILESEPARATOR,""},
                {ConfigKeys.DOSTRINGMESSAGE,"True"},
                {ConfigKeys.STRINGMESSAGE1,"Don't Worry - Be Happy"},
                {ConfigKeys.STRINGMESSAGE2,""},
                {ConfigKeys.STRINGMESSAGE3,""},
                {ConfigKeys.STRINGMESSAGE4,""},
                {ConfigKeys.STRINGMESSAGE5,""},
                {ConfigKeys.HTMLFILE,""},
                {ConfigKeys.DOGRIDDISPLAY,"False"},
                {ConfigKeys.DISPLAYDUPLICATETAGREAD,"False"},
                {ConfigKeys.DONETWORKTAGREAD,"False"},
                {ConfigKeys.DODISPLAYCORRECTDATAPROMPT,"False"},
                {ConfigKeys.DODISPLAYNODATAPROMPT,"False"},
                {"LANGUAGE","ENGLISH"},
                {ConfigKeys.HEADERTEXTFONT,"Microsoft Sans Serif"},
                {ConfigKeys.HEADERTEXTSTYLE,"Bold"},
                {ConfigKeys.HEADERTEXTFONTSIZE,"16"},
                {ConfigKeys.PARTICIPANTTEXTFONT,"Microsoft Sans Serif"},
                {ConfigKeys.PARTICIPANTTEXTSTYLE,"Bold"},
                {ConfigKeys.PARTICIPANTTEXTFONTSIZE,"16"},
                {ConfigKeys.INSTRUCTIONTEXTFONT,"Microsoft Sans Serif"},
                {ConfigKeys.INSTRUCTIONTEXTSTYLE,"Bold"},
                {ConfigKeys.INSTRUCTIONTEXTFONTSIZE,"16"},
                {ConfigKeys.GRIDTEXTFONT,"Microsoft Sans Serif"},
                {ConfigKeys.GRIDTEXTSTYLE,"Bold"},
                {ConfigKeys.GRIDTEXTFONTSIZE,"16"}
            };
    }
}
