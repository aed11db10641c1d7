/*
 * Runs the character-creation window: a name field with a random-name button, two selectable
 * heads, and a submit button that validates the name and sends a create-role request. Open builds
 * the UI, hooks the buttons, picks a side at random and creates a ConnectStateMoudle on the same
 * UI; Update drives that module while open. Sending a request starts the module's wait timer, and
 * the EN_RequestCreateRole_Ret_Fail event registered in Init resets it. In isIOSFake mode, Open
 * also swaps the materials of two scene objects for the names IOSFakeManager returns.
 */
using System;
using System.Text.RegularExpressions;
using ResourceControl;

using UnityEngine;

namespace PridaTec
{
    public class CreateRoleSystem
    {
        UIModulesState mState;
        UI2DBase mUI2DBase;
        UIInput mName;

        /// <summary>
        /// false means the left (head_0) side is selected and true the right (head_1); this value
        /// is sent as selectID.
        /// </summary>
        bool mIsChooseRight = false;
        GameObject mMaleHead;
        GameObject mFemaleHead;
        GameObject mMaleHeadHight;
        GameObject mFemaleHeadHight;

        #region 能力值UIName
        GameObject mMaleNengLi;
        GameObject mFemaleNengLi;
        #endregion

        GameObject mEnterGameAni;

        ConnectStateMoudle mConnectStateMoudle;

        EventReceiver mEventReceiver;

        string mCreateRoleWindowUIName = "RoleCreate";
        //输入左边名称
        string mNameUIName = "Node/DiBanBottom/Name";
        //提交
        string mSubmitUIName = "Node/DiBanBottom/Submit";
        //选择左边
        string mMaleBtnName = "Node/DiBanBottom/head_0";
        //选择右边
        string mFemaleBtnName = "Node/DiBanBottom/head_1";
        #region 能力值
        string mMaleNengLiName = "Node/NengLi/NengLiTR";
        string mFemaleNengLiName = "Node/NengLi/NengLiYSN";
        #endregion
        string mHighlight = "hightLight";
        //随机姓名
        string mRandomNameBtnStr = "Node/DiBanBottom/Name/randomName";
        //进入游戏提示
        string mEnterGame = "Node/jinRuYouXi";
        //创角匹配
        string mSAOYSNChoose = "SAO_YSN_choose/SAO_YSN_choose/SAO_YSN_choose";
        string mSAOTRChoose = "SAO_TR_choose/SAO_TR_choose/SAO_TR_choose";

        public void Init()
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            Singleton<EventManager>.GetSingleton().RegisterEvent(mEventReceiver, EEventName.EN_RequestCreateRole_Ret_Fail);

