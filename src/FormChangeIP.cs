/*
 * Lets the user change the kit's IP address. It shows the current address, and on OK it checks the
 * typed text, asks for confirmation and sends the new address through the Connection. DialogResult
 * carries the outcome to the caller: Cancel when nothing changed or the prompt was declined, OK on
 * success, No when the command fails, and None to keep the dialog open after invalid input.
 */
using System;
using System.Net;
using System.Windows.Forms;


namespace Oscilloscope
{
    public partial class FormChangeIP : Form
    {
        private Connection Connection;
        private IPAddress CurrentIP;

        /// <summary>
        /// Set as soon as the text parses, before the prompt, so it can hold an address even when
        /// the dialog ends with Cancel.
        /// </summary>
        public IPAddress NewIpAddress;
        
        public FormChangeIP(Connection connection, IPAddress ip)
        {
            

            this.InitializeComponent();

            this.Connection = connection;
            this.CurrentIP = ip;

            this.TextBoxNewIP.Text = ip.ToString();
            this.TextBoxCurrentIP.Text = ip.ToString();
            
        }

        private void OnButtonChangeIP(object sender, EventArgs e)
        {
            // The check compares strings, so text identical to the current address closes the
            // dialog as Cancel with no command sent.
            if (this.CurrentIP.ToString() == this.TextBoxNewIP.Text)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            IPAddress ipAddress;
            if (IPAddress.TryParse(this.TextBoxNewIP.Text, out ipAddress))
            {
                this.NewIpAddress = ipAddress;
                if (
                    MessageBox.Show(
                        ResourceMain.ChangeKitIPConfirmation + " "+this.NewIpAddress.ToString(),
                        ResourceMain.Warning,
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Question)
                    != DialogResult.OK)

                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }

                if (ApplyNewIp())
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    // No means the address was confirmed but the command returned false.
                    this.DialogResult = DialogResult.No;
                }

                return;
            }

            MessageBox.Show(ResourceMain.InvalidIP, ResourceMain.Error);
            // None overrides the OK button's own DialogResult, so the dialog stays open for
            // correction.
            this.DialogResult = DialogResult.None;
        }

        private bool ApplyNewIp()
        {
            return this.Connection.CmdSetNewIpAddress(this.NewIpAddress);
        }

    }
}
