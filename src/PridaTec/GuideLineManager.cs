/*
 * Drives the tutorial guide lines. Enter builds the active lines from the configured line data and
 * the scripts the server reports, sorted so higher weight is checked first, and Exit clears them.
 * GuideLineTrigger receives game events, closes guides whose UI has been covered, and otherwise
 * asks each candidate line's Lua script whether it can start, parsing the returned node list
 * through MatchGuideLine. A matched node is not shown at once: it is parked in the mDelay* fields
 * with a protective overlay raised, and Update opens GuideUI and plays its voice three Update
 * calls later. UpLoad and Log send messages to the server.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// At most one node is pending at a time; parking a new node overwrites mDelayGuideLine and its
    /// depth and collider settings.
    /// </summary>
    public class GuideLineManager : Singleton<GuideLineManager>
    {
        /// <summary>
        /// 引导延缓保护GameObj
        /// </summary>
        private GameObject mGuideDelayProtectedObj;

        /// <summary>
        /// 引导延缓保护GameObj存在帧数
        /// </summary>
        private int mGuideDelayProtectedObjExistFrame;

        /// <summary>
        /// 引导行是否进入
        /// </summary>
        private bool mEnter;

        /// <summary>
        /// 当前所有引导行数据
        /// </summary>
        private List<GuideLine> mGuideLines = new List<GuideLine>();

        /// <summary>
        /// 延缓激活引导
        /// </summary>
        private GuideLine mDelayGuideLine;

        /// <summary>
        /// 延缓激活引导节点其UI的深度
        /// </summary>
        private UI2DBase.DepthLevel mDelayGuideNodeDepthLevel = UI2DBase.DepthLevel.Level_2000;

        /// <summary>
        /// 延缓激活引导的背景裁剪
        /// </summary>
        private bool mDelayBeiJingCollider = true;

        /// <summary>
        /// 上一次激活引导的声音名称
        /// </summary>
        public string mLastGuideVoice = "";

        /// <summary>
        /// 延缓激活引导声音的名称
        /// </summary>
        private string mDelayDelayGuideVoice;

        /// <summary>
        /// 延缓激活引导帧数
        /// </summary>
        private int mDelayGuideFrame;


        /// <summary>
        /// Builds one text line per guide line in current list order, so after Enter the highest
        /// weight comes first.
        /// </summary>
        public void ShowGuideLineInfo()
        {
            string logInfo = "";
            for (int i = 0; i < mGuideLines.Count; i++)
            {
                logInfo += string.Format("Weight:{0} , ScriptName:{1}\n",mGuideLines[i].mWeight,mGuideLines[i].mCurLineData.mScriptName);
            }
        }

        public void Enter(List<MsgGuideExecuteScript> executeScript)
        {
            // While entered, a second Enter keeps the existing list instead of appending
            // duplicates.
            if (mEnter)
            {
                return;
            }
            // The overlay must exist under the 2D UI root; if FindChild finds nothing, reading
            // gameObject throws and mEnter stays false.
            mGuideDelayProtectedObj = Singleton<UIManager>.GetSingleton().UIRoot2D.transform.FindChild("GuideDelayProtected").gameObject;

            // Only configured lines whose weight matches a server-reported script become active.
            // Server entries with no configured weight are dropped, and the first server entry
            // wins when two share a weight.
            foreach (var item in Singleton<GuideLineData>.GetSingleton().mAllLineData)
            {
                MsgGuideExecuteScript msgGuideExecuteScript = null;
                for (int i = 0; i < executeScript.Count; i++)
                {
                    if (executeScript[i].Weight == item.Key)
                    {
                        msgGuideExecuteScript = executeScript[i];
                        break;
                    }
                }

                if (msgGuideExecuteScript != null)
                {
                    mGuideLines.Add(new GuideLine(item.Key,msgGuideExecuteScript.ScriptName));
                }
            }

            //排序 权重越大越优先
            mGuideLines.Sort((GuideLine a, GuideLine b) =>
            {
                // Descending by weight: weights 10, 30, 20 sort to 30, 20, 10. Lines with equal
                // weight have no guaranteed order because List.Sort is not stable.
                return (b.mWeight - a.mWeight);
            });

            mEnter = true;
        }

        public void Exit()
        {
            if (!mEnter)
            {
                return;
            }
            mGuideLines.Clear();
            mGuideDelayProtectedObj = null;
            mEnter = false;
        }

        /// <summary>
        /// 上传
        /// </summary>
        /// <param name="weight">上传引导行的权重</param>
        /// <param name="scriptName">上传的脚本名称</param>
        public void UpLoad(int weight,string scriptName)
        {
            // Reports a finished line: its weight and script name go out in the same message type
            // that Log uses.
            MsgGuideExecuteScript msgGuideLineInfo = new MsgGuideExecuteScript();
            msgGuideLineInfo.Weight = weight;
            msgGuideLineInfo.ScriptName = scriptName;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGuideLineFinish, msgGuideLineInfo, ENetSession.ENS_C2S);
        }

        public void Log(string log)
        {
            // Reuses the line-finish message with only desc filled, so weight and script name keep
            // their defaults.
            MsgGuideExecuteScript msgGuideLineInfo = new MsgGuideExecuteScript();
            msgGuideLineInfo.desc = log;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgGuideLineFinish, msgGuideLineInfo, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// 引导触发
        /// </summary>
        /// <param name="triggerType">触发器事件枚举</param>
        /// <param name="param">触发器参数</param>
        /// <param name="param2">触发器参数2</param>
        public void GuideLineTrigger(TriggerType triggerType,string param = "",string param2 = "")
        {
            // Triggers are ignored entirely before the main player exists or while its guide flag
            // is off.
            if (null == PlayState.mainPlayer || !PlayState.mainPlayer.mCompleteMember.mYingDaoOpen)
            {
                return;
            }

            //不符合人物条件关闭提示引导
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PromptGuideUI>().mState == UIModulesState.open && !UIValid(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PromptGuideUI>().mNonPersistenLogicMember.mCurUI))
            {
                // The prompt guide closes when a blocking full-screen UI, other than the one it
                // belongs to, is on top (see UIValid).
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PromptGuideUI>().Close(true);
            }

            // The list is sorted by weight, so the first line already guiding is the
            // highest-weight active one.
            GuideLine bestMatchGuideLine = null;

            //检测当前是否进行中的引导
            for (int i = 0; i < mGuideLines.Count; i++)
            {
                if (mGuideLines[i].LineGuiding)
                {
                    bestMatchGuideLine = mGuideLines[i];
                    break;
                }
            }

            //进行中
            if (null != bestMatchGuideLine)
            {
                // While a node is pending or GuideUI is showing, new triggers never start
                // anything; they only check whether the guide's trigger UI is still uncovered. If
                // neither holds, an active line falls through to the node trigger below.
                if (null != mDelayGuideLine || Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>().mState == UIModulesState.open)
                {
                    if (!UIValid(bestMatchGuideLine.mGuideTriggerUILogicName))
                    {
                        if (null == mDelayGuideLine)
                        {
                            // The UI was covered while the guide was open, so the last voice stops
                            // and GuideUI closes, passing the line's own setting for what to do
                            // when broken by another UI.
                            if (!mLastGuideVoice.Equals(""))
                            {
                                Singleton<SoundManager>.GetSingleton().StopSound(mLastGuideVoice, null);
                                mLastGuideVoice = "";
                            }
                            //如果引导行被别的界面打断则强制关闭即时（铁匠直接强化就是即时强化成功的）
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>().Close(false, bestMatchGuideLine.GetOperaWhenBreakedByOtherUI());
                        }
                        else
                        {
                            // The UI was covered before the pending node opened, so the pending
                            // node and its voice are dropped and Update will not open it.
                            ClearDelayGuideNode();
                            ClearDelayDelayGuideVoice();
                        }
                    }
                    return;
                }
            }

            //非进行中
            if (null == bestMatchGuideLine)
            {
                // Starting a line: the candidates are unfinished lines whose current trigger types
                // include this event.
                List<GuideLine> readyStartGuideLines = new List<GuideLine>();
                for (int i = 0; i < mGuideLines.Count; i++)
                {
                    if (!mGuideLines[i].FinishState)
                    {
                        readyStartGuideLines.Add(mGuideLines[i]);
                    }
                }

                List<GuideLine> triggerMatchingGuideLines = new List<GuideLine>();
                for (int i = 0; i < readyStartGuideLines.Count; i++)
                {
                    //玩家未完成
                    List<TriggerType> triggerTypes = readyStartGuideLines[i].GetCurTriggerType();
                    for (int j = 0; j < triggerTypes.Count; j++)
                    {
                        if (triggerTypes[j] == triggerType)
                        {
                            triggerMatchingGuideLines.Add(readyStartGuideLines[i]);
                            break;
                        }
                    }
                }

                if (triggerMatchingGuideLines.Count > 0)
                {
                    // The LineValid helpers run the Lua scripts and let MatchGuideLine load nodes
                    // into the first line that accepts. Trigger types not listed here start
                    // nothing.
                    switch (triggerType)
                    {
                        case TriggerType.UIValid:
                            List<UI2DBase> validUIs = UIValidTrigger_ValidUI();
                            UIValidTrigger_LineValid(validUIs, triggerMatchingGuideLines, param, param2);
                            break;
                        case TriggerType.NewFunOpen:
                        case TriggerType.ZhaoChaWanFaTiShi:
                        case TriggerType.PVPFailTiShi:
                        case TriggerType.ChouQuWanFa:
                            NormalOpenTrigger_LineValid(triggerMatchingGuideLines, triggerType);
                            break;
                    }

                    // A line accepted above is now picked as the one to trigger, so a new line can
                    // park its first node in the same call.
                    for (int i = 0; i < triggerMatchingGuideLines.Count; i++)
                    {
                        if (triggerMatchingGuideLines[i].LineGuiding)
                        {
                            bestMatchGuideLine = triggerMatchingGuideLines[i];
                            break;
                        }
                    }
                }
            }

            //触发引导
            if (null != bestMatchGuideLine)
            {
                switch (triggerType)
                {
                    case TriggerType.UIValid:
                        // For UI events a node is parked only if its trigger UI is among the
                        // current valid UIs; other events only need the node's trigger type to
                        // match.
                        UIValidTrigger_NodeValid(UIValidTrigger_ValidUI(), bestMatchGuideLine, param, param2);
                        break;
                    case TriggerType.NewFunOpen:
                    case TriggerType.ZhaoChaWanFaTiShi:
                    case TriggerType.PVPFailTiShi:
                    case TriggerType.ChouQuWanFa:
                        NormalOpenTrigger_NodeValid(bestMatchGuideLine, triggerType, param);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 检查界面是否符合自动关闭条件（该界面或者锁定界面的父界面打开）
        /// </summary>
        /// <param name="UILogicName"></param>
        /// <returns></returns>
        private bool UIValid(string UILogicName)
        {
            // Returns true when nothing blocks UILogicName. Because UIValidTrigger_ValidUI stops
            // at the first full-screen-kill UI, at most one entry can pass the filters below, so
            // the result depends on whether that blocker is absent, a guide UI, or the named UI
            // itself.
            List<UI2DBase> validUIs = UIValidTrigger_ValidUI();
            List<UI2DBase> unlockUIs = new List<UI2DBase>();

            //除去引导UI和锁定的UI
            for (int i = 0; i < validUIs.Count; i++)
            {
                if (null == validUIs[i].GameObject)
                {
                    continue;
                }

                // Only UIs with a GreyBackScreenControl whose mFullScreenKillEvent is set count as
                // blockers; all others are skipped.
                GreyBackScreenControl tempGreyBackScreenControl = validUIs[i].GameObject.GetComponent<GreyBackScreenControl>();
                if (null == tempGreyBackScreenControl)
                {
                    continue;
                }

                if (null != tempGreyBackScreenControl && null == tempGreyBackScreenControl.mFullScreenKillEvent)
                {
                    continue;
                }

                // A guide UI, or the UI named by UILogicName, never counts as blocking.
                if (true == validUIs[i].LogicUIName.Contains(GuideManager.ExcludeKeyName) || true == validUIs[i].LogicUIName.Equals(UILogicName))
                {
                    continue;
                }

                unlockUIs.Add(validUIs[i]);
            }

            //除去顶层界面
            List<UI2DBase> validUnlockUIs = new List<UI2DBase>();
            // For the name Top, only a blocker with depth type 3 or above counts. For example, a
            // blocker of type Normal (2) is ignored and the method returns true.
            if (UILogicName.Equals("Top"))
            {
                for (int i = 0; i < unlockUIs.Count; i++)
                {
                    //FixedBg = 1
                    //Normal = 2
                    //Top = 3
                    if ((int)unlockUIs[i].mDepthType >= 3)
                    {
                        validUnlockUIs.Add(unlockUIs[i]);
                    }
                }
            }
            else
            {
                validUnlockUIs = unlockUIs;
            }

            if (validUnlockUIs.Count == 0)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 界面可用器
        /// 检索当前所有显示中的界面中可能插入的界面（界面高亮下才能插入哦，不管你是不是十八界，就算是十八界，下面则界面全部不可点击之）
        /// </summary>
        /// <returns>界面列表</returns>
        private List<UI2DBase> UIValidTrigger_ValidUI()
        {
            List<UI2DBase> allValidUI2DBase = new List<UI2DBase>();
            // Walks the shown UI list from its end toward the start and stops after the first UI
            // with a full-screen kill event, which is itself included. With the list A, B(kill), C
            // the result is C, B, and A is left out.
            for (int i = UI2DBase.mAllShowUI2DBase.Count - 1; i >= 0; i--)
            {
                // Guide UIs, destroyed UIs and inactive UIs never enter the result and never stop
                // the walk.
                if (UI2DBase.mAllShowUI2DBase[i].LogicUIName.Contains(GuideManager.ExcludeKeyName))
                {
                    continue;
                }

                if (null == UI2DBase.mAllShowUI2DBase[i].GameObject)
                {
                    continue;
                }

                if (!UI2DBase.mAllShowUI2DBase[i].GameObject.activeSelf)
                {
                    continue;
                }

                allValidUI2DBase.Add(UI2DBase.mAllShowUI2DBase[i]);

                GreyBackScreenControl tempGreyBackScreenControl = UI2DBase.mAllShowUI2DBase[i].GameObject.GetComponent<GreyBackScreenControl>();
                if (null != tempGreyBackScreenControl && null != tempGreyBackScreenControl.mFullScreenKillEvent)
                {
                    break;
                }
            }

            return allValidUI2DBase;
        }

        /// <summary>
        /// 界面可用触发器
        /// 检索当前所有显示中的界面的节点中是否符合引导触发要求
        /// </summary>
        /// <param name="allValidUI2DBase">所有同意触发界面</param>
        /// <param name="lines">所有引导行</param>
        /// <param name="param">参数</param>
        /// <param name="param2">参数2</param>
        private void UIValidTrigger_LineValid(List<UI2DBase> allValidUI2DBase, List<GuideLine> lines, string param, string param2)
        {
            // count is fixed on entry; j only advances when the current line was not just
            // completed.
            int count = lines.Count;
            int j = 0;
            while (j < count)
            {
                GuideLine guideLine = lines[j];
                bool bGuideLineMatch = false;
                for (int k = 0; k < allValidUI2DBase.Count; k++)
                {
                    bool nodeMatch = false;
                    Dictionary<string, object> result = null;
                    for (int l = 0; l < guideLine.mCurEnterNode.Count; l++)
                    {
                        NodeData tempNodeData = guideLine.mCurEnterNode[l];
                        // A node matches a UI when it is a UIValid node, names that UI, and its
                        // second param contains the event's param. With param at its empty
                        // default, any second param matches.
                        if (TriggerType.UIValid == tempNodeData.mTriggerType
                            && tempNodeData.mTriggerParam.Equals(allValidUI2DBase[k].LogicUIName)
                            && tempNodeData.mTriggerParam2.Contains(param))
                        {
                            // A non-empty third param acts as an exclusion: the node is skipped
                            // when it equals param2.
                            if (false == tempNodeData.mTriggerParam3.Equals("")
                                && true == tempNodeData.mTriggerParam3.Equals(param2))
                            {
                                continue;
                            }

                            Dictionary<string, object> localData = new Dictionary<string, object>();
                            localData["ID"] = tempNodeData.mID;
                            // The line's Lua script is asked about this node ID and must return a
                            // table with CanGuide; the whole table is kept for MatchGuideLine.
                            result = API_HoldLuaFunctionManager.Call(guideLine.mCurLineData.mScriptName, localData);
                            nodeMatch = Convert.ToBoolean(result["CanGuide"]);

                            if (nodeMatch)
                            {
                                break;
                            }
                        }
                    }

                    if (nodeMatch)
                    {
                        // If MatchGuideLine returns true, the line now has nodes and the search
                        // ends. If it returns false, the UI loop stops; a just-completed line
                        // (needContine set) is examined again after its MoveNext, otherwise the
                        // next line is tried.
                        if (!MatchGuideLine(guideLine, result, ref bGuideLineMatch))
                        {
                            break;
                        }
                        return;
                    }
                }

                if (!bGuideLineMatch)
                {
                    j++;
                }
            }
        }

        /// <summary>
        /// 正常打开触发器
        /// 检索进入的引导行中是否符合引导触发要求
        /// </summary>
        /// <param name="lines">所有引导行</param>
        /// <param name="type">要捕获的类型</param>
        private void NormalOpenTrigger_LineValid(List<GuideLine> lines, TriggerType type)
        {
            // A line whose script declines, or whose node list comes back empty, simply passes to
            // the next line.
            bool bGuideLineMatch = false;

            for (int i = 0; i < lines.Count; i++)
            {
                GuideLine guideLine = lines[i];
                bool nodeMatch = false;
                Dictionary<string, object> result = null;
                for (int j = 0; j < guideLine.mCurEnterNode.Count; j++)
                {
                    if (type == guideLine.mCurEnterNode[j].mTriggerType)
                    {
                        // The script gets no arguments here, unlike the UI path, which passes the
                        // node ID; a node of the wanted type only decides whether the script is
                        // called.
                        result = API_HoldLuaFunctionManager.Call(guideLine.mCurLineData.mScriptName, null);
                        nodeMatch = Convert.ToBoolean(result["CanGuide"]);
                        if (nodeMatch)
                        {
                            break;
                        }
                    }
                }

                if (nodeMatch)
                {
                    if (MatchGuideLine(guideLine, result, ref bGuideLineMatch))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 看看是不是符合引导要求
        /// </summary>
        /// <param name="curGuideLine"></param>
        /// <param name="result"></param>
        /// <param name="needContine"></param>
        /// <returns></returns>
        private bool MatchGuideLine(GuideLine curGuideLine, Dictionary<string, object> result, ref bool needContine)
        {
            // needContine tells the caller that the line has just been completed and should be
            // examined again.
            needContine = false;

            object nodes;
            // Without NodeList an error is logged and nodes stays null, which Convert.ToString
            // turns into an empty string, so the line is handled as having no nodes.
            if (false == result.TryGetValue("NodeList", out nodes))
            {
                UnityEngine.Debug.LogError(string.Format("返回结构没有NodeList，引导权重 : {0}, ScriptName : {1}",curGuideLine.mWeight,curGuideLine.mCurLineData.mScriptName));
            }

            string nodeLi = Convert.ToString(nodes);

            object neverFinish;
            // NeverFinish is only overwritten when present; otherwise the line keeps its earlier
            // value.
            if (true == result.TryGetValue("NeverFinish", out neverFinish))
            {
                curGuideLine.mNeverFinish = Convert.ToBoolean(neverFinish);
            }
            
            // NodeList holds '|'-separated entries, each
            // id_describe[_viewBg[_collider[_colliderClick[_killTime[_breakAction]]]]], optionally
            // followed by &sound and &begin_end, with nil meaning none. For 12_Tap_0&v1&nil_Fin:
            // node 12, describe Tap, view background false, collider true, collider click false,
            // time 0, break action true, sound v1, no begin script, end script Fin.
            string[] nodeList = nodeLi.Split('|');
            if (0 == nodeList.Length || (nodeList.Length > 0 && nodeList[0].Equals("")))
            {
                // An empty list ends the current step. A normal line reports completion and
                // advances with null; a NeverFinish line advances with its script name and is not
                // flagged for another pass.
                needContine = !curGuideLine.mNeverFinish;

                if (!curGuideLine.mNeverFinish)
                {
                    curGuideLine.UpLoad();
                }

                curGuideLine.MoveNext(curGuideLine.mNeverFinish ? curGuideLine.mCurLineData.mScriptName : null);
                return false;
            }

            object finishNode;
            for (int i = 0; i < nodeList.Length; i++)
            {
                if (true == nodeList[i].Equals(""))
                {
                    continue;
                }

                // Every entry appends exactly one value to each per-node list, so the same index
                // in mCurLineNode, mCurLineDescribe and the flag, sound and script lists describes
                // the same node.
                string[] subState = nodeList[i].Split('&');
                string[] subStateParam = subState[0].Split('_');
                // The id must parse as an integer and must be followed by '_' and a description;
                // otherwise Convert.ToInt32 or the array index throws.
                int nodeID = Convert.ToInt32(subStateParam[0]);
                curGuideLine.mCurLineNode.Add(Singleton<GuideLineData>.GetSingleton().GetNodeData(nodeID));

                curGuideLine.mCurLineDescribe.Add(subStateParam[1]);

                //3
                if (subStateParam.Length >= 3)
                {
                    // Flags are true only for the text 1. Any other integer gives false, and
                    // non-numeric text throws.
                    curGuideLine.mViewBeiJing.Add(1 == Convert.ToInt32(subStateParam[2]));
                }
                else
                {
                    curGuideLine.mViewBeiJing.Add(true);
                }

                //4
                if (subStateParam.Length >= 4)
                {
                    curGuideLine.mBeiJingCollider.Add(1 == Convert.ToInt32(subStateParam[3]));
                }
                else
                {
                    curGuideLine.mBeiJingCollider.Add(true);
                }

                //5
                if (subStateParam.Length >= 5)
                {
                    curGuideLine.mBeiJingColliderOnClick.Add(1 == Convert.ToInt32(subStateParam[4]));
                }
                else
                {
                    curGuideLine.mBeiJingColliderOnClick.Add(false);
                }

                //6
                if (subStateParam.Length >= 6)
                {
                    curGuideLine.mKillBeiJingColliderOnClickTime.Add(Convert.ToSingle(subStateParam[5]));
                }
                else
                {
                    curGuideLine.mKillBeiJingColliderOnClickTime.Add(0.0f);
                }

                //7
                if (subStateParam.Length >= 7)
                {
                    curGuideLine.mOperaWhenBreakedByOtherUI.Add( 1 == Convert.ToInt32(subStateParam[6]));
                }
                else
                {
                    curGuideLine.mOperaWhenBreakedByOtherUI.Add(true);
                }

                // The sound is the second '&' part; nil or a missing part stores null.
                if (subState.Length >= 2)
                {
                    if (false == subState[1].Equals("nil"))
                    {
                        curGuideLine.mSoundName.Add(subState[1]);
                    }
                    else
                    {
                        curGuideLine.mSoundName.Add(null);
                    }
                }
                else
                {
                    curGuideLine.mSoundName.Add(null);
                }

                if (subState.Length >= 3)
                {
                    // The third part is split on '_' into begin and end script names; nil or an
                    // absent end part stores null.
                    subStateParam = subState[2].Split('_');
                    if (false == subStateParam[0].Equals("nil"))
                    {
                        curGuideLine.mBeginScript.Add(subStateParam[0]);
                    }
                    else
                    {
                        curGuideLine.mBeginScript.Add(null);
                    }

                    if (subStateParam.Length > 1 && false == subStateParam[1].Equals("nil"))
                    {
                        curGuideLine.mEndScript.Add(subStateParam[1]);
                    }
                    else
                    {
                        curGuideLine.mEndScript.Add(null);
                    }
                }
                else
                {
                    curGuideLine.mBeginScript.Add(null);
                    curGuideLine.mEndScript.Add(null);
                }
            }

            // FinishNode must parse as an int; otherwise an error is logged and mNodeFinishIndex
            // keeps its previous value.
            if (result.TryGetValue("FinishNode", out finishNode))
            {
                int temp;
                if (int.TryParse(Convert.ToString(finishNode), out temp))
                {
                    curGuideLine.mNodeFinishIndex = temp;
                }
                else
                {
                    Debug.LogError("FinishNode值配置错误，或是填写为NULL");
                }
            }
            else
            {
                Debug.LogError("没有FinishNode");
            }

            // The line restarts from its first parsed node.
            curGuideLine.mCurNodeIndex = 0;

            return true;
        }

        /// <summary>
        /// 激活节点如果符合
        /// </summary>
        /// <param name="allValidUI2DBase">界面列表</param>
        /// <param name="guideLine">引导行</param>
        /// <param name="param">参数</param>
        /// <param name="param2">参数2</param>
        private void UIValidTrigger_NodeValid(List<UI2DBase> allValidUI2DBase, GuideLine guideLine, string param, string param2)
        {
            // Only the first valid UI that matches the line's current node is used, and the node
            // is parked for Update rather than opened.
            for (int i = 0; i < allValidUI2DBase.Count; i++)
            {
                //Step1 如果已经完成
                if (guideLine.mCurNodeIndex < 0)
                {
                    break;
                }

                //Step2 符合先置符合UI列表中界面
                NodeData curNodeData = guideLine.GetCurNodeData();
                if (TriggerType.UIValid == curNodeData.mTriggerType
                    && curNodeData.mTriggerParam.Equals(allValidUI2DBase[i].LogicUIName)
                    && curNodeData.mTriggerParam2.Contains(param))
                {
                    if (false == curNodeData.mTriggerParam3.Equals("") && true == curNodeData.mTriggerParam3.Equals(param2))
                    {
                        continue;
                    }

                    //Step3 符合设置完成则直接故事之
                    guideLine.mGuideTriggerUILogicName = allValidUI2DBase[i].LogicUIName;
                    GuideUI guideUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>();
                    // Any open guide closes first, and the line's NodeFinish is stored as
                    // GuideUI's mGuideFinish.
                    guideUI.Close(true, false);
                    guideUI.mGuideFinish = new GuideFinish(guideLine.NodeFinish);
                    // The protective overlay is shown and its frame count restarted; Update hides
                    // it after three calls.
                    mGuideDelayProtectedObj.SetActive(true);
                    mGuideDelayProtectedObjExistFrame = 0;
                    this.mDelayGuideLine = guideLine;
                    // The node will open at the depth of the UI that triggered it.
                    this.mDelayGuideNodeDepthLevel = allValidUI2DBase[i].mDepthType;
                    this.mDelayBeiJingCollider = guideLine.GetBeiJingCollider();

                    break;
                }
            }
        }

        private void NormalOpenTrigger_NodeValid(GuideLine guideLine,TriggerType type,string param)
        {
            //Step1 如果已经完成
            if (guideLine.mCurNodeIndex < 0)
            {
                return;
            }

            //Step2 符合设置当前触发类型匹配
            if (guideLine.GetCurNodeData().mTriggerType == type)
            {
                // For non-UI events, the event's param is stored as the trigger UI name, and the
                // node opens at Level_2000.
                guideLine.mGuideTriggerUILogicName = param;
                GuideUI guideUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>();
                guideUI.Close(true, false);
                guideUI.mGuideFinish = new GuideFinish(guideLine.NodeFinish);
                mGuideDelayProtectedObj.SetActive(true);
                mGuideDelayProtectedObjExistFrame = 0;
                this.mDelayGuideLine = guideLine;
                this.mDelayGuideNodeDepthLevel = UI2DBase.DepthLevel.Level_2000;
                this.mDelayBeiJingCollider = guideLine.GetBeiJingCollider();
            }
        }

        /// <summary>
        /// 执行节点引导
        /// </summary>
        private void ExcuteGuideNode()
        {
            if (null != mDelayGuideLine)
            {
                // The begin script runs before GuideUI opens and receives an empty argument table.
                string beginScript = mDelayGuideLine.GetBeginScript();
                if (null != beginScript)
                {
                    API_HoldLuaFunctionManager.Call(beginScript, new Dictionary<string, object>());
                }

                NodeData nodeData = mDelayGuideLine.GetCurNodeData();

                if (null != mDelayGuideLine.GetSoundName())
                {
                    // A node without sound leaves any earlier pending voice in place.
                    mDelayDelayGuideVoice = mDelayGuideLine.GetSoundName();
                }

                // The two label strings combine script name, node ID and describe: script S, node
                // 5 and describe D give S_(5)_D_Begin and S_(5)_End.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>().Open(
                    nodeData.mGuideUIParam.mGuideNodePath, 
                    nodeData.mGuideUIParam.mGuideNodePathType, 
                    mDelayGuideLine.GetCurNodeDescribe(),
                    nodeData.mGuideUIParam.mArchorType,
                    mDelayGuideLine.GetViewBeiJing(),
                    mDelayGuideLine.GetBeiJingCollider(),
                    mDelayGuideLine.GetBeiJingColliderOnClick(),
                    mDelayGuideLine.GetKillBeiJingColliderOnClickTime(),
                    false,
                    true,
                    mDelayGuideNodeDepthLevel,
                    string.Format("{0}_({1})_{2}_Begin",mDelayGuideLine.mCurLineData.mScriptName, nodeData.mID, mDelayGuideLine.GetCurNodeDescribe()),
                    string.Format("{0}_({1})_End",mDelayGuideLine.mCurLineData.mScriptName, nodeData.mID),
                    true,false);

                // Clearing resets the frame counter and pending line, so Update does not open the
                // node again.
                ClearDelayGuideNode();
                ExcuteGuideVoice();
            }
        }

        /// <summary>
        /// 执行引导声音
        /// </summary>
        private void ExcuteGuideVoice()
        {
            if (null != mDelayDelayGuideVoice)
            {
                // Only one guide voice is tracked: the previous one is stopped before the new one
                // starts at GuideVoiceFocusScale.
                if (!mLastGuideVoice.Equals(""))
                {
                    Singleton<SoundManager>.GetSingleton().StopSound(mLastGuideVoice, null);
                    mLastGuideVoice = "";
                }
                mLastGuideVoice = mDelayDelayGuideVoice;
                Singleton<SoundManager>.GetSingleton().PlayMusic(mDelayDelayGuideVoice, 1.0f, false,GuideManager.GuideVoiceFocusScale, true, null);
                ClearDelayDelayGuideVoice();
            }
        }

        /// <summary>
        /// 清除延迟触发
        /// </summary>
        private void ClearDelayGuideNode()
        {
            // Restores the same defaults the field initialisers use.
            this.mDelayGuideLine = null;
            mDelayGuideFrame = 0;
            this.mDelayGuideNodeDepthLevel = UI2DBase.DepthLevel.Level_2000;
            this.mDelayBeiJingCollider = true;
        }

        /// <summary>
        /// 清除延迟声音
        /// </summary>
        private void ClearDelayDelayGuideVoice()
        {
            mDelayDelayGuideVoice = null;
        }

        public void Update()
        {
            // Nothing runs before Enter, which is also where mGuideDelayProtectedObj is assigned.
            if (mEnter)
            {
                if (mGuideDelayProtectedObj.activeSelf)
                {
                    mGuideDelayProtectedObjExistFrame++;
                    // The overlay stays active for three Update calls after it is shown.
                    if (mGuideDelayProtectedObjExistFrame >= 3)
                    {
                        mGuideDelayProtectedObj.SetActive(false);
                        mGuideDelayProtectedObjExistFrame = 0;
                    }
                }
                if (null != mDelayGuideLine)
                {
                    mDelayGuideFrame++;
                    // A node parked during a frame opens on the third following Update: the
                    // counter goes 1, 2, 3, ExcuteGuideNode runs at 3, and its clear resets the
                    // counter to 0.
                    if (mDelayGuideFrame >= 3)
                    {
                        ExcuteGuideNode();
                    }
                }
            }
        }
    }
}