            // Seeds Unity's random generator from several parts of the current time. The product
            // of month, day, minute and second is integer-divided by weekday plus one (1 to 7), so
            // the divisor is never zero, and the day of year is added.
            UnityEngine.Random.seed=System.DateTime.Now.Month* System.DateTime.Now.Day* System.DateTime.Now.Minute* System.DateTime.Now.Second/((int)System.DateTime.Now.DayOfWeek+1)+System.DateTime.Now.DayOfYear;

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            // Requires Init to have run first, since the receiver is created there.
            mEventReceiver.UnregisterEvent(EEventName.EN_RequestCreateRole_Ret_Fail);
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Update()
        {
            if (UIModulesState.open == mState)
            {
                mConnectStateMoudle.Update();
            }
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mCreateRoleWindowUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mName = mUI2DBase.GameObject.transform.FindChild(mNameUIName).GetComponent<UIInput>();
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mRandomNameBtnStr).gameObject).onClick += OnRandomName;
            mEnterGameAni = mUI2DBase.GameObject.transform.FindChild(mEnterGame).gameObject;
            mEnterGameAni.SetActive(false);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mSubmitUIName).gameObject).onClick += OnSubmit;
            mMaleHead = mUI2DBase.GameObject.transform.FindChild(mMaleBtnName).gameObject;
            UIEventListener.Get(mMaleHead).onClick += OnChooseLeft;
            mMaleNengLi = mUI2DBase.GameObject.transform.FindChild(mMaleNengLiName).gameObject;
            mMaleHeadHight = mMaleHead.transform.FindChild(mHighlight).gameObject;
            mFemaleHead = mUI2DBase.GameObject.transform.FindChild(mFemaleBtnName).gameObject;
            UIEventListener.Get(mFemaleHead).onClick += OnChooseRight;
            mFemaleNengLi = mUI2DBase.GameObject.transform.FindChild(mFemaleNengLiName).gameObject;
            mFemaleHeadHight = mFemaleHead.transform.FindChild(mHighlight).gameObject;

            // Range(0, 2) returns 0 or 1. The flag is first set to the opposite side so the
            // following OnChoose call is not cut off by its early return: 0 selects the left side,
            // 1 the right.
            if(UnityEngine.Random.Range(0, 2)==0)
            {
                mIsChooseRight = true;
                OnChooseLeft(null);
            }
            else
            {
                mIsChooseRight = false;
                OnChooseRight(null);
            }

            
            mUI2DBase.Show("");

            // Created per Open and released in Close, so the indicator always belongs to the
            // current window.
            mConnectStateMoudle = new ConnectStateMoudle();
            mConnectStateMoudle.Init(mUI2DBase);

			if (GameManager.GetSingleton().isIOSFake)
			{
				//创角选择界面 有图片资源 会暴露审核
				//直接知道是用的哪张图只替换
				GameObject go = GameObject.Find(mSAOYSNChoose);
				// GameObject.Find looks the object up in the scene by path; when it is not there,
				// the swap is skipped.
				if(go != null)
				{
					MeshRenderer mr = go.GetComponent<MeshRenderer>();
					if(mr != null)
					{
						// Loads the material named by IOSFakeManager for the current material's
						// name and assigns it as the renderer's shared material.
						ResourceUnit loadMat = ResourceManager.loadImmediate(Singleton<IOSFakeManager>.GetSingleton().GetFakeName(mr.sharedMaterial.name), typeof(Material), ResourceType.ASSET, "Resources");
						Material mat = loadMat.Asset as Material;

						mr.sharedMaterial = mat;
					}
				}

				go = GameObject.Find(mSAOTRChoose);
				if(go != null)
				{
					MeshRenderer mr = go.GetComponent<MeshRenderer>();
					if(mr != null)
					{
						ResourceUnit loadMat = ResourceManager.loadImmediate(Singleton<IOSFakeManager>.GetSingleton().GetFakeName(mr.sharedMaterial.name), typeof(Material), ResourceType.ASSET, "Resources");
						Material mat = loadMat.Asset as Material;

						mr.sharedMaterial = mat;
					}
				}
			}

            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // The connect module is released first, hiding its indicator and any box, before
                // the UI it refers to is destroyed.
                mConnectStateMoudle.UnInit();
                mConnectStateMoudle = null;
                mName = null;
                mMaleHeadHight = null;
                mFemaleHeadHight = null;

                #region 能力值UIName
                mMaleNengLi = null;
                mFemaleNengLi = null;
                #endregion

                mEnterGameAni = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        public void OnSubmit(GameObject obj)
        {
            // An empty or whitespace-only name posts a short prompt and sends nothing.
            if (mName == null || mName.value.Length <= 0 || mName.value.Trim().Length <= 0)
            {
                Event evNormalChat = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evNormalChat.AddParam("MSG", StrTable.getStr(100478,"Code.txt"));

                Singleton<EventManager>.GetSingleton().PostEvent(evNormalChat);
                return;
            }
            else
            {
                // The regex tests one character at a time: an ASCII letter counts 0.5 and any
                // other character, digits included, counts 1, with a limit of 6. Example: "Tom" is
                // 1.5 and passes, twelve Latin letters make exactly 6 and pass, and "AB12345" is 1
                // + 5 = 6 and passes.
                Regex reg = new Regex(@"^[a-zA-Z]");
                float nameLength = 0;
                for (int i = 0; i < mName.value.Length; i++)
                {
                    if (reg.IsMatch(mName.value[i].ToString()))
                    {
                        nameLength += 0.5f;
                    }
                    else
                    {
                        nameLength += 1;
                    }
                }

                
                if (nameLength > 6)
                {
                    Event evNormalChat = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evNormalChat.AddParam("MSG",StrTable.getStr(100479,"Code.txt"));

                    Singleton<EventManager>.GetSingleton().PostEvent(evNormalChat);
                    return;
                }
                // Checked only after the length test passes; a hit posts a prompt and nothing is
                // sent.
                if (CommonUtils.ContainsDirtyWord(mName.value))
                {
                    Event evNormalChat = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evNormalChat.AddParam("MSG", StrTable.getStr(100480,"Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(evNormalChat);
                    return;
                }
            }
            
            //请求创建角色

            NetProto.CCMsgRequestCreateRole crr = new NetProto.CCMsgRequestCreateRole();
            crr.roleName = mName.value;
            // selectID carries the side flag, true for the right head.
            crr.selectID = mIsChooseRight;

            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestCreateRole, crr, ENetSession.ENS_C2S);
            // Starts the connect module's wait timer; a failure reply resets it through OnEvent,
            // and with no reply the disconnect indicator appears after 4 s.
            mConnectStateMoudle.WaitConnect();
        }

        /// <summary>
        /// 左边 天人
        /// </summary>
        /// <param name="obj"></param>
        public void OnChooseLeft(GameObject obj)
        {
            // Already on the left side, so there is nothing to refresh.
            if (mIsChooseRight == false)
            {
                return;
            }
            mIsChooseRight = false;
            RefreshSelectInfo();
        }

        /// <summary>
        /// 右边 圆神宁
        /// </summary>
        /// <param name="obj"></param>
        public void OnChooseRight(GameObject obj)
        {
            if (mIsChooseRight == true)
            {
                return;
            }
            mIsChooseRight = true;
            RefreshSelectInfo();
        }

        /// <summary>
        /// 刷新信息
        /// </summary>
        public void RefreshSelectInfo()
        {
            RefreshSelection();
        }

        /// <summary>
        /// 刷新选择显示
        /// </summary>
        private void RefreshSelection()
        {

        }

        /// <summary>
        /// Replaces the field text with a generated name; mName is only set while the window is
        /// open.
        /// </summary>
        public void OnRandomName(GameObject obj)
        {
            mName.value = Singleton<CreateRandomNameMgr>.GetSingleton().CreateRandomName();
        }

        /// <summary>
        /// Clears earlier finish callbacks so each call runs only endCallBack, then plays the alpha
        /// tween forward. The window must be open, because mEnterGameAni is cleared on Close.
        /// </summary>
        public void ShowEnterAni(EventDelegate.Callback endCallBack)
        {
            mEnterGameAni.SetActive(true);
            mEnterGameAni.GetComponent<TweenAlpha>().onFinished.Clear();
            mEnterGameAni.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(endCallBack));
            mEnterGameAni.GetComponent<TweenAlpha>().PlayForward();
        }

        bool OnEvent(Event evt)
        {
            // Events arriving while closed are ignored, since mConnectStateMoudle is null then;
            // the handler returns true in every case.
            if (UIModulesState.open == mState)
            {
                EEventName nEventName = evt.GetName();
                if (nEventName == EEventName.EN_RequestCreateRole_Ret_Fail)
                {
                    mConnectStateMoudle.Reset();
                }
            }
            return true;
        }
    }
}
