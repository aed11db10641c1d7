/*
 * Tracks one guide line's progress for a given weight, with line data, entry nodes and next line
 * all looked up through the GuideLineData singleton. The per-node lists are read in parallel
 * through mCurNodeIndex, and -1 means the line is waiting on its entry nodes rather than stepping
 * through nodes. NodeFinish uploads progress through GuideLineManager, runs the node's end script,
 * then advances the index or calls MoveNext. MoveNext wipes all per-node state and loads the line
 * that follows, and FinishState turns true once no line data comes back.
 */
using NetProto;
using System.Collections.Generic;
using System;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    //***********指引线内部包含掉落点数数据***********
    public class GuideLine
    {
        /// <summary>
        /// Passed to every GuideLineData lookup and to the upload, so it picks which sequence of
        /// lines this object walks.
        /// </summary>
        public int mWeight = 1;                                                 //指引线权重
        /// <summary>
        /// Once true, a successful NodeFinish no longer uploads for this line until MoveNext resets
        /// it; a failed node (state false) uploads regardless of this flag.
        /// </summary>
        public bool mCurGuideLineSycFinish = false;                             //当前指引线是否已完成进度同步
        public LineData mCurLineData;                                           //当前指引线内容
        /// <summary>
        /// Trigger types of these nodes are what GetCurTriggerType reports while mCurNodeIndex is
        /// -1.
        /// </summary>
        public List<NodeData> mCurEnterNode = new List<NodeData>();             //当前指引线进入点
        /// <summary>
        /// This list and the lists down to mEndScript are indexed by the same mCurNodeIndex, so
        /// each must hold at least mCurNodeIndex + 1 entries whenever a getter runs.
        /// </summary>
        public List<NodeData> mCurLineNode = new List<NodeData>();              //当前指引线节点点
        public List<string> mCurLineDescribe = new List<string>();              //当前指引线节点文字说明
        public List<bool> mViewBeiJing = new List<bool>();                      //当前指引线节点是否选中(背景加阴影，使其具有选中效果)
        public List<bool> mBeiJingCollider = new List<bool>();                  //背景点击碰撞
        public List<bool> mBeiJingColliderOnClick = new List<bool>();           //背景点击碰撞之后是否自动隐藏背景(否则必须下一个节点指引线成功时隐藏)
        public List<float> mKillBeiJingColliderOnClickTime = new List<float>(); //如果背景点击碰撞之前，需要自动隐藏背景。该参数代表隐藏时间
        public List<bool> mOperaWhenBreakedByOtherUI = new List<bool>();        //玩家强制关闭当前指引线UI，当指引线再次出现时，是否能够操作
        public List<string> mSoundName = new List<string>();                    //节点配音
        public List<string> mBeginScript = new List<string>();                  //节点开始执行脚本
        public List<string> mEndScript = new List<string>();                    //节点结束执行脚本
        public int mCurNodeIndex = -1;                                          //-1 当前执行到了指引点最末尾，>=0 表示指引中
        /// <summary>
        /// NodeFinish compares this with the current node's mID to decide whether this node's
        /// completion must be uploaded.
        /// </summary>
        public int mNodeFinishIndex = 0;                                                    //某一个节点成功时服务器返回
        /// <summary>
        /// When true, NodeFinish never uploads, and finishing the last node reloads the same script
        /// instead of moving to the next line.
        /// </summary>
        public bool mNeverFinish = false;                           //指引线永远不会完成                  
        public string mGuideTriggerUILogicName = null;                 //指引线显示时需该UI已显示

        //***********根据权重获得全新指引线数据***********
        public GuideLine(int weight, string executeScriptName)
        {
            mWeight = weight;

            // A non-null name loads that exact line; the null path of GetCurGuideLineInfo is only
            // used later by MoveNext.
            GetCurGuideLineInfo(executeScriptName);
        }

        //***********获取当前指引线信息***********
        private void GetCurGuideLineInfo(string executeScriptName = null)
        {
            // The null branch asks for the line after the current one by its mScriptName, so it
            // needs mCurLineData to still hold the old line; MoveNext relies on calling this
            // before anything clears it.
            if (executeScriptName != null)
            {
                mCurLineData = Singleton<GuideLineData>.GetSingleton().GetLineData(mWeight, executeScriptName);
            }
            else
            {
                mCurLineData = Singleton<GuideLineData>.GetSingleton().GetNextLineData(mWeight, mCurLineData.mScriptName);
            }
            // A null result leaves mCurEnterNode empty and makes FinishState report true.
            if (mCurLineData != null)
            {
                for (int i = 0; i < mCurLineData.mEnterNodeID.Count; i++)
                {
                    mCurEnterNode.Add(Singleton<GuideLineData>.GetSingleton().GetNodeData(mCurLineData.mEnterNodeID[i]));
                }
            }
        }

        //***********获得当前节点数据***********
        public NodeData GetCurNodeData()
        {
            // With mCurNodeIndex at -1 the list indexer throws, so callers check LineGuiding
            // first; the getters below share this rule.
            return mCurLineNode[mCurNodeIndex];
        }

        //***********获取节点文字说明***********
        public string GetCurNodeDescribe()
        {
            return mCurLineDescribe[mCurNodeIndex];
        }

        //***********获得当前节点背景选中效果***********
        public bool GetViewBeiJing()
        {
            return mViewBeiJing[mCurNodeIndex];
        }

        //***********获得当前节点背景碰撞***********
        public bool GetBeiJingCollider()
        {
            return mBeiJingCollider[mCurNodeIndex];
        }

        //***********获得当前节点背景点击碰撞之后自动隐藏***********
        public bool GetBeiJingColliderOnClick()
        {
            return mBeiJingColliderOnClick[mCurNodeIndex];
        }

        //***********获得当前节点背景点击碰撞自动隐藏时间**********
        public float GetKillBeiJingColliderOnClickTime()
        {
            return mKillBeiJingColliderOnClickTime[mCurNodeIndex];
        }

        //***********强制关闭背景之后需要强制指引，是否能进行操作***********
        public bool GetOperaWhenBreakedByOtherUI()
        {
            return mOperaWhenBreakedByOtherUI[mCurNodeIndex];
        }

        //***********获得当前节点播放音频***********
        public string GetSoundName()
        {
            return mSoundName[mCurNodeIndex];
        }
        
        //***********节点开始执行脚本***********
        public string GetBeginScript()
        {
            return mBeginScript[mCurNodeIndex];
        }

        //***********节点结束执行脚本***********
        public string GetEndScript()
        {
            return mEndScript[mCurNodeIndex];
        }

        //***********获取当前节点进度类型***********
        public List<TriggerType> GetCurTriggerType()
        {
            List<TriggerType> resultLst = new List<TriggerType>();
            // Example: before the line starts with two entry nodes the list holds both of their
            // trigger types; once guiding it holds only the current node's type.
            if (-1 == mCurNodeIndex)
            {
                for(int i = 0; i < mCurEnterNode.Count;i++)
                {
                    resultLst.Add(mCurEnterNode[i].mTriggerType);
                }
            }
            else
            {
                resultLst.Add(GetCurNodeData().mTriggerType);
            }
            return resultLst;
        }

        public bool FinishState
        {
            get { return mCurLineData == null; }
        }

        public bool LineGuiding
        {
            get { return mCurNodeIndex >= 0; }
        }

        //***********当前节点指引进度信息完成***********
        public void NodeFinish(bool state)
        {
            // Groups as ((id match or last node) and not yet synced) or failed. Example: on the
            // last of three nodes with mCurGuideLineSycFinish false the upload runs; a failed node
            // uploads even if already synced. mNeverFinish only suppresses the upload itself.
            if (((mNodeFinishIndex == GetCurNodeData().mID) || (mCurNodeIndex == mCurLineNode.Count - 1)) && !mCurGuideLineSycFinish || !state)
            {
                if (!mNeverFinish)
                {
                    //*****向服务器上传我的指引进度(首次指引完成的时候，先通知上传，然后MoveNext，下次上传信息包含的是该指引已经完成)***********
                    UpLoad();
                }
                mCurGuideLineSycFinish = true;
            }

            //执行脚本 
            string end = GetEndScript();
            if (end != null)
            {
                Dictionary<string, object> paraDic = new Dictionary<string, object>();
                API_HoldLuaFunctionManager.Call(end, paraDic);
            }
            
            //当前的指引点已经结束
            if (state)
            {
                // Example: three nodes and index 2 becomes 3, which is not below Count, so the
                // line is closed and the next one is loaded.
                mCurNodeIndex++;
                if (mCurNodeIndex >= mCurLineNode.Count)
                {
                    // Passing the current script name reloads the same line, which is how
                    // mNeverFinish lines repeat.
                    MoveNext(mNeverFinish ? mCurLineData.mScriptName : null);
                }
            }
            else
            {
                // A failed node abandons the rest of this line and jumps to the next one.
                MoveNext(null);
            }
        }

        public void UpLoad()
        {
            // Needs mCurLineData non-null; it sends the weight plus the script name of the line
            // being finished.
            Singleton<GuideLineManager>.GetSingleton().UpLoad(mWeight, mCurLineData.mScriptName);
            Singleton<GuideLineManager>.GetSingleton().Log(string.Format("{0}_UpLoad", mCurLineData.mScriptName));
        }

        //***********关闭当前指引并指引下一条***********
        public void MoveNext(string executeScriptName = null)
        {
            // Entry nodes are appended by GetCurGuideLineInfo, so every list must be emptied first
            // or old nodes would remain alongside the new line's.
            mCurEnterNode.Clear();
            mCurLineNode.Clear();
            mCurLineDescribe.Clear();
            mViewBeiJing.Clear();
            mBeiJingCollider.Clear();
            mBeiJingColliderOnClick.Clear();
            mKillBeiJingColliderOnClickTime.Clear();
            mOperaWhenBreakedByOtherUI.Clear();
            mSoundName.Clear();
            mBeginScript.Clear();
            mEndScript.Clear();
            // Resetting to -1 puts the new line back into the entry-node phase used by
            // GetCurTriggerType and LineGuiding.
            mCurNodeIndex = -1;
            mCurGuideLineSycFinish = false;
            mGuideTriggerUILogicName = null;
            GetCurGuideLineInfo(executeScriptName);
        }
    }
}
