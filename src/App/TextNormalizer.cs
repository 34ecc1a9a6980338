namespace App
{
    internal static class TextNormalizer
    {
        /// <summary>
        /// Writes every line break (\r\n, \r or \n) of the text as lineBreak.
        /// </summary>
        internal static string NormalizeLineBreaks(string text, string lineBreak)
        {
            return text.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\n", lineBreak);
        }
    }
}
