using System.Collections.Generic;
using App;

namespace cyvaNo.VPNClient
{
    public class DrogonVPN : Persian
    {
        /// <summary>
        /// Static fields, so one value is shared by every DrogonVPN window.
        /// </summary>
        internal static List<VpnGateClient.ServerInfo> datalist;
        internal static bool IAmClosing;
    }
}
