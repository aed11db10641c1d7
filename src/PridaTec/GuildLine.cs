/*
 * Builds the guide data once from an XML resource: a table of guide nodes by id and, per weight
 * value, an ordered list of guide lines, each naming a script and its entry node ids. The
 * constructor visits each child of the root. NodeList children become NodeData with Trigger and UI
 * settings, and LineList children become LineData grouped under the list's weight. Repeated node
 * ids, or repeated script names within one weight, are logged and the first entry is kept.
 * GetNextLineData then steps through a weight's list in file order, starting from its first line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using UnityEngine;

namespace PridaTec
{
    public class GuideUIParam
    {
        public string mGuideNodePath;
        public string mGuideNodePathType;//是否需要动态赋值，在载入xml时动态赋值
        public int mArchorType;
    }
    public class NodeData
    {
        public int mID;
        public TriggerType mTriggerType;
        public string mTriggerParam;
        public string mTriggerParam2;
        public string mTriggerParam3;
        public GuideUIParam mGuideUIParam;
        /// <summary>
        /// Only logs; an invalid node is still stored by the constructor.
        /// </summary>
        public void CheckValid()
        {
            if (mTriggerType == TriggerType.None)
            {
                Debug.LogError(string.Format("引导节点{0}触发类型错误。", mID));
            }
            if (mTriggerParam == null)
            {
                Debug.LogError(string.Format("引导节点{0}触发参数错误。", mID));
            }
        }
    }
    public class LineData
    {
        public string mScriptName;
        /// <summary>
        /// Filled in the order of the comma list in the EnterNodeID attribute.
        /// </summary>
        public List<int> mEnterNodeID = new List<int>();
    }

    public class GuideLineData:Singleton<GuideLineData>
    {
        public Dictionary<int,NodeData> mAllNodeData = new Dictionary<int,NodeData>();
        public Dictionary<int/*章节ID*/,List<LineData>> mAllLineData = new Dictionary<int,List<LineData>>();
        public GuideLineData()
        {
            Stream stream = ResourceControl.ResourceManager.Open("GameData/GuideLine.xml");
            StreamReader sr = new StreamReader(stream,Encoding.UTF8);
            XmlDocument doc = new XmlDocument();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;//忽略注释处理
            // Every child of the root and of each list is cast to XmlElement, and that cast would
            // fail on a comment node; ignoring comments lets the file carry annotations.
            XmlReader reader = XmlReader.Create(sr, settings);
            doc.Load(reader);
            foreach (XmlNode xmlNode in doc.DocumentElement)
            {
                XmlElement xmlElement = (XmlElement)xmlNode;
                if ("NodeList" == xmlElement.Name)
                {
                    foreach (XmlNode node in xmlNode)
                    {
                        XmlElement element = (XmlElement)node;
                        NodeData data = new NodeData();

                        Region.GetGetAttribute(element, "ID",ref data.mID);
                        foreach (XmlNode node1 in element)
                        {
                            XmlElement element1 = (XmlElement)node1;
                            if(element1.Name.Equals("Trigger"))
                            {
                                Region.GetGetAttribute(element1, "Type",ref data.mTriggerType);
                                Region.GetGetAttribute(element1, "Param",ref data.mTriggerParam);
                                // The default is written before the Param2 read so the attribute
                                // read comes last; Param3 follows the same order.
                                if(data.mTriggerType == TriggerType.UIValid)
                                {
                                    data.mTriggerParam2 = "Close|Open";//如果检查UIActive，则赋默认值
                                }
                                Region.GetGetAttribute(element1, "Param2", ref data.mTriggerParam2);
                                if (data.mTriggerType == TriggerType.UIValid)
                                {
                                    data.mTriggerParam3 = "";//如果检查UIActive，则赋默认值
                                }
                                Region.GetGetAttribute(element1, "Param3", ref data.mTriggerParam3);
                            }
                            if(element1.Name.Equals("UI"))
                            {
                                data.mGuideUIParam = new GuideUIParam();
                                Region.GetGetAttribute(element1, "NodePath",ref data.mGuideUIParam.mGuideNodePath);
                                Region.GetGetAttribute(element1, "NodePathType",ref data.mGuideUIParam.mGuideNodePathType);
                                Region.GetGetAttribute(element1, "ArchorType", ref data.mGuideUIParam.mArchorType);
                            }
                        }
                        data.CheckValid();

                        NodeData exist;
                        if (mAllNodeData.TryGetValue(data.mID, out exist))
                        {
                            // A repeated id is logged and dropped, leaving the first node in
                            // place.
                            Debug.LogError(string.Format("NodeList中Node ID重复,重复的ID是:{0}", data.mID));
                        }
                        else
                        {
                            mAllNodeData.Add(data.mID, data);
                        }
                    }
                }
                if ("LineList" == xmlElement.Name)
                {
                    XmlElement element = (XmlElement)xmlNode;
                    // The weight starts at 1 and is then read from the attribute spelled "Weigth".
                    // Every line of this list is filed under that weight, and several LineList
                    // elements with the same weight append to one list.
                    int weight = 1;
                    Region.GetGetAttribute(element, "Weigth", ref weight);
                    foreach (XmlNode node in xmlNode)
                    {
                        XmlElement element1 = (XmlElement)node;
                        LineData data = new LineData();

                        Region.GetGetAttribute(element1, "Script", ref data.mScriptName);
                        string enterids = "";
                        Region.GetGetAttribute(element1, "EnterNodeID", ref enterids);
                        // Each comma piece must parse as an integer: "3,5,7" gives 3, 5, 7, while
                        // an empty piece, as from "" or a trailing comma, makes Convert.ToInt32
                        // throw.
                        string[] allids = enterids.Split(',');
                        for (int i = 0; i < allids.Length; i++)
                        {
                            data.mEnterNodeID.Add(Convert.ToInt32(allids[i]));
                        }
                        List<LineData> slines;
                        // A new list is created only for the line about to be added to it, so
                        // every stored list has at least one entry.
                        if (!mAllLineData.TryGetValue(weight, out slines))
                        {
                            slines = new List<LineData>();
                            mAllLineData.Add(weight, slines);
                        }
                       
                        bool exist= false;
                        for (int i = 0; i < slines.Count; i++)
                        {
                            // Names compare case-sensitively; a repeat under the same weight is
                            // logged and not added.
                            if (slines[i].mScriptName.Equals(data.mScriptName))
                            {
                                Debug.LogError(string.Format("LineList中Line Script重复,重复的Script是:{0}", data.mScriptName));
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            slines.Add(data);
                        }
                    }
                }
            }

        }
        public NodeData GetNodeData(int id)
        {
            NodeData data;
            if (mAllNodeData.TryGetValue(id,out data))
            {
                return data;
            }
            // A missing id is logged as an error, then null is returned.
            Debug.LogError(string.Format("找到不{0} NodeData", id));
            return null;
        }


        /// <summary>
        /// Returns the line with exactly this script name under the weight, or null when either the
        /// weight or the name is absent.
        /// </summary>
        public LineData GetLineData(int weight,string executescriptName)
        {
            List<LineData> slines;
            if (mAllLineData.TryGetValue(weight, out slines))
            {
                for (int i = 0; i < slines.Count; i++)
                {
                    if (executescriptName.Equals(slines[i].mScriptName))
                    {
                        return slines[i];
                    }
                }
                return null;
            }
            return null;
        }
        //weight为 GuanKa章节ID,根据上个已经执行的剧本ID决定下一个要执行的剧本
        public LineData GetNextLineData(int weight, string executedscriptName)
        {
            List<LineData> slines;
            if (mAllLineData.TryGetValue(weight, out slines))
            {
                for (int i = 0; i < slines.Count; i++)
                {
                    if (executedscriptName.Equals(slines[i].mScriptName))
                    {
                        // For lines [A, B, C]: after A this returns B, and after C it returns
                        // null, which ends the sequence.
                        if(i<slines.Count-1)
                        {
                            return slines[i + 1];
                        }
                        else
                        {
                            return null;
                        }
                        
                    }
                }

                // A name not in the list restarts at the first line; the list cannot be empty
                // here, as it always gets a line when created.
                return slines[0];
            }
            return null;
        }
    }
}
