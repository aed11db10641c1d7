/*
 * Runs the panel where the player unlocks the fuyin slots of one kengwei position, pays for them
 * with goods and gold, and moves the position to its next JinJie level once every slot is
 * unlocked. Open creates the 2D UI and caches its labels and sprites. GetKnngweiFuyinInfo,
 * RrfreshUI and RefershFuYinLine then draw the slot states, the costs of the selected slot and the
 * link lines, all from the unlock table for the position's level. Clicking a slot selects it, and
 * the activate button checks level, goods and gold before sending MsgKengWeiUnlock.
 * UpdateKengweiUnlockInfo, UpdateJin and UpdateJinjie take the replies and redraw. When every slot
 * is unlocked, EnterJinjiePintu builds a scene far from the UI; when its "Come" animation ends,
 * OnEvent removes the scene and sends MsgKengWeiJinJie.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;
using UnityEngine;


namespace PridaTec
{
    /// <summary>
    /// Init and UnInit run once per module lifetime, while Open and Close run each time the panel
    /// is shown. mState guards Open, Close and the server-reply handlers, so repeated calls are
    /// no-ops.
    /// </summary>
    public class JieyinUI : BaseUI
    {
        /// <summary>
        /// Holds all per-open state. Open creates it and Close sets it to null, so every handler
        /// that dereferences it depends on the mState checks or on the event registrations that
        /// exist only while the panel is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private string mUIName = "JieyinUI";

        /// <summary>
        /// Roots of the four cost items. The index in this array matches the index in GoodsIdList
        /// after empty requirements are skipped. HuoquTujin reads the number after the first '_' of
        /// a clicked item's name as a 1-based index into that list.
        /// </summary>
        private string[] mJieyinGoods = new string[4] { 
            "GoodsXiangguan/RewardGoodsItem_1", 
            "GoodsXiangguan/RewardGoodsItem_2", 
            "GoodsXiangguan/RewardGoodsItem_3",
            "GoodsXiangguan/RewardGoodsItem_4",
        };

        /// <summary>
        /// Label showing owned/needed as two NumberChangeKilo values joined by "/". It turns red
        /// when owned is below needed and green otherwise.
        /// </summary>
        private string[] mCurGoodsNum = new string[4]
        {
            "GoodsXiangguan/RewardGoodsItem_1/CurrentNum",
            "GoodsXiangguan/RewardGoodsItem_2/CurrentNum",
            "GoodsXiangguan/RewardGoodsItem_3/CurrentNum",
            "GoodsXiangguan/RewardGoodsItem_4/CurrentNum",
        };

        /// <summary>
        /// Recolored together with CurrentNum. The shown code never writes its text, only its
        /// color.
        /// </summary>
        private string[] mNeedGoodsNum = new string[4]
        {
            "GoodsXiangguan/RewardGoodsItem_1/Num",
            "GoodsXiangguan/RewardGoodsItem_2/Num",
            "GoodsXiangguan/RewardGoodsItem_3/Num",
            "GoodsXiangguan/RewardGoodsItem_4/Num",
        };

        /// <summary>
        /// Marker that is switched on only while the owned count of that requirement is below the
        /// needed count.
        /// </summary>
        private string[] mNeedGoodsWeiHuoQu = new string[4]
        {
            "GoodsXiangguan/RewardGoodsItem_1/WeiHuoQu",
            "GoodsXiangguan/RewardGoodsItem_2/WeiHuoQu",
            "GoodsXiangguan/RewardGoodsItem_3/WeiHuoQu",
            "GoodsXiangguan/RewardGoodsItem_4/WeiHuoQu",
        };

        /// <summary>
        /// Item icon that BrightGreyIcon switches between bright and grey according to whether the
        /// requirement is met.
        /// </summary>
        private string[] mNeedGoodsIcon = new string[4]
        {
            "GoodsXiangguan/RewardGoodsItem_1/Icon",
            "GoodsXiangguan/RewardGoodsItem_2/Icon",
            "GoodsXiangguan/RewardGoodsItem_3/Icon",
            "GoodsXiangguan/RewardGoodsItem_4/Icon",
        };

        /// <summary>
        /// Five slot roots, each named with a trailing "_N". FuCaoCutOnClick parses N as the
        /// 1-based slot number, so the names must keep that form.
        /// </summary>
        private string[] mFyin = new string[5]
        {
            "Fuyin/fuyin_1",
            "Fuyin/fuyin_2",
            "Fuyin/fuyin_3",
            "Fuyin/fuyin_4",
            "Fuyin/fuyin_5",
        };

        /// <summary>
        /// Lock-level markers. Every branch in GetKnngweiFuyinInfo hides them.
        /// </summary>
        private string[] mFuYinLockLevel = new string[5]
        {
            "Fuyin/fuyin_1/UnLcok",
            "Fuyin/fuyin_2/UnLcok",
            "Fuyin/fuyin_3/UnLcok",
            "Fuyin/fuyin_4/UnLcok",
            "Fuyin/fuyin_5/UnLcok",
        };

        /// <summary>
        /// Per-slot label that shows the slot's stat bonus as a formatted string. It is hidden for
        /// slots beyond the unlock table's count.
        /// </summary>
        private string[] mFuYinLockValue = new string[5]
        {
            "Fuyin/fuyin_1/Value",
            "Fuyin/fuyin_2/Value",
            "Fuyin/fuyin_3/Value",
            "Fuyin/fuyin_4/Value",
            "Fuyin/fuyin_5/Value",
        };

        /// <summary>
        /// The link line stored with slot k (1-based, k from 2 to 5) joins slot k-1 to slot k.
        /// RefershFuYinLine never touches the line stored with slot 1.
        /// </summary>
        private string[] mFyinline = new string[5]
        {
            "Fuyin/fuyin_1/lianjiexian",
            "Fuyin/fuyin_2/lianjiexian",
            "Fuyin/fuyin_3/lianjiexian",
            "Fuyin/fuyin_4/lianjiexian",
            "Fuyin/fuyin_5/lianjiexian",
        };

        /// <summary>
        /// jie1 to jie6 are slot sprite sets, one for each colortype from 1 to 6, reached through
        /// Fuyin[colortype - 1]. The shown code uses entry 0 for unlocked slots and entry 2 for
        /// slots not yet unlocked.
        /// </summary>
        private string[] jie1 = new string[]
        {
            "HSJY_bai_jihuo",
            "HSJY_bai_jihuozhong",
            "HSJY_bai_weijihuo",
            "HSJY_bai_kong",
        };
        private string[] jie2 = new string[]
        {
            "HSJY_lv_jihuo",
            "HSJY_lv_jihuozhong",
            "HSJY_lv_weijihuo",
            "HSJY_lv_kong",
        };

        private string[] jie3 = new string[]
        {
            "HSJY_lan_jihuo",
            "HSJY_lan_jihuozhong",
            "HSJY_lan_weijihuo",
            "HSJY_lan_kong",
        };

        private string[] jie4 = new string[]
        {
            "HSJY_zi_jihuo",
            "HSJY_zi_jihuozhong",
            "HSJY_zi_weijihuo",
            "HSJY_zi_kong",
        };

        private string[] jie5 = new string[]
        {
            "HSJY_cheng_jihuo",
            "HSJY_cheng_jihuozhong",
            "HSJY_cheng_weijihuo",
            "HSJY_cheng_kong",
        };

        private string[] jie6 = new string[]
        {
            "HSJY_hong_jihuo",
            "HSJY_hong_jihuozhong",
            "HSJY_hong_weijihuo",
            "HSJY_hong_kong",
        };


        /// <summary>
        /// Link sprite sets, one for each colortype through FuyinLine[colortype - 1]. Entry 0 is
        /// used when either end of a link is not unlocked, and entry 1 when both ends are.
        /// </summary>
        private string[] lianjiexian1 = new string[]
        {
            "HSJY_bai_xian",
            "HSJY_bai_jihuoxian",
        };
        private string[] lianjiexian2 = new string[]
        {
            "HSJY_lv_xian",
            "HSJY_lv_jihuoxian",
        };

        private string[] lianjiexian3 = new string[]
        {
            "HSJY_lan_xian",
            "HSJY_lan_jihuoxian",
        };

        private string[] lianjiexian4 = new string[]
        {
            "HSJY_zi_xian",
            "HSJY_zi_jihuoxian",
        };

        private string[] lianjiexian5 = new string[]
        {
            "HSJY_cheng_xian",
            "HSJY_cheng_jihuoxian",
        };

        private string[] lianjiexian6 = new string[]
        {
            "HSJY_hong_xian",
            "HSJY_hong_jihuoxian",
        };

        /// <summary>
        /// Alternative links between slots 1-2 and 2-3, shown instead of the regular lines for the
        /// three-slot layout at JinJie level 1 or below.
        /// </summary>
        private string[] mlianjiexiannew = new string[]
        {
            "Fuyin/lianjiexiannew2",
            "Fuyin/lianjiexiannew3",
        };

        /// <summary>
        /// Per-slot red points. Only RefreshRedPointOnFuYin toggles them.
        /// </summary>
        private string[] mFuYinRedPoint = new string[5]
        {
            "Fuyin/fuyin_1/TiShi",
            "Fuyin/fuyin_2/TiShi",
            "Fuyin/fuyin_3/TiShi",
            "Fuyin/fuyin_4/TiShi",
            "Fuyin/fuyin_5/TiShi",
        };

        private string mTishi = "TiShi";

        /// <summary>
        /// Paths of the five cumulative stat labels. Open caches them into the member object,
        /// RefreshShuXing writes them as plain text, and UpdateKengweiUnlockInfo animates one of
        /// them.
        /// </summary>
        private string mattack = "Attribute/Attack/value";

        private string mspell = "Attribute/Spell/value";

        private string marmor = "Attribute/Aromor/value";

        private string mspellres = "Attribute/SpellRes/value";

        private string mhp = "Attribute/Hp/value";

        /// <summary>
        /// Gold cost label. RrfreshUI and the gold-update event write it, coloring it red when the
        /// player's gold is below the cost and white otherwise.
        /// </summary>
        private string jieyinGolds = "GoodsXiangguan/Gold/needGlod";

        /// <summary>
        /// Level-requirement label. It is red while the player's level is below the slot's
        /// levellimit and green otherwise.
        /// </summary>
        private string LevelLimit = "GoodsXiangguan/LevelLmit";

        /// <summary>
        /// Activate button. Open binds it through UIButtonDelayMgr to SendMsgByFuyinActive, and
        /// UpdateKengweiUnlockInfo ends any guide step on it.
        /// </summary>
        private string jihuoBtn = "GoodsXiangguan/JihuoBtn";

        /// <summary>
        /// Cleared in Close.
        /// </summary>
        private List<EventDelegate> finsh = new List<EventDelegate>();

        /// <summary>
        /// RrfreshUI shows exactly one of three states. GoodsPanel shows the costs of a locked
        /// slot, jihuoPanel shows a text for an already unlocked slot, and MaxLevel is shown once
        /// the position is at the maximum JinJie level.
        /// </summary>
        private string GoodsPanel = "GoodsXiangguan";

        private string jihuoPanel = "Jihuo";

        private string jihuoText = "Jihuo/text";

        private string mMaxLevel = "MaxLevel";

        /// <summary>
        /// Positions of the first three slots, used when the unlock table holds exactly three
        /// entries.
        /// </summary>
        private Vector3[] mPosFor3 = new Vector3[3] 
        {
            new Vector3(-195.4f, 159.4f, 0f), 
            new Vector3(88f,-8f,0f),
            new Vector3(369f,156f,0f),

        };

        /// <summary>
        /// Positions of the first three slots in any other layout. Slots four and five keep their
        /// prefab positions because only indices below 3 are read.
        /// </summary>
        private Vector3[] mPosFor5 = new Vector3[3] 
        {
            new Vector3(-195.4f, 159.4f, 0f), 
            new Vector3(-55f,-20f,0f),
            new Vector3(88f,161f,0f),
        };

        /// <summary>
        /// Open-threshold lists filled in Open from GetHsOpen(1), (2) and (3). They are indexed by
        /// job number minus 1 and passed to KengweiOpenTiaojian in the order JJCWin, FB, Le.
        /// </summary>
        private List<int> FB = new List<int>();
        private List<int> Le = new List<int>();
        private List<int> JJCWin = new List<int>();
        /// <summary>
        /// Job number of the shown position, cast to eFormationJob for every player lookup. It
        /// starts at 1 and is replaced by Open and by GetKnngweiFuyinInfo.
        /// </summary>
        private int CurrentKengweiIndex = 1;
        /// <summary>
        /// One flag per cost item, set whenever costs are drawn or goods change.
        /// SendMsgByFuyinActive refuses to send while any of the four flags is false.
        /// </summary>
        private bool[] GoodsIsOK = new bool[4] { true, true, true, true };
        /// <summary>
        /// Set to true for each table slot that is not unlocked when GetKnngweiFuyinInfo draws it.
        /// Close resets all five to false.
        /// </summary>
        private bool[] CanActiveFuyin = new bool[5];
        private int[] suipianWidth = new int[6] { 0, 68, 70, 48, 32, 34 };
        private int[] suipianHeight = new int[6] { 0, 68, 26, 48, 32, 34 };
        private string[] Suipian = new string[6] { "", "PT_01", "PT_02", "PT_03", "PT_04", "PT_05" };
        /// <summary>
        /// Names of the child objects under each slot sprite that carry NGUIParticle effects.
        /// Unlocked slots create effects on them, and locked slots delete them.
        /// </summary>
        private string pat = "Partic";
        private string ParticleCenter = "ParticleCenter";
        /// <summary>
        /// EffJieSuo has six entries indexed by colortype - 1. EffJiHuoNew has four entries indexed
        /// by the JinJie entry's ParticleName, which therefore must lie in 0..3.
        /// </summary>
        private string[] EffJieSuo = new string[6] { "eff_ui_hx_hunshi_zhengzaijihuo_baise", "eff_ui_hx_hunshi_zhengzaijihuo_lvse", "eff_ui_hx_hunshi_zhengzaijihuo_lanse", "eff_ui_hx_hunshi_zhengzaijihuo_zise", "eff_ui_hx_hunshi_zhengzaijihuo_jinse", "eff_ui_hx_hunshi_zhengzaijihuo_hongse" };

        private string[] EffJiHuoNew = new string[4] { "eff_ui_hx_jinjie_lan_01_lvse", "eff_ui_hx_jinjie_lan_01_dian", "eff_ui_hx_jinjie_lan_01_zise", "eff_ui_hx_jinjie_lan_01_huo" };

        /// <summary>
        /// Fuyin and FuyinLine are rebuilt in Open from the jie and lianjiexian arrays in order, so
        /// each list index equals colortype - 1.
        /// </summary>
        private List<string[]> Fuyin = new List<string[]>();
        private List<string[]> FuyinLine = new List<string[]>();
        /// <summary>
        /// AllFuyin and AllFuyinLine are rebuilt in every Open from the newly created UI, so index
        /// i always refers to slot i+1 of the current instance.
        /// </summary>
        private List<UISprite> AllFuyin = new List<UISprite>();
        private List<UISprite> AllFuyinLine = new List<UISprite>();
        /// <summary>
        /// 1-based selected slot. GetKnngweiFuyinInfo resets it to the first slot not yet unlocked,
        /// and FuCaoCutOnClick changes it on a click.
        /// </summary>
        private int currentActiveFuyin;
        /// <summary>
        /// GetKnngweiFuyinInfo sets it to false, and SendMsgByFuyinActive checks it as its last
        /// gate before sending.
        /// </summary>
        private bool CurKengweiLock;

        /// <summary>
        /// Shared selection effect. It is reparented under whichever slot is selected and placed at
        /// local offset (0, -8, 0).
        /// </summary>
        private string mXuanZhongParticle = "Fuyin/XuanZhongParticle";

        /// <summary>
        /// Label showing the current JinJie entry's PinZhiName, colored by its colortype through
        /// TianFuTextColor.
        /// </summary>
        private string mPinJie = "Fuyin/PinJie";

        /// <summary>
        /// Parallel lists of the selected locked slot's requirements, with "0" ids skipped.
        /// RrfreshUI rebuilds them, and the goods events and HuoquTujin read them by index.
        /// </summary>
        private List<string> GoodsIdList = new List<string>();
        private List<int> GoodsNumList = new List<int>();

        /// <summary>
        /// Cost item layouts for one to four requirements. All items share y = -240, and
        /// neighbouring items are about 110 units apart in x.
        /// </summary>
        private Vector3 mGoodsPos1 = new Vector3(112f, -240f, 0f);
        private Vector3[] mGoodsPos2 = new Vector3[2] { new Vector3(65.1f,-240f,0f), new Vector3(174.2f,-240f,0f)};
        private Vector3[] mGoodsPos3 = new Vector3[3] { new Vector3(21f, -240f, 0f), new Vector3(132f, -240f, 0f), new Vector3(241f, -240f, 0f)};
        private Vector3[] mGoodsPos4 = new Vector3[4] { new Vector3(-45f, -240f, 0f), new Vector3(65.1f, -240f, 0f), new Vector3(174.2f, -240f, 0f), new Vector3(284.3f, -240f, 0f)};


        /// <summary>
        /// Created in Init and set to null in UnInit. Open and Close register and unregister
        /// through it, so they rely on Init having run and UnInit not yet having run.
        /// </summary>
        private EventReceiver mEventReceiver;
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Open registers these events and Close unregisters them. They reach OnEvent only while
        /// the panel is open, so its handlers can use the per-open members.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD);
            this.mEventReceiver.RegisterEvent(EEventName.SwichKengWei);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            this.mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
        }

        private void UnRegistNonPersistenEvent()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD);
            this.mEventReceiver.UnregisterEvent(EEventName.SwichKengWei);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// The receiver routes every registered event to OnEvent. EN_KengWei_AttriUpdate_FYUnlock
        /// is registered here for the whole module lifetime rather than per open.
        /// </summary>
        public override void Init()
        {
            this.mPersistenLogicMember = new PersistenLogicMember();
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            this.RegistPersistenEvent();
            this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Reverses Init. It unregisters the lifetime event before dropping the receiver, because
        /// unregistering needs the receiver instance.
        /// </summary>
        public override void UnInit()
        {
            this.UnRegistPersistenEvent();
            this.mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Tears down the panel opened by Open, and only while it is open, so a second call does
        /// nothing.
        /// </summary>
        public override void Close()
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            // Events are unregistered before the member object is dropped, because the handlers
            // dereference it and the UI.
            this.UnRegistNonPersistenEvent();
            this.mNonPersistenLogicMember.Destory();
            this.mNonPersistenLogicMember = null;
            this.mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
            this.mUI2DBase = null;
            this.mState = UIModulesState.close;
            // Resets the activatable flags so the next Open starts with all five false.
            for (int i = 0; i < this.CanActiveFuyin.Length; i++)
            {
                this.CanActiveFuyin[i] = false;
            }
            this.finsh.Clear();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            // Posts EN_JIEYINREDPOINT with no parameters, after the unlock state may have changed,
            // so that listeners can recompute their red points.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JIEYINREDPOINT, null));
            this.ClosePost("");
        }

        /// <summary>
        /// Handles both the lifetime and the per-open registrations. Every path returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                    // Redraws owned counts for the requirements in GoodsIdList, which RrfreshUI
                    // last filled for a locked slot. It uses the same colors and flags as
                    // RrfreshUI. For example, owning 3 of a needed 5 shows "3/5" in red, shows the
                    // marker, greys the icon and sets that GoodsIsOK entry to false.
                    for (int m = 0; m < this.GoodsIdList.Count; m++)
                    {
                        int goodsCount = CommonUtils.GetGoodsCount(this.GoodsIdList[m]);
                        (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[m])).GetComponent<UILabel>().text = CommonUtils.NumberChangeKilo(goodsCount).ToString() + "/" + CommonUtils.NumberChangeKilo(this.GoodsNumList[m]).ToString();
                        UISprite goodsIcon = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mNeedGoodsIcon[m]);
                        if (goodsCount < this.GoodsNumList[m])
                        {
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[m]).GetComponent<UILabel>()).color = Color.red;
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNeedGoodsNum[m]).GetComponent<UILabel>()).color = Color.red;
                            CommonUtils.GetGameObject(this.mUI2DBase, this.mNeedGoodsWeiHuoQu[m]).SetActive(true);

                            KengWeiEquipmentQiangHua.BrightGreyIcon(goodsIcon, false);

                            this.GoodsIsOK[m] = false;
                        }
                        else
                        {
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[m]).GetComponent<UILabel>()).color = Color.green;
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNeedGoodsNum[m]).GetComponent<UILabel>()).color = Color.green;
                            CommonUtils.GetGameObject(this.mUI2DBase, this.mNeedGoodsWeiHuoQu[m]).SetActive(false);

                            KengWeiEquipmentQiangHua.BrightGreyIcon(goodsIcon, true);

                            this.GoodsIsOK[m] = true;
                        }
                    }
                    // Goods changes can turn a slot's red point on or off, so the points are
                    // recomputed after every goods update.
                    this.RefreshRedPointOnFuYin();
                    break;
                case EEventName.EN_SkillEND_CMD:
                    {
                        string skillName = evt.GetParam("SkillName") as string;
                        // "Come" is the animation that CreatHsJJScene plays. Checking
                        // mCameraChangeMoudle ignores that skill ending while no scene exists,
                        // since DestoryScene clears it.
                        if (skillName == "Come" && this.mNonPersistenLogicMember.mCameraChangeMoudle != null)
                        {
                            this.DestoryScene();
                            // CreatHsJJScene hid the top bar, and DestoryScene does not restore
                            // it, so it is re-enabled here.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.SetActive(true);
                            // The advancement request goes out only after the animation has
                            // finished and the scene has been removed, and it carries the
                            // currently shown job number.
                            NetProto.MsgKengWeiJinJie msgKengWeiJinJie = new NetProto.MsgKengWeiJinJie();
                            msgKengWeiJinJie.kw_index = (eFormationJob)this.CurrentKengweiIndex;
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKengWeiJinJie, msgKengWeiJinJie, ENetSession.ENS_C2S);
                        }
                        break;
                    }
                case EEventName.SwichKengWei:
                    {
                        // CurrentKengweiIndex is updated only after the existence check, so after
                        // the message it still points at the shown position. Open thresholds are
                        // read at position - 1.
                        int jobIndex = (int)evt.GetParam("mJob");
                        KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)jobIndex);
                        if (kengWeiInfoByJob == null)
                        {
                            this.BoxMsg(CommonUtils.KengweiOpenTiaojian(this.JJCWin[jobIndex - 1], this.FB[jobIndex - 1], this.Le[jobIndex - 1]));
                            return false;
                        }
                        if (kengWeiInfoByJob != null)
                        {
                            this.CurrentKengweiIndex = jobIndex;
                            this.GetKnngweiFuyinInfo(this.CurrentKengweiIndex);
                            this.RefreshShuXing();
                            this.EnterJinjiePintu();
                        }
                        break;
                    }
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    {
                        // The unlock table is looked up at the maximum level minus 1 when the
                        // position is at the maximum level. For example, with a maximum of 6, a
                        // position at level 6 reads level 5's entry for the selected slot. This is
                        // the same clamp used by GetKnngweiFuyinInfo and RrfreshUI.
                        KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo((this.mNonPersistenLogicMember.mKengWei.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel) ? (this.mNonPersistenLogicMember.mMAXJinJieLevel - 1) : this.mNonPersistenLogicMember.mKengWei.mJinJieLevel, this.currentActiveFuyin);
                        if (PlayState.mainPlayer.Attribute.mCurJinBi < kengWeiUnlockDictInfo.needGold)
                        {
                            this.mNonPersistenLogicMember.needgolds.text = CommonUtils.NumberChangeKilo(kengWeiUnlockDictInfo.needGold).ToString();
                            this.mNonPersistenLogicMember.needgolds.color = Color.red;
                        }
                        else
                        {
                            this.mNonPersistenLogicMember.needgolds.text = CommonUtils.NumberChangeKilo(kengWeiUnlockDictInfo.needGold).ToString();
                            this.mNonPersistenLogicMember.needgolds.color = Color.white;
                        }
                        this.RefreshRedPointOnFuYin();
                        break;
                    }
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo((this.mNonPersistenLogicMember.mKengWei.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel) ? (this.mNonPersistenLogicMember.mMAXJinJieLevel - 1) : this.mNonPersistenLogicMember.mKengWei.mJinJieLevel, this.currentActiveFuyin);
                        // Only the color is updated here. The label text comes from RrfreshUI.
                        if (PlayState.mainPlayer.Attribute.mLevel < kengWeiUnlockDictInfo.levellimit)
                        {
                            this.mNonPersistenLogicMember.levelLimit.color = Color.red;
                        }
                        else
                        {
                            this.mNonPersistenLogicMember.levelLimit.color = Color.green;
                        }
                        this.RefreshRedPointOnFuYin();
                        break;
                    }
                case EEventName.BATTLEPOWCHANGE:
                    {
                        // A fight-power popup is shown only for an increase. It tweens from the
                        // stored baseline to the new maximum, reusing an already open popup. For
                        // example, from a baseline of 1000 to 1200 it animates 1000→1200 and
                        // stores 1200. A decrease leaves the baseline unchanged.
                        int maxFightPow = PlayState.mainPlayer.mCompleteMember.MaxFightPow;
                        if (maxFightPow - this.mNonPersistenLogicMember.mBattlePow > 0)
                        {
                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween(this.mNonPersistenLogicMember.mBattlePow, maxFightPow, true);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open(this.mNonPersistenLogicMember.mBattlePow, maxFightPow, true);
                            }
                            this.mNonPersistenLogicMember.mBattlePow = maxFightPow;
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Builds the panel for the given job number. The steps are ordered: the member object and
        /// UI must exist before labels are cached, and the sprite lists must exist before
        /// GetKnngweiFuyinInfo draws slots. A second call while open returns at once.
        /// </summary>
        public void Open(int kengweiIndex, int curfuyin = 1)
        {
            if (this.mState == UIModulesState.open)
            {
                return;
            }
            this.mNonPersistenLogicMember = new NonPersistenLogicMember();
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            this.mUI2DBase.Show("");
            // mState becomes open before any drawing, so server replies arriving during the rest
            // of Open pass their open checks.
            this.mState = UIModulesState.open;
            this.RegistNonPersistenEvent();
            TopUI uIModules = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            UIEventListener.VoidDelegate cb = new UIEventListener.VoidDelegate(this.CliseClick);
            string title = StrTable.getStr(100637u, "Code.txt");
            List<PublicEnum.MoneyType> moneyType = new List<PublicEnum.MoneyType> { PublicEnum.MoneyType.MT_TILI, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi };
            // Puts a back button in the top bar that calls CliseClick, with a title string and
            // four currency displays. Close undoes this through UnRegisterBackEvent.
            uIModules.RegisterBackEvent(cb, title, moneyType);
            this.mNonPersistenLogicMember.needgolds = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jieyinGolds)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.levelLimit = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.LevelLimit)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.attack = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mattack)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.spell = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mspell)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.armor = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.marmor)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.spellres = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mspellres)).GetComponent<UILabel>();
            this.mNonPersistenLogicMember.hp = (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mhp)).GetComponent<UILabel>();
            // The maximum JinJie level is read once per open. Every "at max level" check and table
            // clamp in this file compares against this cached value.
            this.mNonPersistenLogicMember.mMAXJinJieLevel = Singleton<KengWeiJinJieMrg>.GetSingleton().GetJinJieMaxLevel();
            this.FB = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(1);
            this.Le = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(2);
            this.JJCWin = Singleton<GlobalSetup>.GetSingleton().GetHsOpen(3);
            this.mNonPersistenLogicMember.mXuanZhongParticle = CommonUtils.GetGameObject(this.mUI2DBase, this.mXuanZhongParticle);
            // Binds the activate button to SendMsgByFuyinActive through UIButtonDelayMgr.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jihuoBtn)).gameObject, 4, new UIEventListener.VoidDelegate[] { this.SendMsgByFuyinActive }, null, null, false);
            // Baseline for the BATTLEPOWCHANGE popup, taken at open time so that only gains made
            // while the panel is open are shown.
            this.mNonPersistenLogicMember.mBattlePow = PlayState.mainPlayer.mCompleteMember.MaxFightPow;
            this.AllFuyin.Clear();
            this.AllFuyinLine.Clear();
            // Each slot's sprite and link line are cached at the same index, and each slot gets a
            // click handler.
            for (int i = 0; i < this.mFyin.Length; i++)
            {
                this.AllFuyin.Add(this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mFyin[i]).GetComponent<UISprite>());
                this.AllFuyinLine.Add(this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mFyinline[i]).GetComponent<UISprite>());
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mFyin[i])).gameObject, 0, new UIEventListener.VoidDelegate[] { this.FuCaoCutOnClick }, null, null, false);
            }
            this.Fuyin.Clear();
            this.Fuyin.Add(this.jie1);
            this.Fuyin.Add(this.jie2);
            this.Fuyin.Add(this.jie3);
            this.Fuyin.Add(this.jie4);
            this.Fuyin.Add(this.jie5);
            this.Fuyin.Add(this.jie6);
            this.FuyinLine.Clear();
            this.FuyinLine.Add(this.lianjiexian1);
            this.FuyinLine.Add(this.lianjiexian2);
            this.FuyinLine.Add(this.lianjiexian3);
            this.FuyinLine.Add(this.lianjiexian4);
            this.FuyinLine.Add(this.lianjiexian5);
            this.FuyinLine.Add(this.lianjiexian6);
            this.CurrentKengweiIndex = kengweiIndex;
            // Slot data is loaded, and advancement checked, only for an existing position. The stat
            // readout then comes from GetCurShuXing, which gives zeros for a missing one.
            if (PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiIndex) != null)
            {
                this.GetKnngweiFuyinInfo(kengweiIndex);
            }
            this.RefreshShuXing();
            // mKengWei is set only by GetKnngweiFuyinInfo, so the advancement check runs only when
            // a position was loaded above.
            if (this.mNonPersistenLogicMember.mKengWei != null)
            {
                this.EnterJinjiePintu();
            }
            this.RefreshRedPointOnFuYin();
            this.OpenPost();
        }

        /// <summary>
        /// Selects a slot clicked by the player and shows its costs or unlocked text.
        /// </summary>
        private void FuCaoCutOnClick(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            // The slot number comes from the object name. For example, "fuyin_3" gives 3, which is
            // used 1-based everywhere else.
            int slot = int.Parse(go.name.Split('_')[1]);
            // Clicks are ignored on the slot that is already selected and on any slot numbered
            // above the unlock table's count for this level. For example, in a three-entry table a
            // click on slot 4 does nothing.
            if (slot == this.currentActiveFuyin || slot > this.mNonPersistenLogicMember.mCurCanLockFuCao)
            {
                return;
            }
            this.currentActiveFuyin = slot;
            this.RrfreshUI(this.currentActiveFuyin);
            CommonUtils.AddChild(go, this.mNonPersistenLogicMember.mXuanZhongParticle);
            this.mNonPersistenLogicMember.mXuanZhongParticle.transform.localPosition = new Vector3(0f, -8f, 0f);
        }

        /// <summary>
        /// Loads the position, draws all five slots and selects the first one not yet unlocked,
        /// then refreshes the side panel and links. It dereferences the player's position without a
        /// null check, so callers must make sure it exists.
        /// </summary>
        private void GetKnngweiFuyinInfo(int kengweiindex)
        {
            this.CurrentKengweiIndex = kengweiindex;
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            this.mNonPersistenLogicMember.mKengWei = kengWeiInfoByJob;
            KengWeiJinJie kengWeiJinJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWeiInfoByJob.mJinJieLevel);
            int mJinJieLevel = kengWeiInfoByJob.mJinJieLevel;
            List<KengWeiUnlock> allfuyin = new List<KengWeiUnlock>();
            // At the maximum level, the table for maximum minus 1 is shown, so a maxed position
            // still draws that level's slots as unlocked.
            allfuyin = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)((kengWeiInfoByJob.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel) ? (this.mNonPersistenLogicMember.mMAXJinJieLevel - 1) : kengWeiInfoByJob.mJinJieLevel));
            // The table's count is the number of selectable slots and limits the clicks accepted
            // by FuCaoCutOnClick.
            this.mNonPersistenLogicMember.mCurCanLockFuCao = allfuyin.Count;
            CommonUtils.GetComponent<UILabel>(this.mUI2DBase, mPinJie).text = CommonUtils.TianFuTextColor(kengWeiJinJieInfo.PinZhiName, (uint)kengWeiJinJieInfo.colortype);
            this.CurKengweiLock = false;
            int mLevel = (int)PlayState.mainPlayer.Attribute.mLevel;
            // Defaults to slot 1 when every table slot is already unlocked. For example, unlock
            // flags [T, T, F, F, F] with a five-entry table select slot 3, while [T, T, T] with
            // three entries keeps 1.
            this.currentActiveFuyin = 1;
            for (int i = 0; i < allfuyin.Count; i++)
            {
                if (!kengWeiInfoByJob.mFYUnlockPos[i])
                {
                    this.currentActiveFuyin = i + 1;
                    break;
                }
            }
            // Moves the shared selection effect under the chosen slot and restarts it through
            // HandleCreate(null).
            CommonUtils.AddChild(CommonUtils.GetGameObject(this.mUI2DBase, this.mFyin[this.currentActiveFuyin - 1]), this.mNonPersistenLogicMember.mXuanZhongParticle);
            this.mNonPersistenLogicMember.mXuanZhongParticle.transform.localPosition = new Vector3(0f, -8f, 0f);
            this.mNonPersistenLogicMember.mXuanZhongParticle.GetComponent<NGUIParticle>().HandleCreate(null);
            for (int j = 0; j < this.CanActiveFuyin.Length; j++)
            {
                GameObject lockLevelObj = CommonUtils.GetGameObject(this.mUI2DBase, this.mFuYinLockLevel[j]);
                UILabel valueLabel = CommonUtils.GetComponent<UILabel>(this.mUI2DBase, this.mFuYinLockValue[j]);
                valueLabel.gameObject.SetActive(true);
                // Slots within the table's count are shown and styled. The rest are hidden, reset
                // to a fixed sprite, and lose their value label.
                if (j < allfuyin.Count)
                {
                    this.AllFuyin[j].gameObject.SetActive(true);
                    // Exactly three table entries use the dedicated positions. Any other count
                    // repositions only slots 1 to 3.
                    if (allfuyin.Count == 3)
                    {
                        this.AllFuyin[j].transform.localPosition = this.mPosFor3[j];
                    }
                    else if (j < 3)
                    {
                        this.AllFuyin[j].transform.localPosition = this.mPosFor5[j];
                    }
                    // A slot counts as unlocked when its flag is set or the position is at the
                    // maximum level. Such slots get the colortype's entry-0 sprite and both
                    // particle effects.
                    if (kengWeiInfoByJob.mFYUnlockPos[j] || kengWeiInfoByJob.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel)
                    {
                        this.AllFuyin[j].spriteName = this.Fuyin[kengWeiJinJieInfo.colortype - 1][0];
                        this.AllFuyin[j].transform.FindChild(this.pat).GetComponent<NGUIParticle>().HandleCreate(this.EffJieSuo[kengWeiJinJieInfo.colortype - 1]);
                        this.AllFuyin[j].transform.FindChild(this.ParticleCenter).GetComponent<NGUIParticle>().HandleCreate(this.EffJiHuoNew[kengWeiJinJieInfo.ParticleName]);
                        lockLevelObj.SetActive(false);
                        valueLabel.color = Color.green;
                    }
                    else
                    {
                        // A locked slot gets the entry-2 sprite, has its effects removed, and is
                        // recorded in CanActiveFuyin.
                        this.AllFuyin[j].spriteName = this.Fuyin[kengWeiJinJieInfo.colortype - 1][2];
                        lockLevelObj.SetActive(false);
                        valueLabel.color = Color.green;
                        this.CanActiveFuyin[j] = true;
                        this.AllFuyin[j].transform.FindChild(this.pat).GetComponent<NGUIParticle>().HandleDelete();
                        this.AllFuyin[j].transform.FindChild(this.ParticleCenter).GetComponent<NGUIParticle>().HandleDelete();
                    }
                    // The value label shows the first non-zero stat in the order attack, spell,
                    // armor, spellRes, and shows hp only when all four are zero.
                    // UpdateKengweiUnlockInfo uses the same order to pick which label to animate.
                    if ((double)allfuyin[j].attack != 0.0)
                    {
                        valueLabel.text = string.Format(StrTable.getStr(100638u, "Code.txt"), (int)allfuyin[j].attack);
                    }
                    else if ((double)allfuyin[j].spell != 0.0)
                    {
                        valueLabel.text = string.Format(StrTable.getStr(100639u, "Code.txt"), (int)allfuyin[j].spell);
                    }
                    else if ((double)allfuyin[j].armor != 0.0)
                    {
                        valueLabel.text = string.Format(StrTable.getStr(100640u, "Code.txt"), (int)allfuyin[j].armor);
                    }
                    else if ((double)allfuyin[j].spellRes != 0.0)
                    {
                        valueLabel.text = string.Format(StrTable.getStr(100641u, "Code.txt"), (int)allfuyin[j].spellRes);
                    }
                    else
                    {
                        valueLabel.text = string.Format(StrTable.getStr(100642u, "Code.txt"), (int)allfuyin[j].hp);
                    }
                }
                else
                {
                    this.AllFuyin[j].gameObject.SetActive(false);
                    this.AllFuyin[j].spriteName = "HSJY_bai_kong";
                    lockLevelObj.SetActive(false);
                    valueLabel.gameObject.SetActive(false);
                }
            }
            // The side panel and links are drawn after the slot loop, from the freshly chosen
            // selection.
            this.RrfreshUI(this.currentActiveFuyin);
            this.RefershFuYinLine();
        }

        /// <summary>
        /// Draws links 2 to 5 as active or inactive. Unlike the slot drawing, it reads the unlock
        /// table at the unclamped level, and it treats every slot as unlocked at the maximum level.
        /// </summary>
        private void RefershFuYinLine()
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)this.CurrentKengweiIndex);
            KengWeiJinJie kengWeiJinJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWeiInfoByJob.mJinJieLevel);
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)kengWeiInfoByJob.mJinJieLevel);
            UISprite altLine1 = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mlianjiexiannew[0]);
            UISprite altLine2 = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mlianjiexiannew[1]);
            bool[] unlockedPos = kengWeiInfoByJob.mFYUnlockPos;
            if (kengWeiInfoByJob.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel)
            {
                // A five-entry array is used so all four link checks can index up to 4, whatever
                // length mFYUnlockPos has.
                unlockedPos = new bool[5] { true, true, true, true, true};
            }
            if (unlockedPos[0] && unlockedPos[1])
            {
                // At level 1 or below with a three-entry table, links 1-2 and 2-3 switch to the
                // lianjiexiannew sprites and the regular lines are hidden. This matches the
                // mPosFor3 layout. At any other level or count, the regular lines are used.
                if (kengWeiInfoByJob.mJinJieLevel <= 1 && kengWeiUnlockListInfo.Count == 3)
                {
                    this.AllFuyinLine[1].gameObject.SetActive(false);
                    altLine1.gameObject.SetActive(true);
                    altLine1.spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
                }
                else
                {
                    this.AllFuyinLine[1].gameObject.SetActive(true);
                    altLine1.gameObject.SetActive(false);
                    this.AllFuyinLine[1].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
                }
            }
            else if (kengWeiInfoByJob.mJinJieLevel <= 1 && kengWeiUnlockListInfo.Count == 3)
            {
                this.AllFuyinLine[1].gameObject.SetActive(false);
                altLine1.gameObject.SetActive(true);
                altLine1.spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
            else
            {
                this.AllFuyinLine[1].gameObject.SetActive(true);
                altLine1.gameObject.SetActive(false);
                this.AllFuyinLine[1].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
            if (unlockedPos[1] && unlockedPos[2])
            {
                if (kengWeiInfoByJob.mJinJieLevel <= 1 && kengWeiUnlockListInfo.Count == 3)
                {
                    this.AllFuyinLine[2].gameObject.SetActive(false);
                    altLine2.gameObject.SetActive(true);
                    altLine2.spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
                }
                else
                {
                    this.AllFuyinLine[2].gameObject.SetActive(true);
                    altLine2.gameObject.SetActive(false);
                    this.AllFuyinLine[2].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
                }
            }
            else if (kengWeiInfoByJob.mJinJieLevel <= 1 && kengWeiUnlockListInfo.Count == 3)
            {
                this.AllFuyinLine[2].gameObject.SetActive(false);
                altLine2.gameObject.SetActive(true);
                altLine2.spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
            else
            {
                this.AllFuyinLine[2].gameObject.SetActive(true);
                altLine2.gameObject.SetActive(false);
                this.AllFuyinLine[2].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
            // Links 3-4 and 4-5 have no alternative sprites and are only re-skinned. This method
            // never changes whether they are shown.
            if (unlockedPos[2] && unlockedPos[3])
            {
                this.AllFuyinLine[3].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
            }
            else
            {
                this.AllFuyinLine[3].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
            if (unlockedPos[3] && unlockedPos[4])
            {
                this.AllFuyinLine[4].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][1];
            }
            else
            {
                this.AllFuyinLine[4].spriteName = this.FuyinLine[kengWeiJinJieInfo.colortype - 1][0];
            }
        }

        /// <summary>
        /// Fills the side panel for slot curfuyincao (1-based). It shows costs for a locked slot, a
        /// status text for an unlocked one, or the max-level panel. It reads the position fresh, so
        /// CurrentKengweiIndex must name an existing position.
        /// </summary>
        private void RrfreshUI(int curfuyincao)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)this.CurrentKengweiIndex);
            KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo((kengWeiInfoByJob.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel) ? (this.mNonPersistenLogicMember.mMAXJinJieLevel - 1) : kengWeiInfoByJob.mJinJieLevel, curfuyincao);
            KengWeiJinJie kengWeiJinJieInfo = Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(kengWeiInfoByJob.mJinJieLevel);
            // At the maximum level, only the MaxLevel panel is shown and the costs are not
            // rebuilt, so GoodsIdList keeps its previous contents.
            if (kengWeiInfoByJob.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel)
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.GoodsPanel).gameObject.SetActive(false);
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jihuoPanel).gameObject.SetActive(false);
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mMaxLevel).gameObject.SetActive(true);
            }
            else
            {
                this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mMaxLevel).gameObject.SetActive(false);
                if (kengWeiInfoByJob.mFYUnlockPos[curfuyincao - 1])
                {
                    this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.GoodsPanel).gameObject.SetActive(false);
                    this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jihuoPanel).gameObject.SetActive(true);
                    // Tests only the first mCurCanLockFuCao flags. For example, with three table
                    // slots and flags [T, T, T, F, F] it counts as all unlocked and picks string
                    // 100643.
                    bool allUnlocked = true;
                    for (int i = 0; i < kengWeiInfoByJob.mFYUnlockPos.Length; i++)
                    {
                        if (i < this.mNonPersistenLogicMember.mCurCanLockFuCao && !kengWeiInfoByJob.mFYUnlockPos[i])
                        {
                            allUnlocked = false;
                            break;
                        }
                    }
                    string unlockedText;
                    if (allUnlocked)
                    {
                        unlockedText = StrTable.getStr(100643u, "Code.txt");
                    }
                    else
                    {
                        unlockedText = StrTable.getStr(100644u, "Code.txt");
                    }
                    this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jihuoText).GetComponent<UILabel>().text = unlockedText;
                }
                else
                {
                    this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.GoodsPanel).gameObject.SetActive(true);
                    this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.jihuoPanel).gameObject.SetActive(false);
                    // Requirement slots whose id is "0" are skipped, and the rest are packed to
                    // the front. For example, if only goods 1 and goods 3 are set, they become
                    // list entries 0 and 1 and are drawn in cost items 1 and 2.
                    this.GoodsIdList.Clear();
                    this.GoodsNumList.Clear();
                    if (kengWeiUnlockDictInfo.needgoods1id != "0")
                    {
                        this.GoodsIdList.Add(kengWeiUnlockDictInfo.needgoods1id);
                        this.GoodsNumList.Add(kengWeiUnlockDictInfo.needgoods1cnum);
                    }
                    if (kengWeiUnlockDictInfo.needgoods2id != "0")
                    {
                        this.GoodsIdList.Add(kengWeiUnlockDictInfo.needgoods2id);
                        this.GoodsNumList.Add(kengWeiUnlockDictInfo.needgoods2cnum);
                    }
                    if (kengWeiUnlockDictInfo.needgoods3id != "0")
                    {
                        this.GoodsIdList.Add(kengWeiUnlockDictInfo.needgoods3id);
                        this.GoodsNumList.Add(kengWeiUnlockDictInfo.needgoods3cnum);
                    }
                    if (kengWeiUnlockDictInfo.needgoods4id != "0")
                    {
                        this.GoodsIdList.Add(kengWeiUnlockDictInfo.needgoods4id);
                        this.GoodsNumList.Add(kengWeiUnlockDictInfo.needgoods4cnum);
                    }
                    // For each requirement, draws the owned/needed text and builds an AnyItemUI on
                    // the matching item root from the goods config. A click on the item opens
                    // HuoquTujin instead of the default press behaviour.
                    for (int j = 0; j < this.GoodsIdList.Count; j++)
                    {
                        int goodsCount = CommonUtils.GetGoodsCount(this.GoodsIdList[j]);
                        (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[j])).GetComponent<UILabel>().text = CommonUtils.NumberChangeKilo(goodsCount).ToString() + "/" + CommonUtils.NumberChangeKilo(this.GoodsNumList[j]).ToString();
                        AnyItemInfo anyItemInfo = new AnyItemInfo();
                        anyItemInfo.mID = this.GoodsIdList[j];
                        GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(anyItemInfo.mID);
                        anyItemInfo.mPinZhi = (PinZhi)propertyCfg.mQuality;
                        anyItemInfo.mNum = this.GoodsNumList[j];
                        anyItemInfo.mName = propertyCfg.mDisplayName;
                        anyItemInfo.mOnClick = new UIEventListener.VoidDelegate(this.HuoquTujin);
                        anyItemInfo.Icon[0] = propertyCfg.mIconAtlasName;
                        anyItemInfo.Icon[1] = propertyCfg.mIconSpriteName;
                        anyItemInfo.mDefaultOnPressEnable = false;
                        new AnyItemUI(this, CommonUtils.GetGameObject(this.mUI2DBase.GameObject, this.mJieyinGoods[j]), anyItemInfo);
                        UISprite goodsIcon = CommonUtils.GetComponent<UISprite>(this.mUI2DBase, this.mNeedGoodsIcon[j]);
                        if (goodsCount < this.GoodsNumList[j])
                        {
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[j]).GetComponent<UILabel>()).color = Color.red;
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNeedGoodsNum[j]).GetComponent<UILabel>()).color = Color.red;
                            CommonUtils.GetGameObject(this.mUI2DBase, this.mNeedGoodsWeiHuoQu[j]).SetActive(true);
                            KengWeiEquipmentQiangHua.BrightGreyIcon(goodsIcon, false);
                            this.GoodsIsOK[j] = false;
                        }
                        else
                        {
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mCurGoodsNum[j]).GetComponent<UILabel>()).color = Color.green;
                            (this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, this.mNeedGoodsNum[j]).GetComponent<UILabel>()).color = Color.green;
                            CommonUtils.GetGameObject(this.mUI2DBase, this.mNeedGoodsWeiHuoQu[j]).SetActive(false);
                            KengWeiEquipmentQiangHua.BrightGreyIcon(goodsIcon, true);
                            this.GoodsIsOK[j] = true;
                        }
                    }
                    // Shows exactly as many cost items as there are requirements and places them
                    // with the layout for that count. Items beyond the count are hidden.
                    for (int k = 0; k < this.mJieyinGoods.Length; k++)
                    {
                        if (this.GoodsIdList.Count == 1)
                        {
                            if (k < this.GoodsIdList.Count)
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(true);
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).transform.localPosition = this.mGoodsPos1;
                            }
                            else
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(false);
                            }
                        }
                        if (this.GoodsIdList.Count == 2)
                        {
                            if (k < this.GoodsIdList.Count)
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(true);
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).transform.localPosition = this.mGoodsPos2[k];
                            }
                            else
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(false);
                            }
                        }
                        if (this.GoodsIdList.Count == 3)
                        {
                            if (k < this.GoodsIdList.Count)
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(true);
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).transform.localPosition = this.mGoodsPos3[k];
                            }
                            else
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(false);
                            }
                        }
                        if (this.GoodsIdList.Count == 4)
                        {
                            if (k < this.GoodsIdList.Count)
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(true);
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).transform.localPosition = this.mGoodsPos4[k];
                            }
                            else
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mJieyinGoods[k]).SetActive(false);
                            }
                        }

                    }
                    if (PlayState.mainPlayer.Attribute.mCurJinBi < kengWeiUnlockDictInfo.needGold)
                    {
                        this.mNonPersistenLogicMember.needgolds.text = CommonUtils.NumberChangeKilo(kengWeiUnlockDictInfo.needGold).ToString();
                        this.mNonPersistenLogicMember.needgolds.color = Color.red;
                    }
                    else
                    {
                        this.mNonPersistenLogicMember.needgolds.text = CommonUtils.NumberChangeKilo(kengWeiUnlockDictInfo.needGold).ToString();
                        this.mNonPersistenLogicMember.needgolds.color = Color.white;
                    }
                    
                    PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)this.CurrentKengweiIndex);
                    // The level label text is the formatted levellimit of the selected slot's
                    // table entry.
                    string levelLimitText = string.Format(StrTable.getStr(100646u, "Code.txt"), kengWeiUnlockDictInfo.levellimit);
                    this.mNonPersistenLogicMember.levelLimit.text = levelLimitText;
                    if (PlayState.mainPlayer.Attribute.mLevel < kengWeiUnlockDictInfo.levellimit)
                    {
                        this.mNonPersistenLogicMember.levelLimit.color = Color.red;
                    }
                    else
                    {
                        this.mNonPersistenLogicMember.levelLimit.color = Color.green;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the five cumulative stat labels from GetCurShuXing as "+N", with the value
        /// truncated to int.
        /// </summary>
        private void RefreshShuXing()
        {
            List<float> curShuXing = new List<float>();
            curShuXing = GetCurShuXing(this.CurrentKengweiIndex);
            // Any NumberTextGrowScript left by UpdateKengweiUnlockInfo is removed immediately, so
            // none stays attached to a label when its plain text is set below.
            if (this.mNonPersistenLogicMember.attack.GetComponent<NumberTextGrowScript>() != null)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.attack.GetComponent<NumberTextGrowScript>());
            }
            if (this.mNonPersistenLogicMember.armor.GetComponent<NumberTextGrowScript>() != null)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.armor.GetComponent<NumberTextGrowScript>());
            }
            if (this.mNonPersistenLogicMember.spell.GetComponent<NumberTextGrowScript>() != null)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.spell.GetComponent<NumberTextGrowScript>());
            }
            if (this.mNonPersistenLogicMember.spellres.GetComponent<NumberTextGrowScript>() != null)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.spellres.GetComponent<NumberTextGrowScript>());
            }
            if (this.mNonPersistenLogicMember.hp.GetComponent<NumberTextGrowScript>() != null)
            {
                UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.hp.GetComponent<NumberTextGrowScript>());
            }

            // GetCurShuXing returns attack, spell, armor, spellRes, hp at indices 0 to 4. The
            // label order here differs, but each index matches its label.
            this.mNonPersistenLogicMember.attack.text = "+" + (int)curShuXing[0];
            this.mNonPersistenLogicMember.armor.text = "+" + (int)curShuXing[2];
            this.mNonPersistenLogicMember.spell.text = "+" + (int)curShuXing[1];
            this.mNonPersistenLogicMember.spellres.text = "+" + (int)curShuXing[3];
            this.mNonPersistenLogicMember.hp.text = "+" + (int)curShuXing[4];
        }

        /// <summary>
        /// Returns the cumulative bonuses of a position as [attack, spell, armor, spellRes, hp]. It
        /// adds the JinJie entries for levels 2..L, every unlock entry of levels 1..L-1, and the
        /// unlocked slots of level L. For example, at L = 3 it adds JinJie levels 2 and 3, all
        /// slots of levels 1 and 2, and the flagged slots of level 3. A missing position gives five
        /// zeros.
        /// </summary>
        public static List<float> GetCurShuXing(int CurKengweiIndex)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)CurKengweiIndex);
            if (kengWeiInfoByJob == null)
            {
                Debug.LogWarning("当前坑位出问题啦， 报空坑位号是： " + CurKengweiIndex);
                return new List<float>
                {
                    0f,
                    0f,
                    0f,
                    0f,
                    0f
                };
            }
            int mJinJieLevel = kengWeiInfoByJob.mJinJieLevel;
            float advanceAttack = 0f;
            float advanceSpell = 0f;
            float advanceArmor = 0f;
            float advanceSpellRes = 0f;
            float advanceHp = 0f;
            for (int i = 2; i <= mJinJieLevel; i++)
            {
                advanceAttack += Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(i).jieAttack;
                advanceSpell += Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(i).jieSpell;
                advanceArmor += Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(i).jieArmor;
                advanceSpellRes += Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(i).jieSpellRes;
                advanceHp += Singleton<KengWeiJinJieMrg>.GetSingleton().GetKengWeiJinJieInfo(i).jieHp;
            }
            float unlockAttack = 0f;
            float unlockSpell = 0f;
            float unlockArmor = 0f;
            float unlockSpellRes = 0f;
            float unlockHp = 0f;
            // Every slot of each lower level counts in full, regardless of the current flags,
            // since those levels are already completed.
            for (int j = 1; j < mJinJieLevel; j++)
            {
                for (int k = 1; k <= Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)j).Count; k++)
                {
                    unlockAttack += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(j, k).attack;
                    unlockSpell += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(j, k).spell;
                    unlockArmor += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(j, k).armor;
                    unlockSpellRes += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(j, k).spellRes;
                    unlockHp += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(j, k).hp;
                }
            }
            for (int l = 1; l <= kengWeiInfoByJob.mFYUnlockPos.Length; l++)
            {
                if (kengWeiInfoByJob.mFYUnlockPos[l - 1])
                {
                    // An unlocked flag with no table entry at the current level adds nothing and
                    // logs an error.
                    if (Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l) != null)
                    {
                        unlockAttack += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l).attack;
                        unlockSpell += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l).spell;
                        unlockArmor += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l).armor;
                        unlockSpellRes += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l).spellRes;
                        unlockHp += Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, l).hp;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("解印属性未加入总属性");
                    }
                }
            }
            return new List<float>
            {
                advanceAttack + unlockAttack,
                advanceSpell + unlockSpell,
                advanceArmor + unlockArmor,
                advanceSpellRes + unlockSpellRes,
                advanceHp + unlockHp
            };
        }

        /// <summary>
        /// Starts the advancement scene when every table slot at the current level is unlocked. It
        /// does nothing at the maximum level or while either pioneer commander position is missing.
        /// </summary>
        private void EnterJinjiePintu()
        {
            bool allUnlocked = true;
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)this.mNonPersistenLogicMember.mKengWei.mJinJieLevel);
            if (this.mNonPersistenLogicMember.mKengWei.mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel)
            {
                return;
            }
            // Only flags within the table's count are checked. For example, three entries with
            // flags [T, T, T, F, F] qualify.
            for (int i = 0; i < this.mNonPersistenLogicMember.mKengWei.mFYUnlockPos.Length; i++)
            {
                if (i < kengWeiUnlockListInfo.Count && !this.mNonPersistenLogicMember.mKengWei.mFYUnlockPos[i])
                {
                    allUnlocked = false;
                    break;
                }
            }
            if (allUnlocked)
            {
                if (PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_PioneerCommander_1) == null || PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_PioneerCommander_2) == null)
                {
                    return;
                }

                // JinjieLevelUpUI is closed before the scene is built.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjieLevelUpUI>().Close();
                this.CreatHsJJScene();
            }
        }

        /// <summary>
        /// Builds a temporary scene far from the UI and plays "Come" on a model in it. When that
        /// skill ends, the EN_SkillEND_CMD handler calls DestoryScene and sends the advancement
        /// request. While the scene exists, touch input, all UI and the top bar are disabled.
        /// </summary>
        private void CreatHsJJScene()
        {
            Singleton<InputManager>.GetSingleton().mEasyTouchEnable = false;
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[0]);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().mUI2DBase.SetActive(false);
            // The camera is placed at the scene root's position plus (0, 0, -3.64) with no
            // rotation. It therefore looks along +z at the plane, 29.59 units ahead of the root,
            // and at the model, 15 units ahead of the root.
            this.mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0f, 0f, -3.64f) + new Vector3(45000f, -5000f, 7000f), Quaternion.Euler(new Vector3(0f, 0f, 0f)), 30f, -1f);
            this.mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.CallCard);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            // Everything created below is parented to this root, so destroying the root in
            // DestoryScene removes the plane as well.
            this.mNonPersistenLogicMember.mSceneRoot = new GameObject("HunSiJinJie");

            this.mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(45000f, -5000f, 7000f);
            this.mNonPersistenLogicMember.mSceneRoot.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            this.mNonPersistenLogicMember.mScene_Hsjj_plane = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_HSJJ_plane")) as GameObject;
            this.mNonPersistenLogicMember.mScene_Hsjj_plane.transform.parent = this.mNonPersistenLogicMember.mSceneRoot.transform;
            this.mNonPersistenLogicMember.mScene_Hsjj_plane.transform.localPosition = new Vector3(0f, 0f, 29.59f);
            this.mNonPersistenLogicMember.mScene_Hsjj_plane.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
            this.mNonPersistenLogicMember.mScene_Hsjj_plane.transform.localScale = new Vector3(2f, 2f, 2f);
            this.mNonPersistenLogicMember.mHsAnimtor = new UIRoleModelMoudle("HSJJ_01", this.mNonPersistenLogicMember.mSceneRoot, new Vector3(0f, -0.4f, 15f), new Vector3(0f, 180f, 0f), new Vector3(1f, 1f, 1f));
            this.mNonPersistenLogicMember.mHsAnimtor.PlaySkill("Come", false);
        }

        /// <summary>
        /// Reverses CreatHsJJScene in the opposite direction: UI, camera and render settings, then
        /// model and root, then input. The camera, render and model members must still be set,
        /// which the EN_SkillEND_CMD handler's null check on mCameraChangeMoudle assumes.
        /// </summary>
        private void DestoryScene()
        {
            Singleton<UIManager>.GetSingleton().RestoreHideAll();
            this.mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
            mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
            this.mNonPersistenLogicMember.mScene_Hsjj_plane = null;
            this.mNonPersistenLogicMember.mCameraChangeMoudle = null;
            mNonPersistenLogicMember.mRenderSettingChangeModule = null;
            this.mNonPersistenLogicMember.mHsAnimtor.Destory();
            this.mNonPersistenLogicMember.mHsAnimtor = null;
            UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mSceneRoot);
            this.mNonPersistenLogicMember.mSceneRoot = null;
            Singleton<InputManager>.GetSingleton().mEasyTouchEnable = true;
        }

        /// <summary>
        /// Click handler of a cost item. It opens the goods-acquisition UI for that requirement
        /// with the amount still missing.
        /// </summary>
        private void HuoquTujin(GameObject goodsItem)
        {
            GuideUI.Instance().GuideEnd(goodsItem.GetInstanceID());

            // Takes the text after the first '_' as a 1-based index into GoodsIdList. For example,
            // "RewardGoodsItem_2" selects entry 1.
            int itemNumber = int.Parse(goodsItem.name.Substring(goodsItem.name.IndexOf('_') + 1));
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
            // The shortfall is needed minus owned, or 0 when enough is owned. For example, owning
            // 3 of a needed 5 gives 2.
            int shortfall = (CommonUtils.GetGoodsCount(this.GoodsIdList[itemNumber - 1]) >= this.GoodsNumList[itemNumber - 1]) ? 0 : (this.GoodsNumList[itemNumber - 1] - CommonUtils.GetGoodsCount(this.GoodsIdList[itemNumber - 1]));
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(this.GoodsIdList[itemNumber - 1], shortfall);
        }

        /// <summary>
        /// Checks, in order, player level, goods, gold and the lock flag, and shows one message for
        /// the first failure. Only when all pass does it send MsgKengWeiUnlock for the selected
        /// slot of the shown position. The level and gold lookups use the unclamped JinJie level.
        /// </summary>
        private void SendMsgByFuyinActive(GameObject obj)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)this.CurrentKengweiIndex);
            uint jindan = PlayState.mainPlayer.Attribute.mLevel;
            int levellimit = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(kengWeiInfoByJob.mJinJieLevel, this.currentActiveFuyin).levellimit;
            if ((int)jindan < levellimit)
            {
                this.BoxMsg(string.Format(StrTable.getStr(100648u, "Code.txt"), levellimit));
                return;
            }
            int mCurJinBi = PlayState.mainPlayer.Attribute.mCurJinBi;
            int needGold = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(kengWeiInfoByJob.mJinJieLevel, this.currentActiveFuyin).needGold;
            // GoodsIsOK must be true for all four entries, including entries beyond the current
            // requirement count, which keep earlier values or their initial true.
            if (!this.GoodsIsOK[0] || !this.GoodsIsOK[1] || !this.GoodsIsOK[2] || !this.GoodsIsOK[3]) 
            {
                this.BoxMsg(StrTable.getStr(100579u, "Code.txt"));
                return;
            }
            if (mCurJinBi < needGold)
            {
            // A gold shortage is reported through JinBiLackMsg at depth Level_1920 rather than
            // through BoxMsg.
            CommonUtils.JinBiLackMsg(needGold,UI2DBase.DepthLevel.Level_1920);
            return;
            }
            if (this.CurKengweiLock)
            {
                this.BoxMsg(StrTable.getStr(100649u, "Code.txt"));
                return;
            }
            NetProto.MsgKengWeiUnlock msgKengWeiUnlock = new NetProto.MsgKengWeiUnlock();
            msgKengWeiUnlock.kw_index = (NetProto.eFormationJob)this.CurrentKengweiIndex;
            msgKengWeiUnlock.unlock_pos = this.currentActiveFuyin;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKengWeiJinJieUnlock, msgKengWeiUnlock, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Reply handler: on ret 0 it shows a success prompt and redraws slots and stats, then
        /// checks whether advancement can start. Any non-zero ret is ignored.
        /// </summary>
        public void UpdateJin(NetProto.MsgCommonRet info)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            if (info == null)
            {
                Debug.LogError("RoleLevelUI info is null");
                return;
            }
            int ret = info.ret;
            if (ret != 0)
            {
                return;
            }
            this.BoxMsg(StrTable.getStr(100650u, "Code.txt"));
            this.GetKnngweiFuyinInfo(this.CurrentKengweiIndex);
            this.RefreshShuXing();
            this.EnterJinjiePintu();
        }

        private void SendMsgByJInjie(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjiePintuUI>().Open();
        }

        /// <summary>
        /// Reply to MsgKengWeiUnlock. On success for the shown position it plays a sound, animates
        /// the stat the slot granted, redraws slots and checks advancement. Replies for another
        /// position still end the activate button's guide step.
        /// </summary>
        public void UpdateKengweiUnlockInfo(NetProto.MsgKengWeiUnlock info)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            if (info == null)
            {
                Debug.LogError("JieyinUI info is null");
                return;
            }
            NetProto.EKengWeiErrorType error_type = info.error_type;
            if (error_type != NetProto.EKengWeiErrorType.EKWET_None)
            {
                return;
            }
            GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(this.mUI2DBase, this.jihuoBtn).GetInstanceID());
            if ((int)info.kw_index != this.CurrentKengweiIndex)
            {
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_028", UISoundManager.UISoundType._force, 0f);
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)this.CurrentKengweiIndex);
            List<KengWeiUnlock> allfuyin = new List<KengWeiUnlock>();
            // Reads the table at the unclamped level and indexes it with the slot that was
            // requested. This must run before GetKnngweiFuyinInfo, which moves currentActiveFuyin
            // on to the next locked slot.
            allfuyin = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)kengWeiInfoByJob.mJinJieLevel);
            List<float> curShuXing = new List<float>();
            curShuXing = GetCurShuXing(this.CurrentKengweiIndex);
            // Animates only the label of the stat this slot grants, chosen with the same attack,
            // spell, armor, spellRes, hp priority as the slot value text. RefreshShuXing is not
            // called afterwards, so the grow script is left in place to run.
            if ((double)allfuyin[this.currentActiveFuyin - 1].attack != 0.0)
            {
                if (this.mNonPersistenLogicMember.attack.gameObject.GetComponent<NumberTextGrowScript>() == null)
                {
                    this.mNonPersistenLogicMember.attack.gameObject.AddComponent<NumberTextGrowScript>();
                }
                NumberTextGrowScript attackGrow = this.mNonPersistenLogicMember.attack.gameObject.GetComponent<NumberTextGrowScript>();
                attackGrow.Reset();
                attackGrow.value = (int)curShuXing[0];
                attackGrow.deltaValue = 1;
                attackGrow.prefixStr = "+";
                attackGrow.enabled = true;
            }
            else if ((double)allfuyin[this.currentActiveFuyin - 1].spell != 0.0)
            {
                if (this.mNonPersistenLogicMember.spell.gameObject.GetComponent<NumberTextGrowScript>() == null)
                {
                    this.mNonPersistenLogicMember.spell.gameObject.AddComponent<NumberTextGrowScript>();
                }
                NumberTextGrowScript spellGrow = this.mNonPersistenLogicMember.spell.gameObject.GetComponent<NumberTextGrowScript>();
                spellGrow.Reset();
                spellGrow.value = (int)curShuXing[1];
                spellGrow.deltaValue = 1;
                spellGrow.prefixStr = "+";
                spellGrow.enabled = true;
            }
            else if ((double)allfuyin[this.currentActiveFuyin - 1].armor != 0.0)
            {
                if (this.mNonPersistenLogicMember.armor.gameObject.GetComponent<NumberTextGrowScript>() == null)
                {
                    this.mNonPersistenLogicMember.armor.gameObject.AddComponent<NumberTextGrowScript>();
                }
                NumberTextGrowScript armorGrow = this.mNonPersistenLogicMember.armor.gameObject.GetComponent<NumberTextGrowScript>();
                armorGrow.Reset();
                armorGrow.value = (int)curShuXing[2];
                armorGrow.deltaValue = 1;
                armorGrow.prefixStr = "+";
                armorGrow.enabled = true;
            }
            else if ((double)allfuyin[this.currentActiveFuyin - 1].spellRes != 0.0)
            {
                if (this.mNonPersistenLogicMember.spellres.gameObject.GetComponent<NumberTextGrowScript>() == null)
                {
                    this.mNonPersistenLogicMember.spellres.gameObject.AddComponent<NumberTextGrowScript>();
                }
                NumberTextGrowScript spellResGrow = this.mNonPersistenLogicMember.spellres.gameObject.GetComponent<NumberTextGrowScript>();
                spellResGrow.Reset();
                spellResGrow.value = (int)curShuXing[3];
                spellResGrow.deltaValue = 1;
                spellResGrow.prefixStr = "+";
                spellResGrow.enabled = true;
            }
            else
            {
                if (this.mNonPersistenLogicMember.hp.gameObject.GetComponent<NumberTextGrowScript>() == null)
                {
                    this.mNonPersistenLogicMember.hp.gameObject.AddComponent<NumberTextGrowScript>();
                }
                NumberTextGrowScript hpGrow = this.mNonPersistenLogicMember.hp.gameObject.GetComponent<NumberTextGrowScript>();
                hpGrow.Reset();
                hpGrow.value = (int)curShuXing[4];
                hpGrow.deltaValue = 1;
                hpGrow.prefixStr = "+";
                hpGrow.enabled = true;
            }
            // The redraw moves the selection to the next slot not yet unlocked and may start the
            // advancement scene when this unlock completed the level.
            this.GetKnngweiFuyinInfo(this.CurrentKengweiIndex);
            this.EnterJinjiePintu();
            this.RefreshRedPointOnFuYin();
        }

        /// <summary>
        /// Reply to the advancement request: on ret 0 it redraws for the new level, opens
        /// PlayerLevelUpUI with the job number and posts JinJieSuccessForShowShuXing. Non-zero
        /// values are ignored.
        /// </summary>
        public void UpdateJinjie(NetProto.MsgCommonRet info)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            if (info == null)
            {
                Debug.LogError("RoleLevelUI info is null");
                return;
            }
            int ret = info.ret;
            if (ret == 0)
            {
                this.GetKnngweiFuyinInfo(this.CurrentKengweiIndex);
                this.RefreshShuXing();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PlayerLevelUpUI>().Open(this.CurrentKengweiIndex);
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.JinJieSuccessForShowShuXing, null));
                this.RefreshRedPointOnFuYin();
            }
        }

        /// <summary>
        /// Back-button callback registered in Open. It closes HunSiCaoZuo as well as this panel.
        /// </summary>
        private void CliseClick(GameObject obj)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Close();
            this.Close();
        }

        /// <summary>
        /// Shows a short prompt by posting EN_SHORTPROMPT_SHOW_MSG with the text under the "MSG"
        /// parameter.
        /// </summary>
        private void BoxMsg(string msg)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG, null);
            evt.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// True when the position's set unlock flags number at least the unlock table's count at
        /// its level. It counts every flag, not only those within the table. For example, three
        /// flags set against a three-entry table gives true, and a missing position gives false.
        /// </summary>
        public static bool IsHunsiJinjie(NetProto.eFormationJob kengwei)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob(kengwei);
            if (kengWeiInfoByJob == null)
            {
                return false;
            }
            int mJinJieLevel = kengWeiInfoByJob.mJinJieLevel;
            int unlockedCount = 0;
            for (int i = 0; i < kengWeiInfoByJob.mFYUnlockPos.Length; i++)
            {
                if (kengWeiInfoByJob.mFYUnlockPos[i])
                {
                    unlockedCount++;
                }
            }
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)mJinJieLevel);
            if (unlockedCount >= kengWeiUnlockListInfo.Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always reads EFJ_MainCommander, not CurrentKengweiIndex. At the maximum level every red
        /// point is hidden. Otherwise each locked table slot shows a point when all four goods
        /// counts, gold and level meet its entry, and unlocked slots hide theirs.
        /// </summary>
        private void RefreshRedPointOnFuYin()
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            if (kengWeiInfoByJob == null)
            {
                return;
            }
            int mJinJieLevel = kengWeiInfoByJob.mJinJieLevel;
            if (mJinJieLevel >= this.mNonPersistenLogicMember.mMAXJinJieLevel)
            {
                // The loop length comes from mFYUnlockPos, so that array may have at most five
                // entries to stay inside mFuYinRedPoint.
                for (int i = 0; i < kengWeiInfoByJob.mFYUnlockPos.Length; i++)
                {
                    CommonUtils.GetGameObject(this.mUI2DBase, this.mFuYinRedPoint[i]).SetActive(false);
                }
                return;
            }
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)mJinJieLevel);
            for (int i = 0; i < kengWeiInfoByJob.mFYUnlockPos.Length; i++)
            {
                if (i < kengWeiUnlockListInfo.Count)
                {
                    if (!kengWeiInfoByJob.mFYUnlockPos[i])
                    {
                        KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, i + 1);
                        // A locked slot with no table entry keeps whatever red-point state it had.
                        if (kengWeiUnlockDictInfo != null)
                        {
                            if (CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods1id) >= kengWeiUnlockDictInfo.needgoods1cnum &&
                                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods2id) >= kengWeiUnlockDictInfo.needgoods2cnum &&
                                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods3id) >= kengWeiUnlockDictInfo.needgoods3cnum &&
                                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods4id) >= kengWeiUnlockDictInfo.needgoods4cnum &&
                                PlayState.mainPlayer.Attribute.mCurJinBi >= kengWeiUnlockDictInfo.needGold && PlayState.mainPlayer.Attribute.mLevel >= kengWeiUnlockDictInfo.levellimit)
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mFuYinRedPoint[i]).SetActive(true);
                            }
                            else
                            {
                                CommonUtils.GetGameObject(this.mUI2DBase, this.mFuYinRedPoint[i]).SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        CommonUtils.GetGameObject(this.mUI2DBase, this.mFuYinRedPoint[i]).SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// True when the feature's opening condition (id 1) is met and some locked table slot of
        /// the given position has every requirement met at its current level. A missing position,
        /// the maximum level, or a missing entry before a qualifying slot all give false.
        /// </summary>
        public static bool IsShowRedPointByHs(NetProto.eFormationJob kengwei)
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, true, 0))
            {
                return false;
            }
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob(kengwei);
            if (kengWeiInfoByJob == null)
            {
                return false;
            }
            int mJinJieLevel = kengWeiInfoByJob.mJinJieLevel;
            if (mJinJieLevel >= Singleton<KengWeiJinJieMrg>.GetSingleton().GetJinJieMaxLevel())
            {
                return false;
            }
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)mJinJieLevel);
            for (int i = 0; i < kengWeiInfoByJob.mFYUnlockPos.Length; i++)
            {
                if (i < kengWeiUnlockListInfo.Count && !kengWeiInfoByJob.mFYUnlockPos[i])
                {
                    KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(mJinJieLevel, i + 1);
                    if (kengWeiUnlockDictInfo == null)
                    {
                        return false;
                    }
                    if (CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods1id) >= kengWeiUnlockDictInfo.needgoods1cnum &&
                        CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods2id) >= kengWeiUnlockDictInfo.needgoods2cnum &&
                        CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods3id) >= kengWeiUnlockDictInfo.needgoods3cnum &&
                        CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods4id) >= kengWeiUnlockDictInfo.needgoods4cnum &&
                        PlayState.mainPlayer.Attribute.mCurJinBi >= kengWeiUnlockDictInfo.needGold && PlayState.mainPlayer.Attribute.mLevel >= kengWeiUnlockDictInfo.levellimit)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Counts positions 1 to 5 whose table at their level has at most one entry, with that
        /// entry not yet unlocked. The next slot's goods and gold must be covered i times over,
        /// where i is the job number. For example, job 3 needs three times each goods count and
        /// gold, while the level requirement is not multiplied.
        /// </summary>
        public static int IsCanJinJieTimes()
        {
            int result = 0;
            for (int i = 1; i < 6; ++i)
            {
                KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)i);
                if (kengWeiInfoByJob == null)
                {
                    continue;
                }
                List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)kengWeiInfoByJob.mJinJieLevel);
                if (kengWeiUnlockListInfo.Count <= 1)
                {
                    int unlockedCount = 0;
                    for (int j = 0; j < kengWeiInfoByJob.mFYUnlockPos.Length; j++)
                    {
                        if (kengWeiInfoByJob.mFYUnlockPos[j])
                        {
                            unlockedCount++;
                        }
                    }
                    // With an empty table this test never passes, so only single-entry tables with
                    // nothing unlocked can count.
                    if (unlockedCount < kengWeiUnlockListInfo.Count)
                    {
                        KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(kengWeiInfoByJob.mJinJieLevel, unlockedCount + 1);
                        if (CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods1id) >= kengWeiUnlockDictInfo.needgoods1cnum * i &&
                            CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods2id) >= kengWeiUnlockDictInfo.needgoods2cnum * i &&
                            CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods3id) >= kengWeiUnlockDictInfo.needgoods3cnum * i &&
                            CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods4id) >= kengWeiUnlockDictInfo.needgoods4cnum * i &&
                            PlayState.mainPlayer.Attribute.mCurJinBi >= kengWeiUnlockDictInfo.needGold * i && PlayState.mainPlayer.Attribute.mLevel >= kengWeiUnlockDictInfo.levellimit)
                        {
                            result++;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// True when the opening condition is met, the main commander has an unlockable slot, and
        /// entry 1 of HunSiCaoZuo.mCloseKengWeiIndex is false.
        /// </summary>
        public static bool IsShowRedPointByEnter()
        {
            OpeningCondition openingConditionById = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(openingConditionById.gKCondition, openingConditionById.levelCondition, openingConditionById.arenaStage, openingConditionById.victoryCount, true, 0))
            {
                return false;
            }
            if (IsShowRedPointByHs(eFormationJob.EFJ_MainCommander))
            {
                if (!HunSiCaoZuo.mCloseKengWeiIndex[1])
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Returns 1 when the slot (1-based) is already unlocked, and 3 when every goods, gold and
        /// level requirement of its entry is met. It returns 2 otherwise, including when the
        /// position is missing.
        /// </summary>
        public static int CurFuCaoCanJiHuo(int kengweiindex, int curfucao)
        {
            KengWeiInfo kengWeiInfoByJob = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweiindex);
            if (kengWeiInfoByJob == null)
            {
                return 2;
            }
            List<KengWeiUnlock> kengWeiUnlockListInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo((uint)kengWeiInfoByJob.mJinJieLevel);
            if (kengWeiInfoByJob.mFYUnlockPos[curfucao - 1])
            {
                return 1;
            }
            KengWeiUnlock kengWeiUnlockDictInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(kengWeiInfoByJob.mJinJieLevel, curfucao);
            if (CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods1id) >= kengWeiUnlockDictInfo.needgoods1cnum &&
                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods2id) >= kengWeiUnlockDictInfo.needgoods2cnum &&
                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods3id) >= kengWeiUnlockDictInfo.needgoods3cnum &&
                CommonUtils.GetGoodsCount(kengWeiUnlockDictInfo.needgoods4id) >= kengWeiUnlockDictInfo.needgoods4cnum &&
                PlayState.mainPlayer.Attribute.mCurJinBi >= kengWeiUnlockDictInfo.needGold && PlayState.mainPlayer.Attribute.mLevel >= kengWeiUnlockDictInfo.levellimit)
            {
                return 3;
            }
            return 2;
        }

        /// <summary>
        /// Per-open state, created in Open and dropped in Close. mCameraChangeMoudle is non-null
        /// only while the advancement scene exists. mBattlePow is the fight-power baseline,
        /// mCurCanLockFuCao is the selectable slot count, and mMAXJinJieLevel is the cached maximum
        /// level.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UILabel attack;
            public UILabel spell;
            public UILabel armor;
            public UILabel spellres;
            public UILabel hp;
            public UILabel needgolds;
            public UILabel levelLimit;
            public UISprite fuyin1;
            public UISprite fuyin2;
            public UISprite fuyin3;
            public UISprite fuyin4;
            public UISprite fuyin5;
            public CameraChangeMoudle mCameraChangeMoudle;
            public RenderSettingChangeModule mRenderSettingChangeModule;
            public CameraChangeMoudle mCameraChangeMoudle1;
            public RenderSettingChangeModule mRenderSettingChangeModule1;
            public GameObject mSceneRoot;
            public GameObject mScene_Hsjj_plane;
            public GameObject mScene_Hsjj_Mode;
            public GameObject mXuanZhongParticle;
            public UIRoleModelMoudle mHsAnimtor;
            public Transform[] KengweiBtn = new Transform[5];
            public List<int> CurShuXing = new List<int>();
            public int mCurCanLockFuCao;
            public KengWeiInfo mKengWei;
            public int mBattlePow;
            public int mMAXJinJieLevel;
            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
