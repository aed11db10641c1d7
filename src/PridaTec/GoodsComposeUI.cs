/*
 * Drives a compose panel that shows a target good and the materials its mCustomParam1 lists as
 * name_count pairs separated by '|'. Each material is coloured by whether the player holds enough,
 * and the compose button works only when all are met. Clicking an equipment-part material makes it
 * the new target and pushes it onto a trail shown on five left buttons. Clicking a trail button
 * returns to that level and trims deeper entries. Clicking any other material opens HuoQuTuJingUI
 * and slides this container aside until that panel's close event slides it back.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    public class GoodsComposeUI : BaseUI
    {
        /// <summary>
        /// Name passed to UIManager.Create2DUI to build this panel.
        /// </summary>
        private string mUIName = "GoodsComposeUI";

        private string mContainer = "Container";

        private string mBtn = "Container/Btn";
        private string mEquipName = "Container/EquipName";
        private string mEquipIcon = "Container/EquipIcon";
        private string mOneComGoods = "Container/OneComGoods";
        /// <summary>
        /// The single-material layout has one slot named "1", so GetGoodsInfo's 1-based index works
        /// for both layouts.
        /// </summary>
        private string mOneComGoodInfo = "Container/OneComGoods/1";

        private string mTwoComGoods = "Container/TwoComGoods";
        /// <summary>
        /// Filled with i+1. Slot children are named by 1-based number, which RefreshHeChengGoods
        /// and GetGoodsInfo parse back.
        /// </summary>
        private string mTwoComGoodInfo = "Container/TwoComGoods/{0}";

        private string mHeChengBtn = "Container/HeChengBtn";

        /// <summary>
        /// Trail buttons named by 0-based index; LeftGetGoodsInfo parses that name as a position in
        /// mLeftGoodsInfo. Only five trail levels can be shown.
        /// </summary>
        private string[] mLeftBtn =new string[]{
            "Container/Left/0",
            "Container/Left/1",
            "Container/Left/2",
            "Container/Left/3",
            "Container/Left/4",
        };

        /// <summary>
        /// Selection marker that RefreshLeftInfo and LeftGetGoodsInfo reparent onto the chosen
        /// trail button.
        /// </summary>
        private string mXuanZhong = "Container/Left/XuanZhong";
        private string mLeftObj = "Container/Left";

        /// <summary>
        /// Built anew by each Open and dropped by Close, so nothing from an earlier opening carries
        /// over.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Current compose target; HeChengBtn sends its original name.
            /// </summary>
            public GoodsPropertyCfg mGoodCfg;
            public GameObject mContainer;
            public GameObject mHeChengBtn;
            public GameObject mxuanzhong;
            public void Destory()
            {

            }
            /// <summary>
            /// One array per material: [0] is the good's original name and [1] its required count
            /// as text. Rebuilt whenever the target changes.
            /// </summary>
            public List<string[]> mGoodInfo = new List<string[]>();
            /// <summary>
            /// True while the acquisition panel is not shown. GetGoodsInfo clears it when opening
            /// that panel, and the HUOQUTUJINGCLOSE event sets it back, so the open and slide
            /// happen once per showing.
            /// </summary>
            public bool IsPlayTween = true;
            /// <summary>
            /// Trail of targets. Index 0 is the good passed to Open, and each drill-down appends
            /// one entry.
            /// </summary>
            public List<GoodsPropertyCfg> mLeftGoodsInfo = new List<GoodsPropertyCfg>();
        }

        class PersistenLogicMember
        {

        }

        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created in Init and released in UnInit; every event it receives goes to OnEvent.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// These events touch per-open state. They are registered only at the end of Open and
        /// unregistered in Close before that state is dropped.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.HUOQUTUJINGCLOSE);
            mEventReceiver.RegisterEvent(EEventName.EN_HECHENGWUPINGSUCCESS);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.HUOQUTUJINGCLOSE);
            mEventReceiver.UnregisterEvent(EEventName.EN_HECHENGWUPINGSUCCESS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Must run before Open, which registers events on mEventReceiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if the panel is already open, so the first target is kept. The UI and
        /// per-open state are built before anything reads them, and events are registered last so
        /// OnEvent never sees a half-built panel.
        /// </summary>
        public void Open(GoodsPropertyCfg goodcfg)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920,UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { CloseBtn }, null, null, false);

            mNonPersistenLogicMember.mxuanzhong = CommonUtils.GetGameObject(mUI2DBase, mXuanZhong);
            mNonPersistenLogicMember.mContainer = CommonUtils.GetGameObject(mUI2DBase, mContainer);
            mNonPersistenLogicMember.mHeChengBtn = CommonUtils.GetGameObject(mUI2DBase, mHeChengBtn);
            UIButtonDelayMgr.GetSingleton().Bind(this, mNonPersistenLogicMember.mHeChengBtn, 4, new UIEventListener.VoidDelegate[] { HeChengBtn }, null, null, false);
            mNonPersistenLogicMember.mGoodCfg = goodcfg;
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipIcon), goodcfg.mIconAtlasName, goodcfg.mIconSpriteName);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipName).text = CommonUtils.QualityTextColor(goodcfg.mDisplayName, (PinZhi)(int)goodcfg.mQuality);
            // "A_2|B_5" becomes [["A","2"],["B","5"]]. Split always returns at least one element,
            // so mGoodInfo is never empty here. Each part still needs a '_' for the count read
            // later.
            string[] temp1 = goodcfg.mCustomParam1.Split(new char[1] { '|' });
            for (int i = 0; i < temp1.Length;i++ )
            {
                string[] temp2 = temp1[i].Split(new char[1] { '_' });
                mNonPersistenLogicMember.mGoodInfo.Add(temp2);
            }
            mNonPersistenLogicMember.mLeftGoodsInfo.Add(mNonPersistenLogicMember.mGoodCfg);
            RefreshHeChengGoods();
            RefreshShuJuAndBiaoXian();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Chooses the layout by material count: one material uses the single slot, two or more use
        /// the numbered slots.
        /// </summary>
        void RefreshHeChengGoods()
        {
            if (mNonPersistenLogicMember.mGoodInfo.Count > 1)
            {
                CommonUtils.GetGameObject(mUI2DBase, mOneComGoods).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mTwoComGoods).SetActive(true);
                Transform slotParent = CommonUtils.GetGameObject(mUI2DBase, mTwoComGoods).transform;
                // Slots whose numeric name exceeds the material count are hidden: with 2
                // materials, slots 1 and 2 show and 3 hides. Children with non-numeric names are
                // left as they are.
                for (int c = 0; c < slotParent.childCount; c++)
                {
                    Transform child = slotParent.GetChild(c);
                    int slot;
                    if (int.TryParse(child.name, out slot))
                    {
                        child.gameObject.SetActive(slot <= mNonPersistenLogicMember.mGoodInfo.Count);
                    }
                }
                // Each slot gets a new AnyItemUI on every refresh, with clicks sent to
                // GetGoodsInfo instead of the default press behaviour.
                for (int i = 0; i < mNonPersistenLogicMember.mGoodInfo.Count; i++)
                {
                    AnyItemInfo item = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    item.FillData(AnyItemType.Goods, mNonPersistenLogicMember.mGoodInfo[i][0], -1);
                    item.mDefaultOnPressEnable = false;
                    item.mOnClick = GetGoodsInfo;
                    new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mTwoComGoodInfo, i + 1)), item);
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mOneComGoods).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, mTwoComGoods).SetActive(false);
                AnyItemInfo item = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                item.FillData(AnyItemType.Goods, mNonPersistenLogicMember.mGoodInfo[0][0], -1);
                item.mDefaultOnPressEnable = false;
                item.mOnClick = GetGoodsInfo;
                new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase, mOneComGoodInfo), item);
            }
        }

        /// <summary>
        /// Shows held and required counts for each material and gates the compose button. Counts
        /// are read live through CommonUtils.GetGoodsCount, which is why this re-runs on the
        /// goods-added and compose-success events.
        /// </summary>
        void RefreshShuJuAndBiaoXian()
        {
            if (mNonPersistenLogicMember.mGoodInfo.Count > 1)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mGoodInfo.Count; i++)
                {
                    GameObject go = CommonUtils.GetGameObject(mUI2DBase, string.Format(mTwoComGoodInfo, i + 1));
                    UISprite icon = go.transform.FindChild("Icon").GetComponent<UISprite>();
                    UISprite lacknum = go.transform.FindChild("NoEnough").GetComponent<UISprite>();
                    UILabel num = go.transform.FindChild("Nums").GetComponent<UILabel>();
                    // The count text must be an integer, or int.Parse throws FormatException.
                    int count = int.Parse(mNonPersistenLogicMember.mGoodInfo[i][1]);
                    int curcount = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodInfo[i][0]);
                    num.text = string.Format("{0}/{1}",curcount,count);
                    // Holding 3 of a required 5 shows "3/5" in red with a grey icon and the
                    // NoEnough mark; holding 5 or more shows green.
                    if (count > curcount)
                    {
                        CommonUtils.NewGreyIcon(icon);
                        lacknum.gameObject.SetActive(true);
                        num.color = Color.red;
                    }
                    else
                    {
                        CommonUtils.NewBrightIcon(icon);
                        lacknum.gameObject.SetActive(false);
                        num.color = Color.green;
                    }
                }
            }
            else
            {
                GameObject go = CommonUtils.GetGameObject(mUI2DBase, mOneComGoodInfo);
                UISprite icon = go.transform.FindChild("Icon").GetComponent<UISprite>();
                UISprite lacknum = go.transform.FindChild("NoEnough").GetComponent<UISprite>();
                UILabel num = go.transform.FindChild("Nums").GetComponent<UILabel>();
                int count = int.Parse(mNonPersistenLogicMember.mGoodInfo[0][1]);
                int curcount = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodInfo[0][0]);
                num.text = string.Format("{0}/{1}",curcount,count);
                if (count > curcount)
                {
                    CommonUtils.NewGreyIcon(icon);
                    lacknum.gameObject.SetActive(true);
                    num.color = Color.red;
                }
                else
                {
                    CommonUtils.NewBrightIcon(icon);
                    lacknum.gameObject.SetActive(false);
                    num.color = Color.green;
                }
            }

            // The button works only when every material is met; the first shortfall ends the scan.
            bool enough = true;
            for (int i = 0; i < mNonPersistenLogicMember.mGoodInfo.Count; i++)
            {
                int count = int.Parse(mNonPersistenLogicMember.mGoodInfo[i][1]);
                int curcount = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.mGoodInfo[i][0]);
                if (count > curcount)
                {
                    enough = false;
                    break;
                }
            }
            if (enough)
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mHeChengBtn));
                // Turning off the BoxCollider, not just greying the sprite, is what stops clicks
                // from reaching HeChengBtn.
                mNonPersistenLogicMember.mHeChengBtn.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mHeChengBtn));
                mNonPersistenLogicMember.mHeChengBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Expects the clicked object's name to be its 1-based slot number.
        /// </summary>
        void GetGoodsInfo(GameObject go)
        {
            int index = int.Parse(go.name);
            GoodsPropertyCfg goodcfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.mGoodInfo[index-1][0]);
            // An equipment part becomes the target and is added to the trail, and its materials
            // replace the current list. The trail is then shown with the part selected.
            if (goodcfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART)
            {
                mNonPersistenLogicMember.mGoodCfg = goodcfg;
                mNonPersistenLogicMember.mLeftGoodsInfo.Add(mNonPersistenLogicMember.mGoodCfg);
                mNonPersistenLogicMember.mGoodInfo.Clear();
                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipIcon), goodcfg.mIconAtlasName, goodcfg.mIconSpriteName);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipName).text = CommonUtils.QualityTextColor(goodcfg.mDisplayName, (PinZhi)(int)goodcfg.mQuality);
                string[] temp1 = goodcfg.mCustomParam1.Split(new char[1] { '|' });
                for (int i = 0; i < temp1.Length; i++)
                {
                    string[] temp2 = temp1[i].Split(new char[1] { '_' });
                    mNonPersistenLogicMember.mGoodInfo.Add(temp2);
                }
                RefreshHeChengGoods();
                RefreshShuJuAndBiaoXian();
                RefreshLeftInfo(goodcfg.mOriginalName);
                CommonUtils.GetGameObject(mUI2DBase, mLeftObj).SetActive(true);
            }
            else
            {
                // The acquisition panel opens and the container slides left only once, until its
                // close event resets IsPlayTween. Refresh runs on every click to show the clicked
                // good and its required count.
                if (mNonPersistenLogicMember.IsPlayTween)
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(true);
                    PlayTweenForward();
                    mNonPersistenLogicMember.IsPlayTween = false;
                }
                NewUIModulesManager.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(mNonPersistenLogicMember.mGoodInfo[index - 1][0],int.Parse(mNonPersistenLogicMember.mGoodInfo[index - 1][1]));
            }
        }

        /// <summary>
        /// Button i shows trail entry i, and buttons past the trail length are hidden. The marker
        /// moves to the button whose good matches oriname; if several entries share that name, it
        /// ends on the last one.
        /// </summary>
        void RefreshLeftInfo(string oriname)
        {
            for (int i = 0; i < mLeftBtn.Length; i++)
            {
                GameObject go = CommonUtils.GetGameObject(mUI2DBase, mLeftBtn[i]);
                if (i < mNonPersistenLogicMember.mLeftGoodsInfo.Count)
                {
                    go.SetActive(true);
                    AnyItemInfo item = AnyItemInfoManager.GetSingleton().CreateAnyItemInfo();
                    item.FillData(AnyItemType.Goods, mNonPersistenLogicMember.mLeftGoodsInfo[i].mOriginalName, -1);
                    item.mDefaultOnPressEnable = false;
                    item.mOnClick = LeftGetGoodsInfo;
                    new AnyItemUI(this, go, item);
                    if (oriname == mNonPersistenLogicMember.mLeftGoodsInfo[i].mOriginalName)
                    {
                        CommonUtils.AddChild(go, mNonPersistenLogicMember.mxuanzhong);
                        mNonPersistenLogicMember.mxuanzhong.transform.localPosition = Vector3.zero;
                    }
                }
                else
                {
                    go.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Button names are 0-based trail positions, so the clicked entry becomes the target again.
        /// </summary>
        void LeftGetGoodsInfo(GameObject go)
        {
            int index = int.Parse(go.name);

            CommonUtils.AddChild(go, mNonPersistenLogicMember.mxuanzhong);
            mNonPersistenLogicMember.mxuanzhong.transform.localPosition = Vector3.zero;

            mNonPersistenLogicMember.mGoodCfg = mNonPersistenLogicMember.mLeftGoodsInfo[index];
            mNonPersistenLogicMember.mGoodInfo.Clear();
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipIcon), mNonPersistenLogicMember.mGoodCfg.mIconAtlasName, mNonPersistenLogicMember.mGoodCfg.mIconSpriteName);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipName).text = CommonUtils.QualityTextColor(mNonPersistenLogicMember.mGoodCfg.mDisplayName, (PinZhi)(int)mNonPersistenLogicMember.mGoodCfg.mQuality);
            string[] temp1 = mNonPersistenLogicMember.mGoodCfg.mCustomParam1.Split(new char[1] { '|' });
            for (int i = 0; i < temp1.Length; i++)
            {
                string[] temp2 = temp1[i].Split(new char[1] { '_' });
                mNonPersistenLogicMember.mGoodInfo.Add(temp2);
            }
            // Drops everything deeper than the clicked level. With trail [A, B, C] and button "1"
            // clicked, one entry is removed from index 2, leaving [A, B]; clicking the last entry
            // removes nothing.
            mNonPersistenLogicMember.mLeftGoodsInfo.RemoveRange(index + 1, mNonPersistenLogicMember.mLeftGoodsInfo.Count - index - 1);
            RefreshHeChengGoods();
            RefreshShuJuAndBiaoXian();
            RefreshLeftInfo(mNonPersistenLogicMember.mGoodCfg.mOriginalName);
        }

        void PlayTweenForward()
        {
            // Any existing TweenPosition is destroyed at once, so the new one starts from its own
            // from value instead of continuing an earlier run.
            TweenPosition tween = mNonPersistenLogicMember.mContainer.GetComponent<TweenPosition>();
            if (null != tween)
            {
                UnityEngine.Object.DestroyImmediate(tween);
            }
            tween = mNonPersistenLogicMember.mContainer.AddComponent<TweenPosition>();
            tween.from = new Vector3(0, 0, 0);
            // Slides the container 228 units left over 0.25 seconds; PlayTweenBack makes the same
            // move in reverse.
            tween.to = new Vector3(-228, 0, 0);
            tween.style = UITweener.Style.Once;
            tween.duration = 0.25f;
            // The curve rises from 0 to 1 with a flat start, so the slide begins slowly.
            tween.animationCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 1, 0) });
        }

        void PlayTweenBack()
        {
            TweenPosition tween = mNonPersistenLogicMember.mContainer.GetComponent<TweenPosition>();
            if (null != tween)
            {
                UnityEngine.Object.DestroyImmediate(tween);
            }
            tween = mNonPersistenLogicMember.mContainer.AddComponent<TweenPosition>();
            tween.to = new Vector3(0, 0, 0);
            tween.from = new Vector3(-228, 0, 0);
            tween.style = UITweener.Style.Once;
            tween.duration = 0.25f;
            tween.animationCurve = new AnimationCurve(new Keyframe[2] { new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 1, 0) });
        }

        /// <summary>
        /// Also closes the acquisition panel so it is not left open after this panel closes.
        /// </summary>
        void CloseBtn(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<HuoQuTuJingUI>().Close();
            Close();
        }

        /// <summary>
        /// Sends a request to compose one of the current target. The panel itself updates only when
        /// EN_HECHENGWUPINGSUCCESS or EN_MAINPLAYER_ADD_GOODS arrives.
        /// </summary>
        void HeChengBtn(GameObject go)
        {
            MsgComposeGoods msg = new MsgComposeGoods();
            msg.target_goods_cnt = 1;
            msg.target_goods_ori_name = mNonPersistenLogicMember.mGoodCfg.mOriginalName;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgComposeGoods, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Has no effect unless open. Events are unregistered before per-open state is set to null,
        /// so OnEvent cannot run against null state.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Each event handled here uses per-open state and is registered only while the panel is
        /// open.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                // The acquisition panel has closed: slide back and let the next non-part click
                // reopen it.
                case EEventName.HUOQUTUJINGCLOSE:
                    {
                        PlayTweenBack();
                        mNonPersistenLogicMember.IsPlayTween = true;
                    }
                    break;
                case EEventName.EN_HECHENGWUPINGSUCCESS:
                    {
                        Event t = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        // Shows a short prompt from Code.txt, then re-reads held counts.
                        t.AddParam("MSG", string.Format(StrTable.getStr(100046, "Code.txt")));
                        EventManager.GetSingleton().PostEvent(t);
                        RefreshShuJuAndBiaoXian();
                    }
                    break;
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                    {
                        RefreshShuJuAndBiaoXian();
                    }
                    break;
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
    }
}
