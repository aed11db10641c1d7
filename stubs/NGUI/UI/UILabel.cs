// Stand-in for NGUI: UILabel, a widget that shows text. It keeps the text and its look as set; no
// font is loaded, so the printed size is an estimate (each visible character one font size wide).
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [SerializeField] string mText = "";

    public int fontSize = 16;
    public int spacingX;
    public int spacingY;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public Overflow overflowMethod = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    // All of the text fits: there is no font to wrap or clamp it with.
    public string processedText
    {
        get { return mText; }
    }

    public Vector2 printedSize
    {
        get
        {
            if (mText.Length == 0)
            {
                return Vector2.zero;
            }
            string[] lines = NGUIText.StripSymbols(mText).Split('\n');
            int longest = 0;
            for (int i = 0; i < lines.Length; ++i)
            {
                longest = Mathf.Max(longest, lines[i].Length);
            }
            return new Vector2(longest * (fontSize + spacingX), lines.Length * (fontSize + spacingY));
        }
    }

    // No glyphs are laid out, so no link is ever under a point.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        return null;
    }
}
