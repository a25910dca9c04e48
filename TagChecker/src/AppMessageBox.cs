using System.Windows.Forms;

namespace UtilityClass
{
    /// <summary>
    /// The program's message dialog; AppGlobals.HelpDialog is its Information box. The first and
    /// last arguments are kept for its callers and read by nothing here.
    /// </summary>
    public class AppMessageBox : Form
    {
        public AppMessageBox(int MessageType, string Caption, bool Modal)
        {
            Text = Caption;
        }
    }
}
