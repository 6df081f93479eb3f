using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Oscilloscope
{
    public partial class FormIPSettings : Form
    {
        /// <summary>
        /// Set only after the board confirmed a new address, so callers can tell a real change from
        /// a plain edit of the text box.
        /// </summary>
        public bool BoardIpChanged;
        public Connection Connection;
        public String Address { get; set; }
        /// <summary>
        /// The address last known to reach the board. It is set on load and after each successful
        /// Connect, and is used both to spot unsaved edits and to address the change request.
        /// </summary>
        private string CurrentAddress;

        public bool Connected = false;
        /// <summary>
        /// Captured on load so a connection opened only for the change can be closed again
        /// afterwards.
        /// </summary>
        private bool InitialConnectionState;
        /// <summary>
        /// Started once the board accepts a new address. Start resumes rather than resets, so a
        /// second change keeps timing from the first.
        /// </summary>
        public Stopwatch StopWatch = new Stopwatch();

        public FormIPSettings()
        {
            InitializeComponent();
        }

        private void OnFormLoad(object sender, EventArgs e)
        {
            // Copy current IP address to text box
            TextBoxAddress.Text = Address;

            // Initial connection success state
            InitialConnectionState = Connected;

            // Copy the Address to Current Address
            CurrentAddress = Address;

        }

        private void OnButtonOK(object sender, EventArgs e)
        {
            // Write IP address
            Address = TextBoxAddress.Text;

            // Close dialog
            Close();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // ButtonOK carries DialogResult.OK and OnButtonOK has already copied the text into
            // Address, so no confirmation is needed.
            if (DialogResult == DialogResult.OK)
            {
                // Form was closed with OK. Close dialog!
                return;
            }

            // Ask confirmation only if IP Address was changed
            if (ConfirmFormClosing() == false)
            {
                // Don't close this form!
                DialogResult = DialogResult.None;
                e.Cancel = true;
            }
        }

        private bool ConfirmFormClosing()
        {
            // Exact string comparison, so added spaces or a different case count as an unsaved
            // change.
            if (TextBoxAddress.Text != CurrentAddress)
            {
                if (MessageBox.Show(ResourceMain.UnsavedChanges, ResourceMain.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Connecting with the typed address also moves CurrentAddress to it, so the change request
        /// goes to the address just entered.
        /// </summary>
        private void OnChangeBoardIP(object sender, EventArgs e)
        {
            // Update Address
            Address = TextBoxAddress.Text;
            
            // Connect if needed
            if ( (Connected == false) && (Connect() == false))
            {
                // Connection Failed. Exit
                return;
            }

            // A name that no longer resolves to an IPv4 address leaves nothing to change.
            IPAddress currentIP = TryToResolveIP(CurrentAddress);
            if (currentIP == null)
            {
                MessageBox.Show(ResourceMain.InvalidIP, ResourceMain.Error);
                if (InitialConnectionState == false)
                {
                    Disconnect();
                }
                return;
            }

            // Open Current Address
            FormChangeIP formChangeIp = new FormChangeIP(this.Connection, currentIP);

            // Show Change IP dialog
            formChangeIp.ShowDialog();

            // After change, we must reconnect
            if (formChangeIp.DialogResult == DialogResult.OK)
            {
                // Start timer to wait for restart
                StopWatch.Start();

                // Not connected - reconnect must be issued
                Connected = false;

                // Update address that user passed to dialog
                IPAddress newAddress = formChangeIp.NewIpAddress;
                // CurrentAddress keeps the old value, so closing without OK afterwards asks about
                // unsaved changes.
                Address = newAddress.ToString();
                TextBoxAddress.Text = Address;

                if (InitialConnectionState)
                {
                    // Inform user that IP was changed
                    MessageBox.Show(ResourceMain.IPChangedSuccessfully);
                }
                else
                {
                    // Inform user that IP was changed
                    MessageBox.Show(ResourceMain.IPChangedSuccessfully);
                }

                BoardIpChanged = true;
            }
            else if (formChangeIp.DialogResult == DialogResult.No)
            {
                // Error sending command
                MessageBox.Show(ResourceMain.CouldNotChangeIP, ResourceMain.Error);
            }

            // If initial state was not connected, disconnect!
            if (InitialConnectionState == false)
            {
                // Disconnect!
                Disconnect();
            }
        }

        /// <summary>
        /// A literal address is returned as parsed. A name is resolved and the first IPv4 entry is
        /// returned, or null if there is none or the name cannot be resolved.
        /// </summary>
        private IPAddress TryToResolveIP(String Address)
        {
            IPAddress ipAddress;
            // Check if user gives IP address or domain name
            if (IPAddress.TryParse(Address, out ipAddress))
            {
                return ipAddress;
            }

            // Resolve domain name
            IPHostEntry ipHostInfo;
            try
            {
                ipHostInfo = Dns.GetHostEntry(Address);
            }
            catch (SocketException)
            {
                return null;
            }
            foreach (IPAddress address in ipHostInfo.AddressList)
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                    return address;
            }
            return null;
        }

        private Boolean Connect()
        {
            Connection.Address = Address;

            // Try to connect
            if (Connection.Connect() == false)
            {
                MessageBox.Show(ResourceMain.ConnectionFailed, ResourceMain.ConnectionFailedCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Advanced only after a successful connect, so a failed attempt leaves the known-good
            // address in place.
            CurrentAddress = Address;
            return true;
        }

        private Boolean Disconnect()
        {
            Connection.Disconnect();
            return true;
        }
    }
}
