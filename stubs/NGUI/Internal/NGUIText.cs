// Stand-in for NGUI: NGUIText, the text helpers. Labels here are not printed, so only the markup
// handling that the game calls is done: a symbol is a bracketed colour ([rrggbb], [rrggbbaa]),
// the colour end [-], a style tag ([b], [i], [u], [s], [c], [sub], [sup] and their ends) or a link
// ([url=...], [/url]); "[[]" stands for a literal "[".
using System.Text;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }

    const string Escaped = "[[]";

    static readonly string[] sTags = { "-", "b", "/b", "i", "/i", "u", "/u", "s", "/s", "c", "/c", "sub", "/sub", "sup", "/sup", "/url" };

    // Length of the symbol that starts at index, or 0 when there is none.
    internal static int SymbolLength(string text, int index)
    {
        if (index >= text.Length || text[index] != '[')
        {
            return 0;
        }
        int close = text.IndexOf(']', index + 1);
        if (close < 0)
        {
            return 0;
        }
        string inner = text.Substring(index + 1, close - index - 1);
        if (inner.StartsWith("url="))
        {
            return close - index + 1;
        }
        if (inner.Length == 6 || inner.Length == 8)
        {
            bool hex = true;
            for (int i = 0; i < inner.Length && hex; ++i)
            {
                hex = System.Uri.IsHexDigit(inner[i]);
            }
            if (hex)
            {
                return close - index + 1;
            }
        }
        for (int i = 0; i < sTags.Length; ++i)
        {
            if (inner == sTags[i])
            {
                return close - index + 1;
            }
        }
        return 0;
    }

    // Makes every "[" literal, so text typed by a player shows as typed.
    public static string EscapeSymbols(string text)
    {
        return text == null ? null : text.Replace("[", Escaped);
    }

    // The text as a reader sees it: symbols removed, escaped brackets turned back into "[".
    public static string StripSymbols(string text)
    {
        if (text == null)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            if (string.CompareOrdinal(text, i, Escaped, 0, Escaped.Length) == 0)
            {
                sb.Append('[');
                i += Escaped.Length;
                continue;
            }
            int len = SymbolLength(text, i);
            if (len > 0)
            {
                i += len;
                continue;
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }
}
