// Stand-in for NGUI (customised): UILabelStrTable, the switch and the lookup through which labels
// show string-table text. The game hands in its lookup (key, table file -> text) at start, since
// this part cannot see the game's code, and turns the switch off when it quits.
using System;

public static class UILabelStrTable
{
    public static bool mIsUILabelStrTableEnable;

    public static Func<string, string, string> getStr;
}
