using System;
using System.Text;

namespace App
{
    internal static class ConfigDecoder
    {
        /// <summary>
        /// Decodes the OpenVPN_ConfigData_Base64 field of the server CSV into the config text.
        /// </summary>
        internal static string Decode(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
