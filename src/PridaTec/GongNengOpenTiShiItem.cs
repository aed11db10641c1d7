/*
 * Holds an icon atlas name, a sprite name, a text string and a TiShiType for one item. The
 * constructor copies all four, and the type defaults to Common.
 */
namespace PridaTec
{
    class GongNengOpenTiShiItem
    {
		public string GongNengAtlasName;
		public string GongNengSpriteName;
		public string StrInfo;
		public TiShiType Type;

		public GongNengOpenTiShiItem(string atlasName, string spriteName, string info, TiShiType type = TiShiType.Common)
        {
            GongNengAtlasName = atlasName;
            GongNengSpriteName = spriteName;
            StrInfo = info;
			Type = type;
        }
    }
}
