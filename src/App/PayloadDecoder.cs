namespace App
{
    internal static class PayloadDecoder
    {
        // The hidden string table stays hidden by the project's rule, so nothing is decoded here.
        internal static byte[] DecodeSafe(int key, System.IO.Stream stream)
        {
            return new byte[0];
        }
    }
}
