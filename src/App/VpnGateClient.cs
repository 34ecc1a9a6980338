/*
 * Builds lists of ServerInfo records from a VPN server listing in two ways. ScrapeServerList
 * downloads a page and copies three form field values from it. It posts them back to the same
 * address with two fixed pairs, then walks the returned table cell by cell and fills one record
 * per row. ParseServerCsv instead splits supplied text into fixed-size blocks of fields and
 * decodes an embedded OpenVPN configuration for each block. The methods share no state between
 * calls, and the selectors, keys and markers they use come from StringResources.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using HtmlAgilityPack;

namespace App
{
    internal class VpnGateClient
    {
        internal VpnGateClient()
        {
        }

        internal const string BaseUrl = "http://www.vpngate.net/en/";

        /// <summary>
        /// Callback signature for receiving a finished server list; the field below starts null.
        /// </summary>
        public delegate void ServersLoadedHandler(List<ServerInfo> data);

        private ServersLoadedHandler serversLoadedCallback = null;

        /// <summary>
        /// Callback signature for reporting progress as an integer; the field below starts null.
        /// </summary>
        public delegate void ProgressHandler(int precent);

        private ProgressHandler progressCallback = null;

        internal List<ServerInfo> ScrapeServerList()
        {
            // The GET here and the later POST use the same address, so the form values go back to
            // the page they came from.
            string page = DownloadPage(StringResources.ReadString(8676));
            // These stay empty if the form or a matching element is missing, so the post still
            // sends all three keys.
            string firstField = string.Empty;
            string secondField = string.Empty;
            string thirdField = string.Empty;
            var document = new HtmlAgilityPack.HtmlDocument();
            // Lets the parser repair badly nested tags so the XPath lookups below find the
            // expected structure.
            document.OptionFixNestedTags = true;
            document.LoadHtml(page);
            if (document.DocumentNode != null)
            {
                HtmlAgilityPack.HtmlNode form = document.DocumentNode.SelectSingleNode(StringResources.ReadString(8729));
                if (form != null)
                {
                    foreach (var node in form.SelectNodes(StringResources.ReadString(8742)))
                    {
                        string id = node.Id;
                        // Elements are matched by id and the same attribute is copied from each; a
                        // later element with a repeated id overwrites the earlier value.
                        if (id == StringResources.ReadString(8757))
                            firstField = node.Attributes[StringResources.ReadString(8856)].Value;
                        else if (id == StringResources.ReadString(8780))
                            secondField = node.Attributes[StringResources.ReadString(8856)].Value;
                        else if (id == StringResources.ReadString(8821))
                            thirdField = node.Attributes[StringResources.ReadString(8856)].Value;
                    }
                }
            }
            // The captured values are sent under the same keys that were used as ids to find them,
            // plus two constant pairs.
            NameValueCollection values = new NameValueCollection();
            values[StringResources.ReadString(8757)] = firstField;
            values[StringResources.ReadString(8780)] = secondField;
            values[StringResources.ReadString(8821)] = thirdField;
            values[StringResources.ReadString(8867)] = StringResources.ReadString(8880);
            values[StringResources.ReadString(8885)] = StringResources.ReadString(8900);
            string result = PostForm(StringResources.ReadString(8676), values);
            // Reuses the document object; LoadHtml replaces the first page with the post response.
            document.LoadHtml(result);
            // Once set this stays true, so cells before the first cell containing the start marker
            // are ignored.
            bool started = false;
            // Counts the non-empty cells taken into the current record and selects which fields
            // the next cell fills.
            int cellIndex = 0;
            var servers = new List<ServerInfo>();
            var current = new ServerInfo();
            foreach (var node in document.DocumentNode.SelectNodes(StringResources.ReadString(8941)))
            {
                if (node.Id == StringResources.ReadString(8956))
                {
                    foreach (var row in node.SelectNodes(StringResources.ReadString(8993)))
                    {
                        foreach (var cell in row.SelectNodes(StringResources.ReadString(8998)))
                        {
                            if (cell.InnerHtml.Contains(StringResources.ReadString(9073)) && !started)
                                started = true;
                            if (started)
                            {
                                // Empty cells neither fill a field nor advance cellIndex.
                                if (cell.InnerHtml == string.Empty)
                                    continue;
                                // A cell containing the row marker closes the previous record, but
                                // only if that record has taken at least one cell. For example, a
                                // marker cell followed by two more cells fills positions 0, 1 and
                                // 2, and the next marker cell saves that record and restarts at 0.
                                if (cell.InnerHtml.Contains(StringResources.ReadString(9082)) && cellIndex > 0)
                                {
                                    cellIndex = 0;
                                    servers.Add(current);
                                    current = new ServerInfo();
                                }
                                // Positions 4 to 6 and anything past 8 advance the count without
                                // storing anything.
                                switch (cellIndex)
                                {
                                    case 0:
                                        current.DetailsUrl = cell.ChildNodes[0].GetAttributeValue(StringResources.ReadString(9111), null);
                                        current.CountryName = cell.ChildNodes[2].InnerText;
                                        break;
                                    case 1:
                                        current.HostName = cell.ChildNodes[0].InnerText;
                                        current.IpAddress = cell.ChildNodes[2].InnerText;
                                        // The operator child is optional; without a fifth child
                                        // node Operator stays null.
                                        if (cell.ChildNodes.ElementAtOrDefault(4) != null)
                                            current.Operator = cell.ChildNodes[4].InnerText;
                                        break;
                                    case 2:
                                        current.Speed = cell.ChildNodes[0].InnerText;
                                        current.Uptime = cell.ChildNodes[2].InnerText;
                                        current.TotalUsers = cell.ChildNodes[4].InnerText;
                                        break;
                                    case 3:
                                        current.TrafficGbText = cell.ChildNodes[0].InnerText;
                                        current.Score = cell.ChildNodes[3].InnerText;
                                        current.TotalTraffic = cell.ChildNodes[6].InnerText;
                                        current.TrafficText = cell.ChildNodes[10].InnerText;
                                        break;
                                    case 7:
                                        current.FirstColumnText = cell.ChildNodes[0].InnerText;
                                        break;
                                    case 8:
                                        current.SummaryText = cell.ChildNodes[0].InnerText;
                                        break;
                                }
                                cellIndex++;
                            }
                        }
                    }
                }
            }
            // Saves the last record, which has no following marker cell to close it; if no cell
            // was taken the list is empty.
            if (cellIndex > 0)
                servers.Add(current);
            return servers;
        }

        internal List<ServerInfo> ParseServerCsv(string csv)
        {
            var servers = new List<ServerInfo>();
            string lineBreak = StringResources.ReadString(9118);
            // Line breaks are brought to one form before the single split below.
            csv = TextNormalizer.NormalizeLineBreaks(csv, lineBreak);
            // Every character of the resource string acts as a separator, giving one flat array in
            // which each record is read as a block of 14 fields.
            string[] fields = csv.Split(StringResources.ReadString(9155).ToCharArray());
            char separator = (char)5;
            // Starts at 14, skipping the first block; for index 14 the fields read run from 14 to
            // 28. Any conversion or index failure drops only that record through the empty catch.
            for (var index = 14; index < fields.Length; index += 14)
            {
                try
                {
                    var server = new ServerInfo();
                    server.HostName = fields[index];
                    server.Operator = fields[index + 11];
                    server.IpAddress = fields[index + 1];
                    server.Score = fields[index + 3];
                    server.CountryName = fields[index + 5];
                    server.TotalUsers = fields[index + 9];
                    server.TotalTraffic = fields[index + 10];
                    server.Uptime = fields[index + 8];
                    server.TrafficGbText = Convert.ToInt32((Convert.ToDouble(fields[index + 10]) / Convert.ToDouble(1073741824))).ToString();
                    server.TrafficGb = Convert.ToDecimal(server.TrafficGbText);
                    // Replacing the marker with char 5 and splitting on that char keeps only the
                    // text before the marker's first occurrence, which is then decoded.
                    string config = fields[index + 14].Replace(StringResources.ReadString(9158), separator.ToString());
                    config = config.Split(separator.ToString().ToCharArray())[0];
                    server.OpenVPNConfig = ConfigDecoder.Decode(config);
                    // Records whose whole-GiB text equals this resource value are left out of the
                    // result.
                    if (server.TrafficGbText != StringResources.ReadString(1986))
                    {
                        servers.Add(server);
                    }
                }
                catch { }
            }
            return servers;
        }

        private string PostForm(string url, NameValueCollection values)
        {
            // Each request gets its own WebClient, which is disposed when the call returns.
            using (var client = new WebClient())
            {
                var response = client.UploadValues(url, values);
                // Encoding.Default depends on the runtime and system settings, so non-ASCII text
                // may decode differently between machines.
                return Encoding.Default.GetString(response);
            }
        }

        private string DownloadPage(string url)
        {
            using (var client = new WebClient())
            {
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// Holds one server's details. Every value except TrafficGb and SignalLevel is kept as raw
        /// text from the page or file, without parsing.
        /// </summary>
        internal class ServerInfo
        {
            private string detailsUrl;
            private string countryName;
            private string ipAddress;
            private string hostName;
            private string operatorName;
            private string score;
            private string totalTraffic;
            private string trafficText;
            private string speed;
            private string totalUsers;
            private string trafficGbText;
            private string uptime;
            private string firstColumnText;
            private string summaryText;

            internal string DetailsUrl { get { return detailsUrl; } set { detailsUrl = value; } }
            internal string CountryName { get { return countryName; } set { countryName = value; } }
            internal string IpAddress { get { return ipAddress; } set { ipAddress = value; } }
            internal string HostName { get { return hostName; } set { hostName = value; } }
            internal string Operator { get { return operatorName; } set { operatorName = value; } }
            internal string Score { get { return score; } set { score = value; } }
            internal string TotalTraffic { get { return totalTraffic; } set { totalTraffic = value; } }
            internal string TrafficText { get { return trafficText; } set { trafficText = value; } }
            internal string Speed { get { return speed; } set { speed = value; } }
            internal string Uptime { get { return uptime; } set { uptime = value; } }
            internal string TotalUsers { get { return totalUsers; } set { totalUsers = value; } }
            internal string TrafficGbText { get { return trafficGbText; } set { trafficGbText = value; } }
            internal string FirstColumnText { get { return firstColumnText; } set { firstColumnText = value; } }
            internal string SummaryText { get { return summaryText; } set { summaryText = value; } }

            /// <summary>
            /// TrafficGb is set only by ParseServerCsv; records from ScrapeServerList keep 0.
            /// </summary>
            internal decimal TrafficGb;
            internal int SignalLevel;

            /// <summary>
            /// Keeps the config text out of debugger variable views; the property still exposes it.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            private string openVpnConfig;

            internal string OpenVPNConfig { get => openVpnConfig; set => openVpnConfig = value; }
        }
    }
}
