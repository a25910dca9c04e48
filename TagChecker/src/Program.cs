using System;
using System.Windows.Forms;

namespace TagChecker
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            AppGlobals.InitGlobals();
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// The main window: one label with the reader's status, then each tag read.
    /// </summary>
    public class MainForm : Form
    {
        private Label StatusLabel = new Label();

        public MainForm()
        {
            Text = "TagChecker";
            StatusLabel.Dock = DockStyle.Fill;
            StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            StatusLabel.Font = AppGlobals.GetFont("Header");
            Controls.Add(StatusLabel);

            // InitRFIDBlock finds the reader through WMI here, which leaves the sensor off.
            if (AppGlobals.RFIDBlock.InitRFIDBlock())
            {
                AppGlobals.RFIDBlock.DoRFIDRead(this, new TorrorexBlock.DataReadHandler(TagRead));
                AppGlobals.RFIDBlock.ToggleReadSensor(true);
            }
            StatusLabel.Text = AppGlobals.RFIDBlock.StatusMessage;
            FormClosing += delegate { AppGlobals.RFIDBlock.DisconnectReaders(); };
        }

        /// <summary>
        /// Runs on the reader's thread; value[0] is the tag in hex.
        /// </summary>
        private void TagRead(object sender, object[] value)
        {
            StatusLabel.Invoke((MethodInvoker)delegate { StatusLabel.Text = (string)value[0]; });
        }
    }
}
