// Stand-in for the product's VPNInstaller.exe, which installs OpenVPN and its network adapter.
// A driver installer is not rebuilt here: it prints the verb it was given and exits 0.
using System;

namespace VPNInstaller
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            Console.WriteLine(string.Join(" ", args));
            return 0;
        }
    }
}
