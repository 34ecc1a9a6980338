// Stand-in for DotRas, the wrapper of Windows' remote access service (RAS), which NuGet does not
// serve here and whose service does not exist on these machines. It keeps phone books and
// connections in memory, with only the members that the program calls, and makes no Windows calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;

namespace DotRas
{
    public enum RasVpnStrategy { PptpOnly, L2tpOnly }

    public enum RasDeviceType { Vpn }

    public enum RasPreSharedKey { Client }

    public enum RasPhoneBookType { AllUsers }

    public enum RasConnectionState { Connected, Disconnected }

    public class RasPhoneBook
    {
        private static readonly Dictionary<string, RasEntryCollection> books = new Dictionary<string, RasEntryCollection>();

        public RasEntryCollection Entries { get; private set; } = new RasEntryCollection();

        public static string GetPhoneBookPath(RasPhoneBookType phoneBookType)
        {
            return phoneBookType + ".pbk";
        }

        /// <summary>Opens the all-users phone book, which lives as long as the process.</summary>
        public void Open()
        {
            string path = GetPhoneBookPath(RasPhoneBookType.AllUsers);
            lock (books)
            {
                if (!books.ContainsKey(path))
                    books[path] = new RasEntryCollection();
                Entries = books[path];
            }
        }
    }

    public class RasEntryCollection : Collection<RasEntry>
    {
        public bool Contains(string name)
        {
            return this.Any(entry => entry.Name == name);
        }

        protected override void InsertItem(int index, RasEntry item)
        {
            item.Owner = this;
            base.InsertItem(index, item);
        }
    }

    public class RasEntryOptions
    {
        public bool UsePreSharedKey { get; set; }
    }

    public class RasEntry
    {
        private readonly Dictionary<RasPreSharedKey, string> keys = new Dictionary<RasPreSharedKey, string>();

        internal RasEntryCollection Owner;

        public string Name { get; private set; }
        public RasEntryOptions Options { get; } = new RasEntryOptions();

        public static RasEntry CreateVpnEntry(string name, string serverAddress, RasVpnStrategy strategy, RasDevice device)
        {
            return new RasEntry { Name = name };
        }

        /// <summary>Stores a pre-shared key; only an entry that is in a phone book holds one.</summary>
        public bool UpdateCredentials(RasPreSharedKey value, string key)
        {
            if (Owner == null)
                return false;
            keys[value] = key;
            return true;
        }

        public bool Remove()
        {
            return Owner != null && Owner.Remove(this);
        }
    }

    public class RasDevice
    {
        public static RasDevice GetDeviceByName(string name, RasDeviceType deviceType)
        {
            return new RasDevice();
        }
    }

    public class RasHandle
    {
        public bool IsClosed { get; internal set; }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(RasConnectionState state)
        {
            State = state;
        }

        public RasConnectionState State { get; private set; }
    }

    public class RasConnection
    {
        internal static readonly List<RasConnection> Active = new List<RasConnection>();

        private string entryName;
        private string phoneBookPath;

        public RasHandle Handle { get; private set; }

        internal static RasConnection Open(string entryName, string phoneBookPath)
        {
            var connection = new RasConnection { entryName = entryName, phoneBookPath = phoneBookPath, Handle = new RasHandle() };
            lock (Active)
                Active.Add(connection);
            return connection;
        }

        public static RasConnection GetActiveConnectionByName(string entryName, string phoneBookPath)
        {
            lock (Active)
                return Active.FirstOrDefault(c => c.entryName == entryName && c.phoneBookPath == phoneBookPath);
        }

        public static RasConnection GetActiveConnectionByHandle(RasHandle handle)
        {
            lock (Active)
                return Active.FirstOrDefault(c => c.Handle == handle);
        }

        public void HangUp()
        {
            lock (Active)
                Active.Remove(this);
            Handle.IsClosed = true;
        }
    }

    public class RasDialer
    {
        public string EntryName { get; set; }
        public string PhoneBookPath { get; set; }
        public NetworkCredential Credentials { get; set; }
        // DialAsync finishes at once, so no dial is ever pending.
        public bool IsBusy => false;

        public event EventHandler<StateChangedEventArgs> StateChanged;

        /// <summary>Makes the active connection for EntryName at once and reports it connected.</summary>
        public RasHandle DialAsync()
        {
            RasConnection connection = RasConnection.Open(EntryName, PhoneBookPath);
            StateChanged?.Invoke(this, new StateChangedEventArgs(RasConnectionState.Connected));
            return connection.Handle;
        }

        public void DialAsyncCancel()
        {
        }
    }
}
