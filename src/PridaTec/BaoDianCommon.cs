/*
 * Loads one localized XML string table into a title and per-page lists of entries. LoadInfo builds
 * the path from StrTable.mLanguage and fileName and returns early if the resource is absent.
 * Otherwise it reads the root "Type" node, stores the text of "{SysName}_Name" in mTypeName, and
 * turns each child of "{SysName}_Pages" into a list of BaoDianCommonInfo. Each list is keyed by
 * the page's position.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace PridaTec
{
    /// <summary>
    /// One entry on a page, read from the attributes of one XML element.
    /// </summary>
    public class BaoDianCommonInfo
    {
        public int ShuXingType;
        public int XiangSu;
        public string CommonInfo = "";
        public string Size = "";
    }

    public class BaoDianCommon
    {
        /// <summary>
        /// Key is the zero-based position of the page node under the "_Pages" node, so the keys run
        /// 0, 1, 2… in document order.
        /// </summary>
        public Dictionary<int, List<BaoDianCommonInfo>> mBaoDianXiangQing = new Dictionary<int, List<BaoDianCommonInfo>>();

        public int ShuXingType;
        public string mTypeName = "";

        public void LoadInfo(string fileName, string SysName)
        {
            if (!ResourceControl.ResourceManager.Exist(string.Format("GameData/StringTable/{0}/{1}.xml",
                    StrTable.mLanguage, fileName)))
            {
                // A missing file leaves mTypeName and mBaoDianXiangQing as they were, with no
                // error.
                return;
            }
            var xmlDocument = new XmlDocument();
            var inputStream = new StreamReader(ResourceControl.ResourceManager.Open(string.Format("GameData/StringTable/{0}/{1}.xml",
                    StrTable.mLanguage, fileName)), Encoding.UTF8);
            xmlDocument.Load(inputStream);

            var tk = xmlDocument.SelectSingleNode("Type");

            var TypeNameNode = tk.SelectSingleNode(string.Format("{0}_Name", SysName));
            mTypeName = TypeNameNode.InnerText;
            var PagesNode = tk.SelectSingleNode(string.Format("{0}_Pages", SysName));
            // Dictionary.Add throws on an existing key, so a second LoadInfo on the same instance
            // fails at page 0.
            for (int i = 0, imax = PagesNode.ChildNodes.Count; i < imax; ++i)
            {
                var childNode = PagesNode.ChildNodes[i];
                List<BaoDianCommonInfo> mBaoDianInfo = new List<BaoDianCommonInfo>();
                for (int j = 0; j < childNode.ChildNodes.Count; ++j)
                {
                    BaoDianCommonInfo baoDian = new BaoDianCommonInfo();
                    // Every entry element must carry integer "type" and "neirong" attributes. A
                    // missing attribute or a non-integer "type" throws and stops the load
                    // part-way.
                    baoDian.ShuXingType = XmlConvert.ToInt32(childNode.ChildNodes[j].Attributes["type"].Value);
                    baoDian.CommonInfo = childNode.ChildNodes[j].Attributes["neirong"].Value;
                    // Only type 2 reads "size"; all other types keep Size as "".
                    if (baoDian.ShuXingType == 2)
                    {
                        baoDian.Size = childNode.ChildNodes[j].Attributes["size"].Value;
                    }
                    mBaoDianInfo.Add(baoDian);
                }
                mBaoDianXiangQing.Add(i, mBaoDianInfo);
            }
        }
    }

}
