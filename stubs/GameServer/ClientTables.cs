// Stand-in for the game's server: the client's own tables (copied beside the program from
// Resources/GameData, see GameServer.csproj), read where a reply's price or amount is what the
// table says.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The data rows of a "#rows" table: the fields after the leading "#".</summary>
        private static List<string[]> TableRows(string file)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", file)))
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 1 && items[0] == "#")
                {
                    rows.Add(items[1..]);
                }
            }
            return rows;
        }

        /// <summary>
        /// The row of a price table (first field: the purchase number of the day) for a purchase;
        /// past the last row the last row's price holds.
        /// </summary>
        private static string[] PriceRow(string file, int purchase)
        {
            List<string[]> rows = TableRows(file);
            string[] row = rows.Find(r => int.Parse(r[0]) == purchase);
            return row ?? rows[rows.Count - 1];
        }

        /// <summary>The player's VIP row: the highest whose diamond threshold the charged diamonds reach.</summary>
        private string[] VipRow()
        {
            List<string[]> rows = TableRows("VipCfg.txt");
            string[] found = rows[0];
            foreach (string[] row in rows)
            {
                if (int.Parse(row[1]) <= Data.Info.zuanShi_charged)
                {
                    found = row;
                }
            }
            return found;
        }
    }
}
