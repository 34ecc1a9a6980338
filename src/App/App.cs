using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using DotRas;
using System.Net;

namespace App {


    internal static class Startup {

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {
        string processName = Process.GetCurrentProcess().ProcessName; 
		// The list includes this process, so a count above one means another copy is already
		// running.
		Process[] instances = Process.GetProcessesByName(processName); 
        if (instances.Count() > 1) {
            MessageBox.Show(StringResources.ReadString(8573));  
        }
        else {
		    Application.EnableVisualStyles();
		    Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new cyvaNo.VPNClient.DrogonVPN());
            }
        }
    }
    internal class VpnConnectionManager {

        private RasPhoneBook phoneBook;
        private RasConnection connection;
        private RasHandle handle;
        
        private RasDialer dialer ;

        /// <summary>
        /// Constructs a new VpnConnectionManager object.
        /// </summary>
        public VpnConnectionManager() {
            // Create a new dialer instance.
            dialer = new RasDialer(); 

            // Create a new phonebook object.
            phoneBook = new RasPhoneBook();
            // Open the default phonebook.
            phoneBook.Open();
        }

        /// <summary>
        /// Gets the RasDialer object which is currently being used if any.
        /// </summary>
        public RasDialer Dialer { get { return dialer; } }

        /// <summary>
        /// Gets the handle of the current connection if any; otherwise, null.
        /// </summary>
        public RasHandle Handle { get { return handle; } set { handle = value; } }

        /// <summary>
        /// Gets the current RasConnection object if any; otherwise, null.
        /// </summary>
        public RasConnection ActiveConnection {
            get {
                // The connection is looked up again from the handle on every read.
                return (handle != null) ? RasConnection.GetActiveConnectionByHandle(handle) : null;
            }
            set {
                connection = value;
            }
        }

        /// <summary>
        /// Creates a RAS entry
        /// </summary>
        /// <param name="entryName">Specify the entry name</param>
        /// <param name="serverAddress">Include the hostname or ip address to connect</param>
        public RasEntry CreateEntry(string entryName, string serverAddress) {
            // An existing entry with this name is left unchanged and null is returned.
            if (!phoneBook.Entries.Contains(entryName)) {
                RasEntry oEntry = RasEntry.CreateVpnEntry(entryName,serverAddress,RasVpnStrategy.PptpOnly,RasDevice.GetDeviceByName(StringResources.ReadString(8650), RasDeviceType.Vpn));
                phoneBook.Entries.Add(oEntry);
                return oEntry;
            }
            return null;
        }

        public RasEntry CreateEntryWithKey(string entryName, string serverAddress, string preSharedKey) {
            if (!phoneBook.Entries.Contains(entryName)) {
                RasEntry oEntry = RasEntry.CreateVpnEntry(entryName, serverAddress, RasVpnStrategy.L2tpOnly, RasDevice.GetDeviceByName(StringResources.ReadString(8663), RasDeviceType.Vpn));
                oEntry.Options.UsePreSharedKey = true;
                phoneBook.Entries.Add(oEntry);
                // The key is stored only after the entry has been added, so the entry is already
                // in the phonebook at that point.
                oEntry.UpdateCredentials(RasPreSharedKey.Client, preSharedKey);
                return oEntry;
            }
            return null;
        }

        /// <summary>
        /// Cancels the pending dial or hangs up the current VPN connection
        /// </summary>
        public void Disconnect() {
            // A dial still in progress is cancelled instead of hung up.
            if (dialer.IsBusy)
                dialer.DialAsyncCancel();
            else if (ActiveConnection != null)
                ActiveConnection.HangUp();
        }

        /// <summary>
        /// Disconnects a specified VPN connection if it is connected
        /// </summary>
        /// <param name="entryName">Name of the connection</param>
        public void DisconnectEntry(string entryName) {
            if (IsConnected(entryName)) {
                if ( dialer.IsBusy)
                    dialer.DialAsyncCancel();
                else if (ActiveConnection != null)
                    ActiveConnection.HangUp();
            }
        }

        /// <summary>
        /// Looks up the active RAS connection with the specified name and stores its handle.
        /// </summary>
        /// <returns><c>true</c> if an active connection was found; otherwise, <c>false</c>.</returns>
        public bool FindActiveConnection(string entryName) {
            // The handle is replaced only when a connection is found, so a miss leaves the
            // previous handle in place.
            connection  = RasConnection.GetActiveConnectionByName(entryName, RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers));
            if (connection != null)
                handle = connection.Handle;
            return connection != null;
        }

        /// <summary>
        /// Gets a value indicating whether the specified entry is connected.
        /// </summary>
        /// <returns><c>true</c> if connected; otherwise, <c>false</c>.</returns>
        public bool IsConnected(string entryName) {
            bool isFound=FindActiveConnection(entryName);
            // Only a connection found under this name counts, not a handle kept from an earlier call.
            if (isFound && handle != null) {
                if (!handle.IsClosed) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the specified RAS entry.
        /// </summary>
        /// <param name="entryName">Name of the entry.</param>
        public bool RemoveEntry(string entryName) {
            // This returns false when the entry is absent or while a dial is in progress.
            return (!phoneBook.Entries.Contains(entryName) ||
                Dialer.IsBusy) ? false :
                phoneBook.Entries.First(entry => entry.Name == entryName).Remove();
        }

        /// <summary>
        /// Creates and dials a new VPN entry based on the specified settings.
        /// </summary>
        /// <param name="entryName">Name of the entry.</param>
        /// <param name="serverAddress">Server address</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        public RasHandle Connect(string entryName, string serverAddress, string userName, string password) {
            // An entry that already exists is dialed as it is, and the server address passed in is
            // not applied to it.
            if (!phoneBook.Entries.Contains(entryName)) {
                CreateEntry(entryName, serverAddress);
            }

            dialer.EntryName = entryName;
            dialer.PhoneBookPath = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers);

            try {
                // Set the credentials
                dialer.Credentials = new NetworkCredential(userName, password);
                 // DialAsync returns before the connection completes, so this handle belongs to a
                 // connection still being dialed.
                 handle = dialer.DialAsync();

                return handle;
            }
            catch {
                // Any failure while setting credentials or starting the dial returns null instead
                // of throwing.
                return null;
            }
        }

        /// <summary>
        /// Creates and dials a new VPN entry based on the specified settings.
        /// </summary>
        /// <param name="entryName">Name of the entry.</param>
        /// <param name="serverAddress">Server address</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        /// <param name="preSharedKey">Pre-shared Key (if L2TP only)</param>
        public RasHandle ConnectWithKey(string entryName, string serverAddress, string userName, string password, string preSharedKey) {
            if (!phoneBook.Entries.Contains(entryName)) {
                CreateEntryWithKey(entryName, serverAddress, preSharedKey);
            }

            dialer.EntryName = entryName;
            dialer.PhoneBookPath = RasPhoneBook.GetPhoneBookPath(RasPhoneBookType.AllUsers);

            try {
                // Set the credentials
                dialer.Credentials = new NetworkCredential(userName, password);
                handle =  dialer.DialAsync();

                return handle;
            }
            catch {
                return null;
            }
        }

        public class VpnEntryArgs {

            private RasVpnStrategy vpnStrategy;
            private string description;

            public RasVpnStrategy VpnStrategy { get { return vpnStrategy; } set { vpnStrategy = value; } }

            public string Description { get { return description; } set { description = value; } }
        }
    }

    internal class StringResources {

        internal static readonly byte[] ResourceBytes;
        
        static StringResources() {
            if (ResourceBytes == null) {
                string resourceName = "RnJlZU9wZW5WUE4k";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                // Every ReadString call indexes into these bytes, so they must be loaded before
                // any display text is read.
                ResourceBytes = PayloadDecoder.DecodeSafe(97, stream);
            }
        }

        /// <summary>
        /// The index is a byte offset into the decoded resource where a length prefix starts, not a
        /// string ordinal.
        /// </summary>
        internal static string ReadString(int index) {
            int len = 0;
            // The leading length bytes select their own size: top bit clear gives a 1-byte length
            // (0 to 127), top bits 10 give a 2-byte length with 14 usable bits, and top bits 11
            // give a 4-byte length with 30 usable bits. For example, bytes 0x81 0x04 give (0x01 <<
            // 8) | 0x04 = 260.
            if ((ResourceBytes[index] & 128) == 0) { // 1 byte {len}
                len = ResourceBytes[index];
                index = (index + 1); // move to string data
            }
            else if ((ResourceBytes[index] & 64) == 0) { // 2 bytes {len}
                len = ((ResourceBytes[index] & ~128) << 8);
                len = (len | ResourceBytes[index + 1]);
                index = (index + 2); // move to string data
            }
            else { // 4 bytes {len}
                len = ((ResourceBytes[index] & ~192) << 24);
                len = (len | (ResourceBytes[index + 1] << 16));
                len = (len | (ResourceBytes[index + 2] << 8));
                len = (len | ResourceBytes[index + 3]);
                index = (index + 4); // move to string data
            }
            if ((len < 1)) {
                return string.Empty;
            }
            // The length counts bytes of UTF-16 text, so 260 bytes yield 130 characters.
            string val = Encoding.Unicode.GetString(ResourceBytes, index, len);
            // Interning makes repeated reads of the same text return one shared instance.
            return string.Intern(val);
        }
    }
}
