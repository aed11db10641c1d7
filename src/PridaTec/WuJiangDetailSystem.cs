/*
 * Builds and drives a multi-panel NGUI detail screen for the single unit held in the static
 * CurrentInfo. The screen has a rotatable 3D model, a star row, a fragment bar, attribute,
 * experience, skill and intro panels, and floating words. Init registers for game events. Open
 * creates the UI and runs the EventBind methods before Refresh, because refresh code reads the
 * objects those bindings cache; Close destroys everything again. Per-open state lives in
 * NonPersistenLogicMember and is rebuilt on each Open, while PersistenLogicMember survives so the
 * last shown panel is restored. Update runs each frame to repeat held presses, pace floating words
 * and finish the star-break animation.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class WuJiangDetailSystem
    {
        /// <summary>
        /// Shared by every instance. The left and right arrow handlers overwrite its WuJiangID,
        /// mWuJiang and mWuJiangProperty together and then rebuild the screen, so every refresh
        /// method reads the unit from here rather than from a parameter.
        /// </summary>
        public static WuJiangDetailInfo CurrentInfo = new WuJiangDetailInfo();
        /// <summary>
        /// Prefab name handed to Create2DUI in Open and also listed by GetPreLoadPrefab, so both
        /// uses must name the same prefab.
        /// </summary>
        private string mUIName = "WuJiangXiangXi";
        /// <summary>
        /// Paths from here on are relative to the root of the created UI. They are looked up with
        /// transform.FindChild each time they are used, so a renamed node in the prefab only fails
        /// when that particular lookup runs.
        /// </summary>
        private string mCloseButtonName = "XianShi_5_30/ZhuMianBan/GuanBi";
        private string mQiHunButton = "XianShi_5_30/ZhuMianBan/QiHun";
        private string mTimeRockButton = "XianShi_5_30/ZhuMianBan/TimeRock";
        private string mTimeRockTiShi = "XianShi_5_30/ZhuMianBan/TimeRock/Tag";
        private string mJieShaoButton = "XianShi_5_30/ZhuMianBan/JieShao";
        private string mYuanFenButton = "XianShi_5_30/ZhuMianBan/XiaoHuoBan";
        private string mCurFunPanelName = "XianShi_5_30/ZhuMianBan/DangQianMianBanMingzhi";
        private string mWuJiang3DModelTexture = "XianShi_5_30/ZhuMianBan/WuJiang3DMoxing";
        private string mWuJiangStar = "XianShi_5_30/ZhuMianBan/XinJi";
        /// <summary>
        /// Format string whose {0} is filled with a star slot index through string.Format; for
        /// example, index 3 gives the path ending in LiuGuang/3.
        /// </summary>
        private string mWuJiangStarLight = "XianShi_5_30/ZhuMianBan/XinJi/LiuGuang/{0}";
        private string mWuJiangType = "XianShi_5_30/ZhuMianBan/GongJiLeiXing";
        private string mWuJiangName = "XianShi_5_30/ZhuMianBan/WuJiangMingZhi/Label";
        private string mWuJiangLevel = "XianShi_5_30/ZhuMianBan/DengJi";
        private string mWuJiangBattleValue = "XianShi_5_30/ZhuMianBan/ZhanDouLi";
        private string mWuJiangExpSlider = "XianShi_5_30/ZhuMianBan/JinYanTiao";
        private string mWuJiangExpProgress = "XianShi_5_30/ZhuMianBan/JinYanTiao/BiLi";
        private string mWuJiangFragmentProgress = "XianShi_5_30/ZhuMianBan/SuiPianTiaoJinDu";
        private string mWuJiangFragmentPrompt = "XianShi_5_30/ZhuMianBan/SuiPianTiao/BiLi";
        private string mWuJiangFragmentGet = "XianShi_5_30/ZhuMianBan/SuiPianTiao";
        private string mUpgradeStarButton = "XianShi_5_30/ZhuMianBan/ShengXing";
        private string mUpgradeStarButtonPrompt = "XianShi_5_30/ZhuMianBan/ShengXing/Label";
        private string mUpgradeLevelPanelButton = "XianShi_5_30/ZhuMianBan/ShengJi";
        private string mUpgradeLevelPrompt = "XianShi_5_30/ZhuMianBan/ShengJi/TiShi";
        private string mJingJiePanelButton = "XianShi_5_30/ZhuMianBan/JinJie";
        private string mJingJiePrompt = "XianShi_5_30/ZhuMianBan/JinJie/TiShi";
        private string mSkillPanelButton = "XianShi_5_30/ZhuMianBan/JiNeng";
        private string mJiNengPrompt = "XianShi_5_30/ZhuMianBan/JiNeng/TiShi";
        private string mUpgradeStarPrompt = "XianShi_5_30/ZhuMianBan/ShengXing/TiShi";
        private string mDetailPanelButton = "XianShi_5_30/ZhuMianBan/XiangQing";
        private string mDetailPanelPrompt = "XianShi_5_30/ZhuMianBan/XiangQing/TiShi";
        private string mUpgradeLevelPanel = "XianShi_5_30/GongNengMianBan/WuJiangShengJi/XianShi_5_20";
        private string mJingJiePanel = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20";
        private string mSkillPanel = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20";
        private string mDetailPanel = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20";
        private string mUpgradeLevelPanelSelected = "XianShi_5_30/ZhuMianBan/ShengJi/XuanZhong";
        private string mJingJiePanelSelected = "XianShi_5_30/ZhuMianBan/JinJie/XuanZhong";
        private string mSkillPanelSelected = "XianShi_5_30/ZhuMianBan/JiNeng/XuanZhong";
        private string mDetailPanelSelected = "XianShi_5_30/ZhuMianBan/XiangQing/XuanZhong";
        private string mDetailAttrPanel = "XianShi_5_30/GongNengMianBan/XiangXiShuXing/XianShi_5_20";
        private string mYuanFenPanel = "XianShi_5_30/GongNengMianBan/WuJiangYuanFen/XianShi_5_20";
        private string mJieShaoPanel = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20";
        private string mDingWeiXianShi = "XianShi_5_30/GongNengMianBan/DingWeiXianShi";
        private string mDingWeiYinCang = "XianShi_5_30/GongNengMianBan/DingWeiYinCang";
        private string mUpgradeStarSuccessPrompt = "XianShi_5_30/ZhuMianBan/ShengXingChengGong";
        private string mUpgradeStarSuccessPromptValue = "XianShi_5_30/ZhuMianBan/ShengXingChengGong/MiaoShu";
        private string mJinJieSuccessPrompt = "XianShi_5_30/ZhuMianBan/JinJieChengGong";
        private string mLeftButton = "XianShi_5_30/TipsMianBan/Left";
        private string mRightButton = "XianShi_5_30/TipsMianBan/Right";
        private string mOneKeyLevelUp = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/YiJianQiangHua";
        private string mClickViewDetail = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ChaKanXiangXiShuXing";
        private string mWuJiangLifeLable = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZuiDaShengMing";
        private string mWuJiangAtkTypeLabel = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/GongJiLeiXing";
        private string mWuJiangAtkLable = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/GongJi";
        private string mWuJiangPhyDefLable = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/WuLiFangYu";
        private string mWuJiangMagicDefLable = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/MoFaFangYu";
        private string mWuJiangAttackSpeedLable = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/GongJiSuDu";
        private string mUpStarSuccessTexture = "XianShi_5_30/ZhuMianBan/ShengXingChengGong/Texture";
        private string mUpQualitySuccessTexture = "XianShi_5_30/ZhuMianBan/JinJieChengGong/Texture";
        private string mUpgradeLevelScrollViewTable = "XianShi_5_30/GongNengMianBan/WuJiangShengJi/XianShi_5_20/WuPing/Table";
        private string mUpgradeLevelGoodsItem = "WuJiangShengJi_WuPingItem";
        /// <summary>
        /// This field and the next few are child names inside one instantiated experience row
        /// prefab, not paths from the UI root.
        /// </summary>
        private string mUpgradeLevelGoodsItemPinJie = "PinJie";
        private string mUpgradeLevelGoodsItemIcon = "TuBiao";
        private string mUpgradeLevelGoodsItemCount = "ShuLiang";
        private string mUpgradeLevelGoodsItemLevel = "DengJi";
        private string mUpgradeLevelGoodsItemJinYang = "JinYang";
        private string mJinJieJieDuan = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20/JieDuan";
        private string mJieDuanGoodsPinJieKuang = "PingJieKuang";
        private string mJieDuanGoodsIcon = "TuBiao";
        private string mJieDuanGoodsCount = "ShuLiang1";
        private string mJieDuanGoodsName = "MingCheng";
        private string mJieDuanGoodsName2 = "MingCheng2";
        private string mJieDuanGoodsProgressSlider = "JinDu/ShuLiang2";
        private string mJieDuanGoodsProgressBiLi = "JinDu/BiLi";
        private string mJieDuanUseGoodsButton = "JinDu/ShiYong";
        private string mJieDuanUseGoodsIcon = "JinDu/ShiYong";
        private string mJinJieNeedView = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20/JinJieXuQiu";
        private string mJinJieNeedLevelNeed = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20/JinJieXuQiu/DengJiXuQiu";
        private string mJinJieNeedGoldNeed = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20/JinJieXuQiu/JinBiXuQiu";
        private string mJinJieButton = "XianShi_5_30/GongNengMianBan/WuJiangJinJie/XianShi_5_20/JinJieAnNiu";
        private string mWaveWordTopLabel = "XianShi_5_30/TipsMianBan/PiaoZi/shang";
        private string mWaveUpExtIcon = "extIcon";
        private string mWaveWordBottomLabel = "XianShi_5_30/TipsMianBan/PiaoZi/xia";
        private string mShengYuJiNengDianShuStr = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/ShengYuJiNengDianShuStr";
        private string mJiNengShengYuDianShu = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/ShengYuJiNengDianShuLabel";
        private string mJiNengShengYuDianShuTime = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/ShengYuJiNengDianShuTimeLabel";
        private string mJiNengTableStr = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/Scroll View/Table";
        private string mJiNengScorllViewStr = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/Scroll View";
        private string mNoSkillPoint = "XianShi_5_30/GongNengMianBan/WuJiangJiNeng/XianShi_5_20/NoSkillPoint";
        /// <summary>
        /// Resolved under the node found at mNoSkillPoint, not under the UI root.
        /// </summary>
        private string mNoSkillPointShengYuJiNengDianShuTime = "ShengYuJiNengDianShuTimeLabel";
        private string mNoSKillBuySkillStr = "BuySkill";
        private string mBuySkillStr = "BuySkill";
        private string mBuySkillMiaoSuStr = "BuySkill/MiaoSu";
        private string mBuySkillOkStr = "BuySkill/OK";
        private string mBuySkillCloseStr = "BuySkill/Close";
        private string mDangqianZhuangbeiQuality = "quality";
        private string mEquipCanEquipFlag = "TianJiaBiaoShi";
        private string mEquipBetterFlag = "betterEquip";
        private string mEquipUpLevelFlag = "upLevelEquip";
        private string mEquipUpStarFlag = "upStarEquip";
        private string mDangqianZhuangbeiIcon = "zhuangBei";
        private string mDangqianZhuangbeiStars = "xingxing/{0}";
        private string mDangqianZhuangbeiLevel = "dengJi";
        private string mWuJiangEquipSprite1_1 = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZhuangBei/1";
        private string mWuJiangEquipSprite1_2 = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZhuangBei/2";
        private string mWuJiangEquipSprite1_3 = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZhuangBei/3";
        private string mWuJiangEquipSprite2_1 = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZhuangBei/4";
        private string mWuJiangEquipSprite2_2 = "XianShi_5_30/GongNengMianBan/WuJiangXiangXi/XianShi_5_20/ZhuangBei/5";
        private string mHighQualityEquipEffect = "GaoPingZhiZhuangBeiXiaoGuo";
        private string mThreeStarEffect = "SanXingXiaoGuo";
        private string mEquipExchangePanelStr = "huanZhuang";
        private string mEquipExchangePanelBgStr = "beiJing";
        private string mEquipExchangeTabelStr = "diBan/lieBiao/Table";
        private string mCloseEquipExchangeBtn = "diBan/guanBiAnNiu";
        private string mCloseEquipTitle = "diBan/Label";
        private string mCloseEquipTitleShadow = "Label";
        /// <summary>
        /// DetailPanelRefresh adds rows under this table and then looks up mDetailAttrName and
        /// mDetailAttrValue inside each row.
        /// </summary>
        private string mDetailAttrTable = "XianShi_5_30/GongNengMianBan/XiangXiShuXing/XianShi_5_20/detailView/Table";
        private string mDetailAttrName = "name";
        private string mDetailAttrValue = "value";
        /// <summary>
        /// The one child of the attribute table that DetailPanelRefresh keeps across rebuilds;
        /// every other child is destroyed and recreated.
        /// </summary>
        private string mDetailDescBtn = "shuXingShuoMing";
        private string mDetailDescText = "XiangXiShuXingJieShao/DiBan/shuoMing/text";
        private string mYuanFenTable = "XianShi_5_30/GongNengMianBan/WuJiangYuanFen/XianShi_5_20/Scroll View/Table";
        private string mYuanFenItem = "WJXX_YuanFen_Item";
        private string mYuanFenEquipItem = "WJXX_YuanFen_Equip_Item";
        private string mYuanFenItem_Name_State = "MingCheng_ZhuangTai";
        private string mYuanFenItem_Describe = "MiaoShu";
        private string mYuanFenItem_WuJiang = "WuJiang";
        private string mYuanFenItem_WuJiang_Head = "TouXiang";
        private string mYuanFenItem_WuJiang_Kuang = "Kuang";
        private string mYuanFenItem_WuJiang_WeiHuoDe = "WeiHuoDe";
        private string mYuanFen_FenGeItem = "WJXX_YuanFen_FenGe_Item";
        private string mHeroDingWei = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20/Scroll View/HeroDingWei";
        private string mHeroLiLiang = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20/Scroll View/LiLiang";
        private string mHeroZhiLi = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20/Scroll View/ZhiLi";
        private string mHeroMinJie = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20/Scroll View/MinJie";
        private string mHeroDesc = "XianShi_5_30/GongNengMianBan/WuJiangJieShao/XianShi_5_20/Scroll View/HeroDesc";
        /// <summary>
        /// Created in Open and set to null in Close, so it only holds live objects while mState is
        /// open; Update and OnEvent check that state before touching it.
        /// </summary>
        public WuJiangDetailSystem.NonPersistenLogicMember mNonPersistenLogicMember;
        public UIModulesState mState;
        /// <summary>
        /// Created once with the instance and never reset by Close, so mCurPlaneName carries the
        /// last viewed panel into the next Open.
        /// </summary>
        public WuJiangDetailSystem.PersistenLogicMember mPersistenLogicMember = new WuJiangDetailSystem.PersistenLogicMember();
        private EventReceiver mEventReceiver;
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Static tip node paths read by TipsPlaneRefresh; Update drives their visibility each
        /// frame from the static ViewTips flags.
        /// </summary>
        public static string mTips1 = "XianShi_5_30/TipsMianBan/Tips1";
        public static string mTips1Text1 = "XianShi_5_30/TipsMianBan/Tips1/Text1";
        public static string mTips2 = "XianShi_5_30/TipsMianBan/Tips2";
        public static string mTips2Text1 = "XianShi_5_30/TipsMianBan/Tips2/Text1";
        public static string mTips3 = "XianShi_5_30/TipsMianBan/Tips3";
        public static string mTips3Text1 = "XianShi_5_30/TipsMianBan/Tips3/Text1";
        /// <summary>
        /// Scratch object that exists only while MainPlaneRefresh runs; MainPlaneRefresh3 writes
        /// the fragment counts into it, and it is set back to null afterwards.
        /// </summary>
        private WuJiangDetailSystem.MainPlaneRefreshInfo mMainPlaneRefreshInfo;

        /// <summary>
        /// Re-runs both attribute views after a star change so the attack speed label and the
        /// attribute table show the new values; called from UpstarPostEvent.
        /// </summary>
        private void BaseInfoPlaneChangeRefresh()
        {
            this.BaseInfoPlaneRefresh();
            this.DetailPanelRefresh();
        }

        /// <summary>
        /// Writes attack speed with F2, two decimals, so 1.5 reads 1.50; DetailPanelRefresh writes
        /// the same value into its own table row.
        /// </summary>
        private void BaseInfoPlaneRefresh()
        {
            this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangAttackSpeedLable).gameObject.GetComponent<UILabel>().text = CurrentInfo.mWuJiangProperty.mAtkSpeed.ToString("F2");
        }

        public void Close()
        {
            // Only an open screen owns UI objects, so calling Close twice, or before Open, does
            // nothing.
            if (UIModulesState.open == this.mState)
            {
                // Clearing the remembered first item means the experience list starts in plain
                // ascending order the next time it is built.
                this.mPersistenLogicMember.mJingYanFirstItemOriganName = "";
                // Destory releases the model render, prompt registrations, skill items and effects
                // held for this opening before the reference is dropped.
                this.mNonPersistenLogicMember.Destory();
                this.mNonPersistenLogicMember = null;
                // The UI is hidden, then handed to UIManager for destruction, and mUI2DBase is
                // nulled so no later call reaches the destroyed UI.
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                this.mUI2DBase = null;
                // Stops any voice of the shown unit as the screen closes.
                Singleton<RoleVoiceManager>.GetSingleton().StopWuJiangVoice(true);
                this.mState = UIModulesState.close;
            }
        }

        private void CloseOnClick(GameObject obj)
        {
            // Forcing XiangQing means the next Open shows the detail panel, whichever panel was
            // showing when the screen was closed.
            this.mPersistenLogicMember.mCurPlaneName = "XiangQing";
            Event containerEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WUJIANGCONTAINER_UI);
            // KeepViewInfo is passed as 1 with the container event, and the event goes out before
            // Close tears this screen down.
            containerEvent.AddParam("KeepViewInfo", 1);
            Singleton<EventManager>.GetSingleton().SendEvent(containerEvent);
            this.Close();
        }

        /// <summary>
        /// Rebuilds the attribute table from scratch and does nothing until MainPlaneEventBind has
        /// cached the table. Every row except the description button is destroyed, three base rows
        /// and a divider are added, then attack speed, a second divider and one row for each extra
        /// value above zero. Finally the button is re-added as the last child.
        /// </summary>
        public void DetailPanelRefresh()
        {
            if (null != this.mNonPersistenLogicMember.mDetailAttrTableObject)
            {
                // The description button is detached first so the purge below cannot destroy it;
                // it is parented back at the end, which places it after all the new rows.
                Transform descButton = this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject.transform.FindChild(this.mDetailDescBtn);
                descButton.parent = null;
                // Children are copied to a list before destroying, because removing them while
                // indexing by childCount would shift the indices and skip every other row.
                List<Transform> oldRows = new List<Transform>();
                for (int i = 0; i < this.mNonPersistenLogicMember.mDetailAttrTableObject.transform.childCount; i++)
                {
                    oldRows.Add(this.mNonPersistenLogicMember.mDetailAttrTableObject.transform.GetChild(i));
                }
                for (int j = 0; j < oldRows.Count; j++)
                {
                    oldRows[j].parent = null;
                    UnityEngine.Object.DestroyImmediate(oldRows[j].gameObject);
                }
                // Row and divider prefabs are loaded on first use and cached on the per-open
                // member object, so they are loaded again after each Open.
                if (null == this.mNonPersistenLogicMember.baseAttrPrefab)
                {
                    this.mNonPersistenLogicMember.baseAttrPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(NonPersistenLogicMember.mBaseAttr);
                }
                if (null == this.mNonPersistenLogicMember._2ndAttrPrefab)
                {
                    this.mNonPersistenLogicMember._2ndAttrPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(NonPersistenLogicMember.m2ndAttr);
                }
                // NGUITools.AddChild parents each new row under the table, so rows appear in the
                // order they are added once the table repositions.
                GameObject wisdomRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember.baseAttrPrefab);
                wisdomRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100511, "Code.txt");
                GameObject toughnessRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember.baseAttrPrefab);
                toughnessRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100512, "Code.txt");
                GameObject hpRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember.baseAttrPrefab);
                hpRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100514, "Code.txt");
                if (null == this.mNonPersistenLogicMember.baseAttrSprite)
                {
                    this.mNonPersistenLogicMember.baseAttrSprite = ResourceControl.ResourceManager.LoadPrefabCareLocal(NonPersistenLogicMember.mBaseAttrSprite);
                }
                // Divider between the base rows and the secondary rows.
                NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember.baseAttrSprite);
                GameObject atkSpeedRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                atkSpeedRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100505, "Code.txt");
                // Attack speed uses the same two-decimal format as the base info label.
                atkSpeedRow.transform.FindChild(this.mDetailAttrValue).gameObject.GetComponent<UILabel>().text = CurrentInfo.mWuJiangProperty.mAtkSpeed.ToString("F2");
                if (null == this.mNonPersistenLogicMember._2ndAttrSprite)
                {
                    this.mNonPersistenLogicMember._2ndAttrSprite = ResourceControl.ResourceManager.LoadPrefabCareLocal(NonPersistenLogicMember.m2ndAttrSprite);
                }
                NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrSprite);
                // Each secondary value is computed by a WuJiang helper and gets a row only when it
                // is above zero, so a unit with no such bonus shows no row for it.
                float attrValue = WuJiang.CalculateBackupEnergyAdd(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject backupEnergyRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    backupEnergyRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100548, "Code.txt");
                    backupEnergyRow.transform.FindChild(this.mDetailAttrValue).gameObject.GetComponent<UILabel>().text = attrValue.ToString("F0");
                }
                // The same value is shown twice: raw with F0 in the row above, and multiplied by
                // 100 as a percentage here. For example, 0.125 gives 0 and 12.50%.
                if (attrValue > 0f)
                {
                    GameObject backupEnergyRateRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    backupEnergyRateRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100555, "Code.txt");
                    backupEnergyRateRow.transform.FindChild(this.mDetailAttrValue).gameObject.GetComponent<UILabel>().text = (attrValue * 100f).ToString("F2") + "%";
                }
                // attrValue is reused, and each check reads the value computed just before it.
                attrValue = WuJiang.CalculateIgnorDefence(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject ignoreDefenceRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    ignoreDefenceRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100546, "Code.txt");
                }
                attrValue = WuJiang.CalculateDamagePlusValue(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject damagePlusRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    damagePlusRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100542, "Code.txt");
                }
                attrValue = WuJiang.CalculateDamagePlusRateValue(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject damagePlusRateRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    damagePlusRateRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100544, "Code.txt");
                }
                attrValue = WuJiang.CalculateDamageReduceRateValue(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject damageReduceRateRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    damageReduceRateRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100545, "Code.txt");
                }
                attrValue = WuJiang.CalculateAddCureRate(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiang, false);
                if (attrValue > 0f)
                {
                    GameObject addCureRateRow = NGUITools.AddChild(this.mNonPersistenLogicMember.mDetailAttrTableObject.gameObject, this.mNonPersistenLogicMember._2ndAttrPrefab);
                    addCureRateRow.transform.FindChild(this.mDetailAttrName).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100549, "Code.txt");
                }
                // Re-attaching the button after the rows keeps it last; repositionNow makes the
                // UITable lay out the new rows on its next update.
                descButton.parent = this.mNonPersistenLogicMember.mDetailAttrTableObject.transform;
                this.mNonPersistenLogicMember.mDetailAttrTableObject.repositionNow = true;
            }
        }

        /// <summary>
        /// Appends the names of the prefabs this screen loads so a caller can preload them; entries
        /// are added even if the list already holds them.
        /// </summary>
        public void GetPreLoadPrefab(ref List<string> allPrefabsName)
        {
            allPrefabsName.Add(this.mUIName);
            allPrefabsName.Add(this.mUpgradeLevelGoodsItem);
            allPrefabsName.Add(this.mYuanFenItem);
            allPrefabsName.Add(this.mYuanFen_FenGeItem);
            allPrefabsName.Add(this.mYuanFenEquipItem);
            allPrefabsName.Add(NonPersistenLogicMember.mBaseAttr);
            allPrefabsName.Add(NonPersistenLogicMember.m2ndAttr);
            allPrefabsName.Add(NonPersistenLogicMember.mBaseAttrSprite);
            allPrefabsName.Add(NonPersistenLogicMember.m2ndAttrSprite);
            allPrefabsName.Add(SkillItem.mSkillItemPrefabName);
        }

        /// <summary>
        /// Swaps every sprite under trans between its atlas and the atlas of the same name with
        /// Grey appended. The suffix is stripped first, so repeated calls do not stack it: an atlas
        /// named IconsGrey becomes Icons, and then IconsGrey again when bGrey is true. Sprites
        /// whose atlas sprite is not found are left alone.
        /// </summary>
        private void GreyChild(Transform trans, bool bGrey)
        {
            foreach (UISprite sprite in trans.GetComponentsInChildren<UISprite>())
            {
                if (sprite.GetAtlasSprite() != null)
                {
                    string name = sprite.atlas.name;
                    name = name.Replace("Grey", "");
                    if (bGrey)
                    {
                        CommonUtils.SetIcon(sprite, name + "Grey", sprite.spriteName);
                    }
                    else
                    {
                        CommonUtils.SetIcon(sprite, name, sprite.spriteName);
                    }
                }
            }
        }

        /// <summary>
        /// Registers six events with a receiver that routes them to OnEvent and marks the module as
        /// initialised. OnEvent ignores every event until Open sets the state to open.
        /// </summary>
        public void Init()
        {
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
            this.mEventReceiver.RegisterEvent(EEventName.EN_SHOW_WAVEWORD);
            this.mEventReceiver.RegisterEvent(EEventName.EN_WUJIANGUPGRADESTARSUCESS_UI);
            this.mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_FIGHTPOW_UPDATE);
            this.mState = UIModulesState.init;
        }

        /// <summary>
        /// Config text stores line breaks as the two characters backslash and n, and Replace turns
        /// them into real newlines before display.
        /// </summary>
        private void JieShaoMianBanRefresh()
        {
            CommonUtils.SetLabel(this.mUI2DBase.GameObject, this.mHeroDingWei, CurrentInfo.mWuJiangProperty.mDingWeiDesc);
            CommonUtils.SetLabel(this.mUI2DBase.GameObject, this.mHeroDesc, CurrentInfo.mWuJiangProperty.mLifeDesc.Replace(@"\n", "\n"));
        }

        /// <summary>
        /// Pressing a known experience row starts a hold: the item name is stored, and PressedTime
        /// starts at 1 so the first Update tick already exceeds the 0.1 s repeat interval.
        /// Releasing stops the hold and clears the total time. Presses on rows not in
        /// mJingYanWuPing are ignored.
        /// </summary>
        private void JingYanGoodsOnPress(GameObject row, bool state)
        {
            if (state && this.mNonPersistenLogicMember.mJingYanWuPing.ContainsKey(row))
            {
                this.mNonPersistenLogicMember.mCurrentJingYanWuPingOriName = this.mNonPersistenLogicMember.mJingYanWuPing[row];
                this.mNonPersistenLogicMember.mJingYanWuPingItemPressed = true;
                this.mNonPersistenLogicMember.mJingYanWuPingItemPressedTime = 1f;
                this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime = 0f;
            }
            if (!state)
            {
                this.mNonPersistenLogicMember.mJingYanWuPingItemPressed = false;
                this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime = 0f;
            }
        }

        /// <summary>
        /// Moves to the unit at offset -1 in the container's selection and reloads both the unit
        /// data and its config into CurrentInfo. The screen is rebuilt with Close then Open only
        /// when a real button object is passed, so a call with null only changes CurrentInfo.
        /// </summary>
        public void LeftSelectButtonOnClick(GameObject obj)
        {
            CurrentInfo.WuJiangID = Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.GetCurrentSelectedAroundWuJiang(-1);
            CurrentInfo.mWuJiang = PlayState.mainPlayer.GetWuJiangDataByID((int) CurrentInfo.WuJiangID);
            CurrentInfo.mWuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.WuJiangID);
            if (obj != null)
            {
                this.Close();
                this.Open();
            }
        }

        private void LevelPlaneEventBind()
        {
        }

        /// <summary>
        /// Rebuilds the experience item list. Old rows are destroyed and the hold state is reset.
        /// Every owned goods item whose config type is EPT_EXP_BAR is collected and sorted by the
        /// experience value in mCustomParam1, the remembered item is moved to the front, and one
        /// row is instantiated per item.
        /// </summary>
        private void LevelPlaneRefresh()
        {
            // Every row built below is recorded in mJingYanWuPing with its goods name, so this
            // loop reaches all rows from the previous build.
            foreach (KeyValuePair<GameObject, string> pair in this.mNonPersistenLogicMember.mJingYanWuPing)
            {
                if (null != pair.Key.transform.FindChild(this.mUpgradeLevelGoodsItemCount).gameObject.AddComponent<JinYanGoodsCountAudo>())
                {
                    pair.Key.transform.FindChild(this.mUpgradeLevelGoodsItemCount).gameObject.AddComponent<JinYanGoodsCountAudo>().Stop();
                }
                UnityEngine.Object.DestroyImmediate(pair.Key);
            }
            // Hold state is reset together with the rows, so Update cannot keep repeating for a
            // row that no longer exists.
            this.mNonPersistenLogicMember.mJingYanWuPing.Clear();
            this.mNonPersistenLogicMember.mCurrentJingYanWuPingOriName = "";
            this.mNonPersistenLogicMember.mJingYanWuPingItemPressed = false;
            this.mNonPersistenLogicMember.mJingYanWuPingItemPressedTime = 0f;
            this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime = 0f;
            List<MainPlayerGoodsInfo> expGoods = new List<MainPlayerGoodsInfo>();
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> goodsPair in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsPair.Key).mAttribute == PublicEnum.EGoodsPropertyType.EPT_EXP_BAR)
                {
                    expGoods.Add(goodsPair.Value);
                }
            }
            // Sorts ascending by mCustomParam1 parsed as an integer, so values 500, 50 and 100
            // order as 50, 100, 500. Convert.ToInt32 throws if a value is not numeric, and
            // List.Sort gives no fixed order for equal values.
            expGoods.Sort(delegate (MainPlayerGoodsInfo a, MainPlayerGoodsInfo b) {
                GoodsPropertyCfg cfgA = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName);
                GoodsPropertyCfg cfgB = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName);
                int expA = System.Convert.ToInt32(cfgA.mCustomParam1);
                int expB = System.Convert.ToInt32(cfgB.mCustomParam1);
                if (expA > expB)
                {
                    return 1;
                }
                if (expA < expB)
                {
                    return -1;
                }
                return 0;
            });
            List<MainPlayerGoodsInfo> shownGoods = new List<MainPlayerGoodsInfo>();
            // The item named by mJingYanFirstItemOriganName, if owned, is moved to the front. For
            // example, with a sorted order of 50, 100, 500 and the 500 item remembered, the order
            // becomes 500, 50, 100.
            MainPlayerGoodsInfo firstGoods = expGoods.Find(x => x.mOriName == this.mPersistenLogicMember.mJingYanFirstItemOriganName);
            if (firstGoods != null)
            {
                shownGoods.Add(firstGoods);
                expGoods.Remove(firstGoods);
            }
            for (int i = 0; i < expGoods.Count; i++)
            {
                shownGoods.Add(expGoods[i]);
            }
            // The row prefab is loaded once per rebuild and instantiated once per item.
            GameObject rowPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(this.mUpgradeLevelGoodsItem);
            GameObject table = this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelScrollViewTable).gameObject;
            for (int j = 0; j < shownGoods.Count; j++)
            {
                GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(shownGoods[j].mOriName);
                GameObject row = UnityEngine.Object.Instantiate(rowPrefab) as GameObject;
                // Recording row to goods name lets JingYanGoodsOnPress know which item a held row
                // refers to, and lets the next rebuild destroy the row.
                this.mNonPersistenLogicMember.mJingYanWuPing.Add(row, shownGoods[j].mOriName);
                CommonUtils.SetGoodsQualityIcon(row.transform.FindChild(this.mUpgradeLevelGoodsItemPinJie).gameObject.GetComponent<UISprite>(), propertyCfg);
                CommonUtils.SetIcon(row.transform.FindChild(this.mUpgradeLevelGoodsItemIcon).gameObject.GetComponent<UISprite>(), propertyCfg.mIconAtlasName, propertyCfg.mIconSpriteName);
                row.transform.FindChild(this.mUpgradeLevelGoodsItemCount).gameObject.AddComponent<JinYanGoodsCountAudo>();
                row.transform.FindChild(this.mUpgradeLevelGoodsItemCount).gameObject.GetComponent<UILabel>().text = shownGoods[j].mCount.ToString();
                row.transform.FindChild(this.mUpgradeLevelGoodsItemLevel).gameObject.GetComponent<UILabel>().text = propertyCfg.mDisplayName;
                // Shows the experience value from mCustomParam1 as EXP +value, which is the same
                // field the sort used.
                row.transform.FindChild(this.mUpgradeLevelGoodsItemJinYang).gameObject.GetComponent<UILabel>().text = "EXP +" + propertyCfg.mCustomParam1;
                // onPress is used rather than onClick, so Update can repeat while the row is held.
                UIEventListener.Get(row).onPress += new UIEventListener.BoolDelegate(this.JingYanGoodsOnPress);
                CommonUtils.AddChild(table, row);
            }
            table.GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Queues the levelup floating word through the event this screen itself listens for, then
        /// plays the level-up model effect and sound. The word reaches the top queue only through
        /// OnEvent's EN_SHOW_WAVEWORD case with Dir set to Top.
        /// </summary>
        private void MainPlaneChanegRefresh_ForLevel()
        {
            Event waveEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHOW_WAVEWORD);
            waveEvent.AddParam("Dir", "Top");
            List<string> waveMsgs = new List<string>();
            waveMsgs.Add("levelup");
            waveEvent.AddParam("MSG", waveMsgs);
            Singleton<EventManager>.GetSingleton().PostEvent(waveEvent);
            this.mNonPersistenLogicMember.mWuJiangModel.PlayVictoryEffect("eff_ui_LVUP");
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_07", UISoundManager.UISoundType._try, 0f);
        }

        /// <summary>
        /// Refreshes fight power and picks the upgrade-star button text by whether the star count
        /// is a multiple of 5: 10 stars uses string 101196, and 7 stars uses 101195.
        /// MainPlaneRefresh3 applies the same rule on open.
        /// </summary>
        private void MainPlaneChanegRefresh_ForNormal()
        {
            this.RefreshFightPower();
            if ((CurrentInfo.mWuJiang.Stars % 5) == 0)
            {
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101196, "Code.txt"));
            }
            else
            {
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101195, "Code.txt"));
            }
        }

        /// <summary>
        /// Plays the star-gain feedback. It fades the success prompt in, picks its text, replaces
        /// the success particle, and shows the newly gained star slot with its tweens restarted.
        /// Slots beyond the new visible count are hidden.
        /// </summary>
        private void MainPlaneChanegRefresh_ForStar(int newStar)
        {
            GameObject successPrompt = this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeStarSuccessPrompt).gameObject;
            successPrompt.SetActive(true);
            // Alpha starts at 0 and TweenAlpha takes it to 1 over one second; the onFinished
            // handler added in MainPlaneRefresh3 then fades it out and hides it.
            successPrompt.GetComponent<UITexture>().alpha = 0f;
            TweenAlpha.Begin(successPrompt, 1f, 1f);
            // newStar % 5 == 1 picks a different text. For example, 6 or 11 stars use 101155,
            // while 7 stars uses 100238.
            CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mUpgradeStarSuccessPromptValue, "Shadow", ((newStar % 5) == 1) ? StrTable.getStr(101155, "Code.txt") : StrTable.getStr(100238, "Code.txt"));
            // The previous particle is released first, so each success keeps only one particle
            // render alive.
            this.mNonPersistenLogicMember.ClearUpStarSuccessEffect();
            this.mNonPersistenLogicMember.mUpStarSuccessEffect = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_shengxing_chenggong", 0x80, 5, 0, 0);
            this.mUI2DBase.GameObject.transform.FindChild(this.mUpStarSuccessTexture).GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mUpStarSuccessEffect.renderTexture;
            for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(newStar); i++)
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + WuJiangUpStarProperty.GetStarViewCount(newStar).ToString()).GetComponent<UISprite>().atlas = CommonUtils.LoadAtlas("ZhuJieMianTuBiao");
            }
            GameObject newStarSlot = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + WuJiangUpStarProperty.GetStarViewCount(newStar).ToString()).gameObject;
            WuJiangUpStarProperty.UpdateWuJiangStarIcon(newStar, WuJiangUpStarProperty.GetStarViewCount(newStar), newStarSlot.GetComponent<UISprite>(), false);
            newStarSlot.GetComponent<UISprite>().width = 40;
            newStarSlot.GetComponent<UISprite>().height = 0x27;
            newStarSlot.SetActive(true);
            // Tweens are reset before they are enabled, so they replay from their start values on
            // every star gain.
            newStarSlot.GetComponent<TweenScale>().ResetToBeginning();
            newStarSlot.GetComponent<TweenPosition>().ResetToBeginning();
            newStarSlot.GetComponent<TweenAlpha>().ResetToBeginning();
            newStarSlot.GetComponent<TweenScale>().enabled = true;
            newStarSlot.GetComponent<TweenPosition>().enabled = true;
            newStarSlot.GetComponent<TweenAlpha>().enabled = true;
            // The effect index is (newStar - 1) / 5 with integer division, so stars 1 to 5 use
            // entry 0 and stars 6 to 10 use entry 1.
            newStarSlot.GetComponent<UIEffect>().Resource = ResourceControl.ResourceManager.LoadPrefab(Singleton<WuJianStarCommonInfo>.GetSingleton().mUpStarEffect[((newStar - 1) / 5)]);
            // Slots above the new visible count, up to GetStarViewUpper, are hidden.
            for (int j = WuJiangUpStarProperty.GetStarViewCount(newStar) + 1; j <= WuJiangUpStarProperty.GetStarViewUpper(); j++)
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + j.ToString()).gameObject.SetActive(false);
            }
            this.mNonPersistenLogicMember.mWuJiangModel.PlayVictoryEffect("eff_ui_shenxing");
        }

        /// <summary>
        /// Hooks every main-screen button and caches the panel, anchor and table objects that later
        /// methods read, so it must run before Refresh. Each of the seven switchable panels gets
        /// MianBanChangeFinish on its TweenTransform finish. Each panel's button goes through
        /// MianBanChangeOnClick, which tells the buttons apart by name.
        /// </summary>
        private void MainPlaneEventBind()
        {
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mCloseButtonName).gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseOnClick);
            UIEventListener dragListener = UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiang3DModelTexture).gameObject);
            // Drag and click handlers on the model texture are combined with any existing handlers
            // rather than replacing them.
            dragListener.onDrag = (UIEventListener.VectorDelegate) Delegate.Combine(dragListener.onDrag, new UIEventListener.VectorDelegate(this.UI3DModelDrag));
            UIEventListener clickListener = UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiang3DModelTexture).gameObject);
            clickListener.onClick = (UIEventListener.VoidDelegate) Delegate.Combine(clickListener.onClick, new UIEventListener.VoidDelegate(this.UI3DModelClick));
            // This handler is assigned with =, which replaces any earlier click handler on that
            // button.
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mQiHunButton).gameObject).onClick = delegate (GameObject go) {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_QIHUN);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            };
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mTimeRockButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.OnClickTimeRock);
            this.mNonPersistenLogicMember.mUpgradeLevelPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPanelButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            // The finishing tween of either the hiding or the showing panel in a switch calls
            // MianBanChangeFinish.
            this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mJingJiePanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePanelButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mJingJiePanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mSkillPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanelButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mSkillPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mDetailPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanelButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mDetailPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mDetailAttrPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mDetailAttrPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mClickViewDetail).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mDetailAttrPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mYuanFenPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mYuanFenPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mYuanFenButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mYuanFenPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            this.mNonPersistenLogicMember.mJieShaoPanelObject = this.mUI2DBase.GameObject.transform.FindChild(this.mJieShaoPanel).gameObject;
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mJieShaoButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.MianBanChangeOnClick);
            this.mNonPersistenLogicMember.mJieShaoPanelObject.GetComponent<TweenTransform>().onFinished.Add(new EventDelegate(new EventDelegate.Callback(this.MianBanChangeFinish)));
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mLeftButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.LeftSelectButtonOnClick);
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mRightButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.RightSelectButtonOnClick);
            // These two anchor objects give the shown and hidden positions that panels tween
            // between.
            this.mNonPersistenLogicMember.mDingWeiXianShiObject = this.mUI2DBase.GameObject.transform.FindChild(this.mDingWeiXianShi).gameObject;
            this.mNonPersistenLogicMember.mDingWeiYinCangObject = this.mUI2DBase.GameObject.transform.FindChild(this.mDingWeiYinCang).gameObject;
            // DetailPanelRefresh checks this table reference before rebuilding.
            this.mNonPersistenLogicMember.mDetailAttrTableObject = this.mUI2DBase.GameObject.transform.FindChild(this.mDetailAttrTable).GetComponent<UITable>();
        }

        /// <summary>
        /// Runs the four main-screen parts in order with a fresh scratch object, then drops the
        /// object so no later code reads stale values from it.
        /// </summary>
        private void MainPlaneRefresh()
        {
            this.mMainPlaneRefreshInfo = new MainPlaneRefreshInfo();
            this.MainPlaneRefresh1();
            this.MainPlaneRefresh2();
            this.MainPlaneRefresh3();
            this.MainPlaneRefresh4();
            this.mMainPlaneRefreshInfo = null;
        }

        /// <summary>
        /// Resets panel switching, sets the job icon, and shows star slots 1 up to the visible
        /// count for the current stars, hiding the rest. It also hooks each slot's alpha tween.
        /// </summary>
        private void MainPlaneRefresh1()
        {
            // Clearing PanelChanging lets the first panel click after Open go through
            // MianBanChangeOnClick.
            this.mNonPersistenLogicMember.mCurNeedHidePanelObject = this.mNonPersistenLogicMember.mUpgradeLevelPanelObject;
            this.mNonPersistenLogicMember.PanelChanging = false;
            // The returned array holds the atlas name at index 0 and the sprite name at index 1,
            // in the order SetIcon takes them.
            string[] jobIcon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetWuJiangTypeIconName((uint) CurrentInfo.mWuJiangProperty.mJob);
            CommonUtils.SetIcon(this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangType).gameObject.GetComponent<UISprite>(), jobIcon[0], jobIcon[1]);
            for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiang.Stars); i++)
            {
                WuJiangUpStarProperty.UpdateWuJiangStarIcon(CurrentInfo.mWuJiang.Stars, i, this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + i.ToString()).gameObject.GetComponent<UISprite>(), false);
                this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + i.ToString()).gameObject.SetActive(true);
                // Light nodes appear only above 5 stars. For example, 7 stars shows a light on
                // each visible slot, while 5 stars shows none.
                if (CurrentInfo.mWuJiang.Stars > 5)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(string.Format(this.mWuJiangStarLight, i)).gameObject.SetActive(true);
                }
            }
            for (int j = WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiang.Stars) + 1; j <= WuJiangUpStarProperty.GetStarViewUpper(); j++)
            {
                this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + j.ToString()).gameObject.SetActive(false);
            }
            // Update compares this sprite's name with mStarPoSuiStartSpriteName to detect the end
            // of the star-break animation.
            this.mNonPersistenLogicMember.mFirstStarSprite = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/1").gameObject.GetComponent<UISprite>();
            // Every slot up to the upper bound, shown or hidden, gets a finish callback carrying
            // its own index k. EventDelegateHelper passes k to WuJiangStarFinishHandle when that
            // slot's alpha tween ends.
            for (int k = 1; k <= WuJiangUpStarProperty.GetStarViewUpper(); k++)
            {
                GameObject starSlot = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + k.ToString()).gameObject;
                EventDelegateHelper helper = starSlot.AddComponent<EventDelegateHelper>();
                helper.mDelegate = new EventDelegateHelper.Delegate(this.WuJiangStarFinishHandle);
                EventDelegate finishDelegate = new EventDelegate(helper, "Handle");
                finishDelegate.parameters[0] = new EventDelegate.Parameter(k);
                starSlot.GetComponent<TweenAlpha>().onFinished.Add(finishDelegate);
            }
        }

        /// <summary>
        /// Creates the model and shows its render texture on the model widget; UI3DModelDrag,
        /// UI3DModelClick and the star and level effects all act on this same model.
        /// </summary>
        private void MainPlaneRefresh2()
        {
            this.mNonPersistenLogicMember.mWuJiangModel = Singleton<UIModelManager>.GetSingleton().CreateUIModel(CurrentInfo.mWuJiangProperty.strModel, CurrentInfo.mWuJiang, 0x400, 1f, true);
            this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiang3DModelTexture).gameObject.GetComponent<UITexture>().mainTexture = this.mNonPersistenLogicMember.mWuJiangModel.renderTexture;
            this.RefreshFightPower();
        }

        /// <summary>
        /// Fills the fragment bar by comparing the card count with the count the star-up config
        /// needs for the unit's mPinZhi and current stars. For example, 30 cards against 50 needed
        /// gives a slider value of 0.6 and the text 30/50 on both the label and its shadow.
        /// </summary>
        private void MainPlaneRefresh3()
        {
            HeroStarUpCfg starUpCfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int) CurrentInfo.mWuJiangProperty.mPinZhi, CurrentInfo.mWuJiang.Stars);
            this.mMainPlaneRefreshInfo.FragmentCount = CurrentInfo.mWuJiang.WuJiangCardNum;
            this.mMainPlaneRefreshInfo.nextFragmentCount = (uint) starUpCfg.hCardConsume;
            this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangFragmentProgress).gameObject.GetComponent<UISlider>().value = ((float) this.mMainPlaneRefreshInfo.FragmentCount) / ((float) this.mMainPlaneRefreshInfo.nextFragmentCount);
            this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangFragmentPrompt).gameObject.GetComponent<UILabel>().text = this.mMainPlaneRefreshInfo.FragmentCount.ToString() + "/" + this.mMainPlaneRefreshInfo.nextFragmentCount.ToString();
            this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangFragmentPrompt + "/Shadow").gameObject.GetComponent<UILabel>().text = this.mMainPlaneRefreshInfo.FragmentCount.ToString() + "/" + this.mMainPlaneRefreshInfo.nextFragmentCount.ToString();
            if ((CurrentInfo.mWuJiang.Stars % 5) == 0)
            {
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101196, "Code.txt"));
            }
            else
            {
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101195, "Code.txt"));
            }
            UIEventListener.Get(this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeStarButton).gameObject).onClick += new UIEventListener.VoidDelegate(this.UpgradeStarButtonOnClick);
            // One callback serves both directions of the fade. At alpha 1 it starts a one-second
            // fade to 0, and at alpha 0 it hides the prompt. Right after the fade-out starts,
            // alpha is still 1, so the second check does not hide the prompt early.
            this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeStarSuccessPrompt).gameObject.GetComponent<TweenAlpha>().AddOnFinished(new EventDelegate(delegate {
                GameObject upStarPrompt = this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeStarSuccessPrompt).gameObject;
                if (1f == upStarPrompt.GetComponent<UITexture>().alpha)
                {
                    TweenAlpha.Begin(upStarPrompt, 1f, 0f);
                }
                if (0f == upStarPrompt.GetComponent<UITexture>().alpha)
                {
                    upStarPrompt.SetActive(false);
                }
            }));
        }

        /// <summary>
        /// Applies the same fade-in then fade-out rule to the quality success prompt, then
        /// registers the prompt markers.
        /// </summary>
        private void MainPlaneRefresh4()
        {
            this.mUI2DBase.GameObject.transform.FindChild(this.mJinJieSuccessPrompt).gameObject.GetComponent<TweenAlpha>().AddOnFinished(new EventDelegate(delegate {
                GameObject jinJiePrompt = this.mUI2DBase.GameObject.transform.FindChild(this.mJinJieSuccessPrompt).gameObject;
                if (1f == jinJiePrompt.GetComponent<UITexture>().alpha)
                {
                    TweenAlpha.Begin(jinJiePrompt, 1f, 0f);
                }
                if (0f == jinJiePrompt.GetComponent<UITexture>().alpha)
                {
                    jinJiePrompt.SetActive(false);
                }
            }));
            // Prompt handles are stored so NonPersistenLogicMember.Destory can unregister them on
            // Close.
            this.mNonPersistenLogicMember.mUpgradeLevelPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPrompt).gameObject, null);
            this.mNonPersistenLogicMember.mJingJiePrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePrompt).gameObject, null);
            this.mNonPersistenLogicMember.mUpgradeStarPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeStarPrompt).gameObject, null);
            // The star prompt's state comes from whether the main player can upgrade this unit's
            // stars right now; UpstarPostEvent updates it after each star change.
            this.mNonPersistenLogicMember.mUpgradeStarPrompt.ChangeSubState(UIPromptSubName.WUJIANG_DETAIL_UPGRADESTAR, PlayState.mainPlayer.CanUpgradeStar((uint) CurrentInfo.mWuJiang.Index));
            this.mNonPersistenLogicMember.mEquipPrompt = Singleton<UIPromptManager>.GetSingleton().Register(this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanelPrompt).gameObject, null);
            // The equipment prompt starts in the off state.
            this.mNonPersistenLogicMember.mEquipPrompt.ChangeSubState(UIPromptSubName.WUJIANG_DETAIL_EQUIPMENT, false);
        }

        /// <summary>
        /// Completes a panel switch, and does nothing while mCurNeedHidePanelObject is null. Every
        /// panel tween calls it, so it can run for both the hiding and the showing tween. It writes
        /// the title, hides the old panel, then matches the stored description against each panel's
        /// string to find the shown panel. The matched panel's name is recorded in
        /// PersistenLogicMember for the next Open.
        /// </summary>
        private void MianBanChangeFinish()
        {
            if (null != this.mNonPersistenLogicMember.mCurNeedHidePanelObject)
            {
                // The title and its shadow get the same text.
                this.mUI2DBase.GameObject.transform.FindChild(this.mCurFunPanelName).gameObject.GetComponent<UILabel>().text = this.mNonPersistenLogicMember.mCurNeedViewPanelDes;
                this.mUI2DBase.GameObject.transform.FindChild(this.mCurFunPanelName + "/Shadow").gameObject.GetComponent<UILabel>().text = this.mNonPersistenLogicMember.mCurNeedViewPanelDes;
                this.mNonPersistenLogicMember.mCurNeedHidePanelObject.SetActive(false);
                GameObject shownPanel = null;
                if (StrTable.getStr(100654, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mUpgradeLevelPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "ShengJi";
                }
                else if (StrTable.getStr(100262, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mJingJiePanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "JinJie";
                }
                else if (StrTable.getStr(100470, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mSkillPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "JiNeng";
                }
                else if (StrTable.getStr(100289, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mDetailPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "XiangQing";
                }
                else if (StrTable.getStr(100398, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mDetailAttrPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "XiangXiShuXing";
                    // The attribute table is laid out again once its panel is in place.
                    this.mNonPersistenLogicMember.mDetailAttrTableObject.Reposition();
                }
                else if (StrTable.getStr(101018, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mYuanFenPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "XiaoHuoBan";
                }
                else if (StrTable.getStr(100399, "Code.txt") == this.mNonPersistenLogicMember.mCurNeedViewPanelDes)
                {
                    shownPanel = this.mNonPersistenLogicMember.mJieShaoPanelObject;
                    this.mPersistenLogicMember.mCurPlaneName = "JieShao";
                }
                // Deactivating and then reactivating the shown panel makes its components run
                // their disable and enable handlers again.
                shownPanel.SetActive(false);
                shownPanel.SetActive(true);
                // Clearing the flag lets MianBanChangeOnClick accept the next switch.
                this.mNonPersistenLogicMember.PanelChanging = false;
            }
        }

        /// <summary>
        /// Starts a panel switch unless one is in progress or the clicked button's panel is already
        /// active. The hidden panel tweens from the shown anchor to the hidden anchor over 0.3 s,
        /// while the target is activated and tweens the other way. The target's description string
        /// is stored for MianBanChangeFinish to match.
        /// </summary>
        private void MianBanChangeOnClick(GameObject button)
        {
            // Each clause skips the click when the button's own panel is already showing; for
            // example, pressing JinJie while the JinJie panel is active does nothing.
            if (!this.mNonPersistenLogicMember.PanelChanging && (("ShengJi" != button.name) || !this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.activeSelf))
            {
                if (("JinJie" != button.name) || !this.mNonPersistenLogicMember.mJingJiePanelObject.activeSelf)
                {
                    if (("JiNeng" != button.name) || !this.mNonPersistenLogicMember.mSkillPanelObject.activeSelf)
                    {
                        if (("XiangQing" != button.name) || !this.mNonPersistenLogicMember.mDetailPanelObject.activeSelf)
                        {
                            if (("ChaKanXiangXiShuXing" != button.name) || !this.mNonPersistenLogicMember.mDetailAttrPanelObject.activeSelf)
                            {
                                if (("XiaoHuoBan" != button.name) || !this.mNonPersistenLogicMember.mYuanFenPanelObject.activeSelf)
                                {
                                    if (("JieShao" != button.name) || !this.mNonPersistenLogicMember.mJieShaoPanelObject.activeSelf)
                                    {
                                        // Cleared first and set to the hiding panel only after
                                        // both tweens have been started.
                                        this.mNonPersistenLogicMember.mCurNeedHidePanelObject = null;
                                        GameObject hidingPanel = null;
                                        // Panels are checked in a fixed order, and the first
                                        // active one is the one hidden; only the first four panels
                                        // have a selected marker to switch off.
                                        if (this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mUpgradeLevelPanelObject;
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPanelSelected).gameObject.SetActive(false);
                                        }
                                        else if (this.mNonPersistenLogicMember.mJingJiePanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mJingJiePanelObject;
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePanelSelected).gameObject.SetActive(false);
                                        }
                                        else if (this.mNonPersistenLogicMember.mSkillPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mSkillPanelObject;
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanelSelected).gameObject.SetActive(false);
                                        }
                                        else if (this.mNonPersistenLogicMember.mDetailPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mDetailPanelObject;
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanelSelected).gameObject.SetActive(false);
                                        }
                                        else if (this.mNonPersistenLogicMember.mDetailAttrPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mDetailAttrPanelObject;
                                        }
                                        else if (this.mNonPersistenLogicMember.mYuanFenPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mYuanFenPanelObject;
                                        }
                                        else if (this.mNonPersistenLogicMember.mJieShaoPanelObject.activeSelf)
                                        {
                                            hidingPanel = this.mNonPersistenLogicMember.mJieShaoPanelObject;
                                        }
                                        TweenTransform.Begin(hidingPanel, 0.3f, this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform, this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform);
                                        GameObject shownPanel = null;
                                        if (("ShengJi" == button.name) && !this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mUpgradeLevelPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100654, "Code.txt");
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPanelSelected).gameObject.SetActive(true);
                                        }
                                        else if (("JinJie" == button.name) && !this.mNonPersistenLogicMember.mJingJiePanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mJingJiePanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100262, "Code.txt");
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePanelSelected).gameObject.SetActive(true);
                                        }
                                        else if (("JiNeng" == button.name) && !this.mNonPersistenLogicMember.mSkillPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mSkillPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100470, "Code.txt");
                                            // The skill table is repositioned as its panel becomes
                                            // the target.
                                            this.mNonPersistenLogicMember.mJiNengTable.GetComponent<UITable>().Reposition();
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanelSelected).gameObject.SetActive(true);
                                        }
                                        else if (("XiangQing" == button.name) && !this.mNonPersistenLogicMember.mDetailPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mDetailPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100289, "Code.txt");
                                            this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanelSelected).gameObject.SetActive(true);
                                        }
                                        else if (("ChaKanXiangXiShuXing" == button.name) && !this.mNonPersistenLogicMember.mDetailAttrPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mDetailAttrPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100398, "Code.txt");
                                        }
                                        else if (("XiaoHuoBan" == button.name) && !this.mNonPersistenLogicMember.mYuanFenPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mYuanFenPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(101018, "Code.txt");
                                        }
                                        else if (("JieShao" == button.name) && !this.mNonPersistenLogicMember.mJieShaoPanelObject.activeSelf)
                                        {
                                            shownPanel = this.mNonPersistenLogicMember.mJieShaoPanelObject;
                                            this.mNonPersistenLogicMember.mCurNeedViewPanelDes = StrTable.getStr(100399, "Code.txt");
                                        }
                                        shownPanel.SetActive(true);
                                        TweenTransform.Begin(shownPanel, 0.3f, this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform, this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform);
                                        this.mNonPersistenLogicMember.mCurNeedHidePanelObject = hidingPanel;
                                        // PanelChanging blocks further switch clicks until
                                        // MianBanChangeFinish clears it.
                                        this.mNonPersistenLogicMember.PanelChanging = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sends the event that opens the time dial main screen; this screen is not closed here.
        /// </summary>
        private void OnClickTimeRock(GameObject obj)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_TIMEDIAL_MAIN_UI);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
        }

        /// <summary>
        /// Does nothing if the screen is already open. Order matters here. The per-open member
        /// object must exist before the bind methods fill it, and binding must come before Refresh,
        /// which reads the cached panels, anchors and tables.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open != this.mState)
            {
                this.mNonPersistenLogicMember = new NonPersistenLogicMember();
                this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                AttributeDesc.ShowText(this.mUI2DBase.GameObject.transform.FindChild(this.mDetailDescText).GetComponent<UILabel>());
                this.MainPlaneEventBind();
                this.LevelPlaneEventBind();
                this.SkillPlaneEventBind();
                this.Refresh();
                this.mUI2DBase.Show("");
                this.mState = UIModulesState.open;
            }
        }

        /// <summary>
        /// Refreshes every area, then places panels according to mCurPlaneName. For any name other
        /// than XiangQing, the named panel is moved to the shown anchor and activated, and the
        /// detail panel is moved to the hidden anchor and deactivated. XiangQing leaves the prefab
        /// layout as it is and only sets the title and the selected marker.
        /// </summary>
        public void Refresh()
        {
            this.MainPlaneRefresh();
            this.BaseInfoPlaneRefresh();
            this.DetailPanelRefresh();
            this.LevelPlaneRefresh();
            this.TipsPlaneRefresh();
            this.SkillPlaneRefresh();
            this.JieShaoMianBanRefresh();
            if ("ShengJi" == this.mPersistenLogicMember.mCurPlaneName)
            {
                // Anchor positions are copied, so the restored panel sits where a finished switch
                // tween would leave it.
                this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mUpgradeLevelPanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100654, "Code.txt"));
                this.mUI2DBase.GameObject.transform.FindChild(this.mUpgradeLevelPanelSelected).gameObject.SetActive(true);
            }
            else if ("JinJie" == this.mPersistenLogicMember.mCurPlaneName)
            {
                this.mNonPersistenLogicMember.mJingJiePanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mJingJiePanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100262, "Code.txt"));
                this.mUI2DBase.GameObject.transform.FindChild(this.mJingJiePanelSelected).gameObject.SetActive(true);
            }
            else if ("JiNeng" == this.mPersistenLogicMember.mCurPlaneName)
            {
                this.mNonPersistenLogicMember.mSkillPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mSkillPanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100470, "Code.txt"));
                this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanelSelected).gameObject.SetActive(true);
            }
            else if ("XiangQing" == this.mPersistenLogicMember.mCurPlaneName)
            {
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100289, "Code.txt"));
                this.mUI2DBase.GameObject.transform.FindChild(this.mDetailPanelSelected).gameObject.SetActive(true);
            }
            else if ("XiangXiShuXing" == this.mPersistenLogicMember.mCurPlaneName)
            {
                this.mNonPersistenLogicMember.mDetailAttrPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailAttrPanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100398, "Code.txt"));
            }
            else if ("XiaoHuoBan" == this.mPersistenLogicMember.mCurPlaneName)
            {
                this.mNonPersistenLogicMember.mYuanFenPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mYuanFenPanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(101018, "Code.txt"));
            }
            else if ("JieShao" == this.mPersistenLogicMember.mCurPlaneName)
            {
                this.mNonPersistenLogicMember.mJieShaoPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiXianShiObject.transform.localPosition;
                this.mNonPersistenLogicMember.mJieShaoPanelObject.SetActive(true);
                this.mNonPersistenLogicMember.mDetailPanelObject.transform.localPosition = this.mNonPersistenLogicMember.mDingWeiYinCangObject.transform.localPosition;
                this.mNonPersistenLogicMember.mDetailPanelObject.SetActive(false);
                CommonUtils.SetLabelWithShadow(this.mUI2DBase.GameObject, this.mCurFunPanelName, "Shadow", StrTable.getStr(100399, "Code.txt"));
            }
        }

        /// <summary>
        /// Sets the fight power label, restarts its scale pulse, and feeds the same value to a
        /// FightPowerTextGrowScript that is added the first time and reused afterwards.
        /// Fightpower(true) is called twice, once for the label and once for the script.
        /// </summary>
        private void RefreshFightPower()
        {
            GameObject powerLabel = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangBattleValue).gameObject;
            powerLabel.GetComponent<UILabel>().text = CurrentInfo.mWuJiang.Fightpower(true).ToString();
            TweenScale pulseTween = powerLabel.GetComponent<TweenScale>();
            pulseTween.ResetToBeginning();
            pulseTween.PlayForward();
            FightPowerTextGrowScript script = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangBattleValue).GetComponent<FightPowerTextGrowScript>();
            if (script == null)
            {
                script = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangBattleValue).gameObject.AddComponent<FightPowerTextGrowScript>();
            }
            script.value = CurrentInfo.mWuJiang.Fightpower(true);
            script.Start();
        }

        /// <summary>
        /// Mirror of LeftSelectButtonOnClick using offset +1. A null obj only changes CurrentInfo,
        /// while a real button also rebuilds the screen with Close and Open.
        /// </summary>
        public void RightSelectButtonOnClick(GameObject obj)
        {
            CurrentInfo.WuJiangID = Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.GetCurrentSelectedAroundWuJiang(1);
            CurrentInfo.mWuJiang = PlayState.mainPlayer.GetWuJiangDataByID((int) CurrentInfo.WuJiangID);
            CurrentInfo.mWuJiangProperty = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.WuJiangID);
            if (obj != null)
            {
                this.Close();
                this.Open();
            }
        }

        /// <summary>
        /// Caches the skill panel labels, table and scroll view that SkillPlaneRefresh and
        /// MianBanChangeOnClick use.
        /// </summary>
        private void SkillPlaneEventBind()
        {
            this.mNonPersistenLogicMember.mShengYuJiNengDianShuNode = this.mUI2DBase.GameObject.transform.FindChild(this.mShengYuJiNengDianShuStr).gameObject;
            this.mNonPersistenLogicMember.mJiNengShengYuDianShuLabel = this.mUI2DBase.GameObject.transform.FindChild(this.mJiNengShengYuDianShu).gameObject.GetComponent<UILabel>();
            this.mNonPersistenLogicMember.mJiNengShengYuDianShuTimeLabel = this.mUI2DBase.GameObject.transform.FindChild(this.mJiNengShengYuDianShuTime).gameObject.GetComponent<UILabel>();
            this.mNonPersistenLogicMember.mNoSkillPointNode = this.mUI2DBase.GameObject.transform.FindChild(this.mNoSkillPoint).gameObject;
            this.mNonPersistenLogicMember.mNoSkillPointShengYuJiNengDianShuTimeLabel = this.mNonPersistenLogicMember.mNoSkillPointNode.transform.FindChild(this.mNoSkillPointShengYuJiNengDianShuTime).gameObject.GetComponent<UILabel>();
            this.mNonPersistenLogicMember.mJiNengTable = this.mUI2DBase.GameObject.transform.FindChild(this.mJiNengTableStr).gameObject;
            this.mNonPersistenLogicMember.mJiNengScorllView = this.mUI2DBase.GameObject.transform.FindChild(this.mJiNengScorllViewStr).gameObject.GetComponent<UIScrollView>();
        }

        /// <summary>
        /// Destroys the previous skill items, then builds up to four new ones. These come from the
        /// first entry of mMingJiang, mSkillA and mSkillB, and the first passive from mBeiDongs.
        /// Each one is added only when its config is found.
        /// </summary>
        private void SkillPlaneRefresh()
        {
            int count = this.mNonPersistenLogicMember.mSkillItems.Count;
            for (int i = 0; i < count; i++)
            {
                this.mNonPersistenLogicMember.mSkillItems[i].Destroy();
            }
            this.mNonPersistenLogicMember.mSkillItems.Clear();
            // The panel is active only around the Reposition call below and is deactivated again
            // afterwards, so the table lays out while active without leaving the panel on screen.
            this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanel).gameObject.SetActive(true);
            SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.mWuJiangProperty.mMingJiang[0]);
            // The first config is looked up again by its own uId, and that second result is the
            // one checked and used.
            propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(propertyCfg.uId);
            if (propertyCfg != null)
            {
                this.mNonPersistenLogicMember.mSkillItems.Add(new SkillItem(this.mNonPersistenLogicMember.mJiNengTable, propertyCfg, this.mUI2DBase));
            }
            propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.mWuJiangProperty.mSkillA[0]);
            if (propertyCfg != null)
            {
                this.mNonPersistenLogicMember.mSkillItems.Add(new SkillItem(this.mNonPersistenLogicMember.mJiNengTable, propertyCfg, this.mUI2DBase));
            }
            propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.mWuJiangProperty.mSkillB[0]);
            if (propertyCfg != null)
            {
                this.mNonPersistenLogicMember.mSkillItems.Add(new SkillItem(this.mNonPersistenLogicMember.mJiNengTable, propertyCfg, this.mUI2DBase));
            }
            SkillBeiDongPropertyCfg beiDongCfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(CurrentInfo.mWuJiangProperty.mBeiDongs[0]);
            if (beiDongCfg != null)
            {
                this.mNonPersistenLogicMember.mSkillItems.Add(new SkillItem(this.mNonPersistenLogicMember.mJiNengTable, beiDongCfg, this.mUI2DBase));
            }
            this.mNonPersistenLogicMember.mJiNengTable.GetComponent<UITable>().Reposition();
            this.mUI2DBase.GameObject.transform.FindChild(this.mSkillPanel).gameObject.SetActive(false);
            this.mNonPersistenLogicMember.mJiNengShengYuDianShuTimeLabel.text = "";
        }

        private void TipsPlaneRefresh()
        {
            // All three static tip flags are reset, so tips start hidden after each refresh.
            NonPersistenLogicMember.ViewTips1 = false;
            this.mNonPersistenLogicMember.mTips1Object = this.mUI2DBase.GameObject.transform.FindChild(mTips1).gameObject;
            NonPersistenLogicMember.ViewTips2 = false;
            this.mNonPersistenLogicMember.mTips2Object = this.mUI2DBase.GameObject.transform.FindChild(mTips2).gameObject;
            NonPersistenLogicMember.ViewTips3 = false;
            this.mNonPersistenLogicMember.mTips3Object = this.mUI2DBase.GameObject.transform.FindChild(mTips3).gameObject;
            this.mNonPersistenLogicMember.mAllWaveWordTopGameObject.Clear();
            // Finds children 1 to 9 under each floating-word node, giving nine labels per
            // direction.
            for (int i = 1; i < 10; i++)
            {
                GameObject go = this.mUI2DBase.GameObject.transform.FindChild(this.mWaveWordTopLabel + "/" + i.ToString()).gameObject;
                this.mNonPersistenLogicMember.mAllWaveWordTopGameObject.Add(go);
                // go is declared inside the loop, so each finish callback captures its own label
                // and resets that label's text when its alpha tween ends.
                go.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(delegate {
                    go.GetComponent<UILabel>().text = "1";
                }));
            }
            this.mNonPersistenLogicMember.mAllWaveWordBottomGameObject.Clear();
            for (int j = 1; j < 10; j++)
            {
                this.mNonPersistenLogicMember.mAllWaveWordBottomGameObject.Add(this.mUI2DBase.GameObject.transform.FindChild(this.mWaveWordBottomLabel + "/" + j.ToString()).gameObject);
            }
        }

        /// <summary>
        /// Runs only while the screen is open. It handles a held experience row, syncs the tip
        /// nodes with their static flags, shows queued floating words at most one per second per
        /// queue, and finishes the star-break animation.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (UIModulesState.open == this.mState)
            {
                if (this.mNonPersistenLogicMember.mJingYanWuPingItemPressed)
                {
                    this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime += fDeltaTime;
                    // Repeats every 0.1 s for the first 5 s of a hold and every 0.5 s after that.
                    float repeatInterval = 0.1f;
                    if (this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime > 5f)
                    {
                        repeatInterval = 0.5f;
                    }
                    this.mNonPersistenLogicMember.mJingYanWuPingItemPressedTime += fDeltaTime;
                    if (this.mNonPersistenLogicMember.mJingYanWuPingItemPressedTime > repeatInterval)
                    {
                        // The step grows with hold time: 1 under 5 s, 10 under 10 s, and 100 after
                        // that, capped at the owned count. For example, at 7 s with 4 items owned,
                        // the step is 4.
                        int step = 0;
                        if (this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime < 5f)
                        {
                            step = 1;
                        }
                        else if (this.mNonPersistenLogicMember.mJingYanWuPingItemTotalPressedTime < 10f)
                        {
                            step = 10;
                        }
                        else
                        {
                            step = 100;
                        }
                        MainPlayerGoodsInfo info = null;
                        // TryGetValue leaves info null if the held item is no longer owned, and in
                        // that case the step is not capped.
                        PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(this.mNonPersistenLogicMember.mCurrentJingYanWuPingOriName, out info);
                        if ((info != null) && (step > info.mCount))
                        {
                            step = info.mCount;
                        }
                        this.mNonPersistenLogicMember.mJingYanWuPingItemPressedTime = 0f;
                    }
                }
                // A tip node changes only when its active state differs from its flag, so
                // SetActive is not called every frame.
                if (NonPersistenLogicMember.ViewTips1 && !this.mNonPersistenLogicMember.mTips1Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips1Object.SetActive(true);
                }
                else if (!NonPersistenLogicMember.ViewTips1 && this.mNonPersistenLogicMember.mTips1Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips1Object.SetActive(false);
                }
                if (NonPersistenLogicMember.ViewTips2 && !this.mNonPersistenLogicMember.mTips2Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips2Object.SetActive(true);
                }
                else if (!NonPersistenLogicMember.ViewTips2 && this.mNonPersistenLogicMember.mTips2Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips2Object.SetActive(false);
                }
                if (NonPersistenLogicMember.ViewTips3 && !this.mNonPersistenLogicMember.mTips3Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips3Object.SetActive(true);
                }
                else if (!NonPersistenLogicMember.ViewTips3 && this.mNonPersistenLogicMember.mTips3Object.activeSelf)
                {
                    this.mNonPersistenLogicMember.mTips3Object.SetActive(false);
                }
                // A new word is shown once the timer passes 1 s. While the queue is empty the
                // timer is held at 1, so the first word queued shows on the very next frame.
                if (this.mNonPersistenLogicMember.mAllWaveWordTopMsg.Count > 0)
                {
                    this.mNonPersistenLogicMember.mWaveWordTopDeltaTime += fDeltaTime;
                    if (this.mNonPersistenLogicMember.mWaveWordTopDeltaTime > 1f)
                    {
                        // Only an inactive label is reused. If all nine are busy, the word stays
                        // queued and the timer restarts, so it waits at least another second.
                        GameObject topLabel = this.mNonPersistenLogicMember.mAllWaveWordTopGameObject.Find(x => !x.activeSelf);
                        if (null != topLabel)
                        {
                            topLabel.SetActive(true);
                            waveUpWord word = this.mNonPersistenLogicMember.mAllWaveWordTopMsg.Dequeue();
                            // The bracketed hex prefix is an NGUI colour tag applied to the label
                            // text.
                            topLabel.GetComponent<UILabel>().text = "[00FF00]" + word.word;
                            topLabel.GetComponent<TweenPosition>().ResetToBeginning();
                            topLabel.GetComponent<TweenAlpha>().ResetToBeginning();
                            topLabel.GetComponent<TweenPosition>().PlayForward();
                            topLabel.GetComponent<TweenAlpha>().PlayForward();
                            topLabel.GetComponent<ActiveOtherGameObject>().Reset();
                            // The extra icon is shown only when both the atlas name and the sprite
                            // name are non-empty; otherwise it is hidden, so a reused label does
                            // not keep an old icon.
                            if ((word.extAtalas != "") && (word.extSprite != ""))
                            {
                                GameObject extIcon = topLabel.transform.FindChild(this.mWaveUpExtIcon).gameObject;
                                extIcon.SetActive(true);
                                CommonUtils.SetIcon(extIcon.GetComponent<UISprite>(), word.extAtalas, word.extSprite);
                            }
                            else
                            {
                                topLabel.transform.FindChild(this.mWaveUpExtIcon).gameObject.SetActive(false);
                            }
                        }
                        this.mNonPersistenLogicMember.mWaveWordTopDeltaTime = 0f;
                    }
                }
                else
                {
                    this.mNonPersistenLogicMember.mWaveWordTopDeltaTime = 1f;
                }
                if (this.mNonPersistenLogicMember.mAllWaveWordBottomMsg.Count > 0)
                {
                    this.mNonPersistenLogicMember.mWaveWordBottomDeltaTime += fDeltaTime;
                    if (this.mNonPersistenLogicMember.mWaveWordBottomDeltaTime > 1f)
                    {
                        GameObject bottomLabel = this.mNonPersistenLogicMember.mAllWaveWordBottomGameObject.Find(x => !x.activeSelf);
                        if (null != bottomLabel)
                        {
                            bottomLabel.SetActive(true);
                            bottomLabel.GetComponent<UILabel>().text = "[FF0000]" + this.mNonPersistenLogicMember.mAllWaveWordBottomMsg.Dequeue();
                            bottomLabel.GetComponent<TweenPosition>().ResetToBeginning();
                            bottomLabel.GetComponent<TweenAlpha>().ResetToBeginning();
                            bottomLabel.GetComponent<TweenPosition>().PlayForward();
                            bottomLabel.GetComponent<TweenAlpha>().PlayForward();
                            bottomLabel.GetComponent<ActiveOtherGameObject>().Reset();
                        }
                        this.mNonPersistenLogicMember.mWaveWordBottomDeltaTime = 0f;
                    }
                }
                else
                {
                    this.mNonPersistenLogicMember.mWaveWordBottomDeltaTime = 1f;
                }
                // The break animation counts as finished when the first star's sprite name returns
                // to the recorded start name. Every slot's animation is then stopped, and the
                // normal star update runs with the stored count.
                if (this.mNonPersistenLogicMember.mStarPoSui && this.mNonPersistenLogicMember.mStarPoSuiStartSpriteName.Equals(this.mNonPersistenLogicMember.mFirstStarSprite.spriteName))
                {
                    this.mNonPersistenLogicMember.mStarPoSui = false;
                    for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewUpper(); i++)
                    {
                        this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + i.ToString()).gameObject.GetComponent<UISpriteAnimation>().enabled = false;
                    }
                    this.UpstarPostEvent(this.mNonPersistenLogicMember.mStarPoSuiCount);
                }
            }
        }

        /// <summary>
        /// At the real star limit, a short message is posted. Otherwise the confirm screen is
        /// opened with the current stars, a fixed level of 1 and the unit config.
        /// </summary>
        private void UpgradeStarButtonOnClick(GameObject obj)
        {
            if (WuJiangUpStarProperty.GetStarRealUpper() == CurrentInfo.mWuJiang.Stars)
            {
                Event promptEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                promptEvent.AddParam("MSG", StrTable.getStr(100377, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(promptEvent);
            }
            else
            {
                Event confirmEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WUJIANGUPGRADESTARCONFIRM_UI);
                confirmEvent.AddParam("WuJiangStar", CurrentInfo.mWuJiang.Stars);
                confirmEvent.AddParam("WuJiangLevel", 1);
                confirmEvent.AddParam("WuJiangProperty", CurrentInfo.mWuJiang.WuJiangCfg);
                Singleton<EventManager>.GetSingleton().PostEvent(confirmEvent);
            }
        }

        private void UI3DModelClick(GameObject obj)
        {
            // A click on the model texture plays the model's clicked effect.
            this.mNonPersistenLogicMember.mWuJiangModel.PlayClickedEffect();
        }

        private void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            // The horizontal drag is halved and its sign reversed; for example, a drag delta.x of
            // 20 passes -10 to RotateAroundY.
            this.mNonPersistenLogicMember.mWuJiangModel.RotateAroundY(-delta.x * 0.5f);
        }

        /// <summary>
        /// Unregisters the events, drops the receiver and leaves the module in the unInit state;
        /// the screen itself is not closed here.
        /// </summary>
        public void UnInit()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_WAVEWORD);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANGUPGRADESTARSUCESS_UI);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_FIGHTPOW_UPDATE);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Applies a completed star change in this order: fight power and star text, the attribute
        /// views, the star animation for starValue, the upgrade-star prompt and the intro text. It
        /// is called directly from OnEvent, or from Update after the star-break animation ends.
        /// </summary>
        public void UpstarPostEvent(int starValue)
        {
            this.MainPlaneChanegRefresh_ForNormal();
            this.BaseInfoPlaneChangeRefresh();
            this.MainPlaneChanegRefresh_ForStar(starValue);
            this.mNonPersistenLogicMember.mUpgradeStarPrompt.ChangeSubState(UIPromptSubName.WUJIANG_DETAIL_UPGRADESTAR, PlayState.mainPlayer.CanUpgradeStar((uint) CurrentInfo.mWuJiang.Index));
            this.JieShaoMianBanRefresh();
        }

        /// <summary>
        /// Posts a request to open the attribute detail screen for CurrentInfo.WuJiangID.
        /// </summary>
        private void WuJiangBaseInfoOnClick(GameObject obj)
        {
            Event detailEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WUJIANGATTRIBUTEDETAIL_UI);
            detailEvent.AddParam("ID", CurrentInfo.WuJiangID);
            Singleton<EventManager>.GetSingleton().PostEvent(detailEvent);
        }

        /// <summary>
        /// param is the boxed slot index set in MainPlaneRefresh1. When that slot's alpha tween
        /// ends, its light is shown if the unit has more than 5 stars, and a sound is played with
        /// the force type.
        /// </summary>
        private void WuJiangStarFinishHandle(object param)
        {
            int index = (int) param;
            if (CurrentInfo.mWuJiang.Stars > 5)
            {
                this.mUI2DBase.GameObject.transform.FindChild(string.Format(this.mWuJiangStarLight, index)).gameObject.SetActive(true);
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_10", UISoundManager.UISoundType._force, 0f);
        }

        /// <summary>
        /// Handles events only while the screen is open. Each handled case breaks to the final
        /// return, and unknown events return from the default case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == this.mState)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    {
                        // Each skill item refreshes its changing values.
                        int count = this.mNonPersistenLogicMember.mSkillItems.Count;
                        for (int i = 0; i < count; i++)
                        {
                            this.mNonPersistenLogicMember.mSkillItems[i].RefreshSomeChangeValue();
                        }
                        break;
                    }
                    case EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_STAR:
                    {
                        // The new star count arrives in the Value parameter.
                        int newStar = System.Convert.ToInt32(evt.GetParam("Value"));
                        // rowFull stays true only when every star slot up to the upper bound is
                        // active, meaning the row was already full before this star.
                        bool rowFull = true;
                        int slot = 1;
                        while (slot <= WuJiangUpStarProperty.GetStarViewUpper())
                        {
                            rowFull &= this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + slot.ToString()).gameObject.activeSelf;
                            slot++;
                        }
                        if (rowFull)
                        {
                            for (int j = 1; j <= WuJiangUpStarProperty.GetStarViewUpper(); j++)
                            {
                                GameObject starSlot = this.mUI2DBase.GameObject.transform.FindChild(this.mWuJiangStar + "/" + j.ToString()).gameObject;
                                // Row (newStar / 5) - 1 of mBrokenStarEffect supplies the atlas in
                                // column 0, the animation prefix in column 1 and the frame rate in
                                // column 3; for example, newStar 10 uses row 1. Column 2 holds the
                                // sprite name that Update waits for.
                                starSlot.GetComponent<UISprite>().atlas = CommonUtils.LoadAtlas(Singleton<WuJianStarCommonInfo>.GetSingleton().mBrokenStarEffect[(newStar / 5) - 1, 0]);
                                UISpriteAnimation brokenStarAnimation = starSlot.GetComponent<UISpriteAnimation>();
                                brokenStarAnimation.namePrefix = Singleton<WuJianStarCommonInfo>.GetSingleton().mBrokenStarEffect[(newStar / 5) - 1, 1];
                                brokenStarAnimation.framesPerSecond = System.Convert.ToInt32(Singleton<WuJianStarCommonInfo>.GetSingleton().mBrokenStarEffect[(newStar / 5) - 1, 3]);
                                brokenStarAnimation.ResetToBeginning();
                                brokenStarAnimation.enabled = true;
                            }
                            // The star update is deferred: Update calls UpstarPostEvent with this
                            // count once the animation returns to the start sprite.
                            this.mNonPersistenLogicMember.mStarPoSui = true;
                            this.mNonPersistenLogicMember.mStarPoSuiCount = newStar;
                            this.mNonPersistenLogicMember.mStarPoSuiStartSpriteName = Singleton<WuJianStarCommonInfo>.GetSingleton().mBrokenStarEffect[(newStar / 5) - 1, 2];
                        }
                        else
                        {
                            this.UpstarPostEvent(newStar);
                        }
                        // Light nodes from the new visible count upward are hidden; for example,
                        // with a visible count of 3, the lights for slots 3 and above go off.
                        for (int k = 1; k <= WuJiangUpStarProperty.GetStarViewUpper(); k++)
                        {
                            if (k >= WuJiangUpStarProperty.GetStarViewCount(newStar))
                            {
                                this.mUI2DBase.GameObject.transform.FindChild(string.Format(this.mWuJiangStarLight, k)).gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                    case EEventName.EN_SHOW_WAVEWORD:
                    {
                        // A message list under extSprite takes precedence over Dir and always goes
                        // to the top queue with its icons. Otherwise Dir Top or Bottom chooses the
                        // queue and plain strings are used. Any other Dir value is ignored.
                        string dir = evt.GetParam("Dir") as string;
                        if (evt.HasParam("extSprite"))
                        {
                            List<waveUpWord> extWords = (List<waveUpWord>) evt.GetParam("extSprite");
                            for (int m = 0; m < extWords.Count; m++)
                            {
                                this.mNonPersistenLogicMember.mAllWaveWordTopMsg.Enqueue(extWords[m]);
                            }
                        }
                        else if ("Top" == dir)
                        {
                            List<string> topMsgs = (List<string>) evt.GetParam("MSG");
                            for (int n = 0; n < topMsgs.Count; n++)
                            {
                                waveUpWord topWord = new waveUpWord {
                                    word = topMsgs[n]
                                };
                                this.mNonPersistenLogicMember.mAllWaveWordTopMsg.Enqueue(topWord);
                            }
                        }
                        else if ("Bottom" == dir)
                        {
                            List<string> bottomMsgs = (List<string>) evt.GetParam("MSG");
                            for (int msgIndex = 0; msgIndex < bottomMsgs.Count; msgIndex++)
                            {
                                this.mNonPersistenLogicMember.mAllWaveWordBottomMsg.Enqueue(bottomMsgs[msgIndex]);
                            }
                        }
                        break;
                    }
                    case EEventName.EN_WUJIANG_FIGHTPOW_UPDATE:
                        // Fight power is refreshed only for the unit currently shown, compared by
                        // Index.
                        if (System.Convert.ToInt32(evt.GetParam("WJIndex")) == CurrentInfo.mWuJiang.Index)
                        {
                            this.RefreshFightPower();
                        }
                        break;

                    default:
                        return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Holds everything tied to one opening of the screen: cached objects, hold and tween
        /// state, floating-word queues, skill items, prompts and effects. Open creates a new
        /// instance each time, and Close calls Destory on it.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UIModel mWuJiangModel;
            /// <summary>
            /// True from the start of a panel switch until MianBanChangeFinish runs, blocking
            /// further switch clicks.
            /// </summary>
            public bool PanelChanging;
            public GameObject mCurNeedHidePanelObject;
            /// <summary>
            /// Localised title of the panel being switched to; MianBanChangeFinish compares it with
            /// each panel's string to find the panel.
            /// </summary>
            public string mCurNeedViewPanelDes;
            public GameObject mUpgradeLevelPanelObject;
            public GameObject mJingJiePanelObject;
            public GameObject mSkillPanelObject;
            public GameObject mDetailPanelObject;
            public GameObject mDetailAttrPanelObject;
            public GameObject mYuanFenPanelObject;
            public GameObject mDingWeiXianShiObject;
            public GameObject mDingWeiYinCangObject;
            public GameObject mJieShaoPanelObject;
            public bool mJingYanWuPingItemPressed;
            /// <summary>
            /// Time since the last repeat of a held row; it is set to 1 on press so the first
            /// repeat happens at once.
            /// </summary>
            public float mJingYanWuPingItemPressedTime;
            /// <summary>
            /// Total hold time, which chooses both the repeat interval and the step in Update.
            /// </summary>
            public float mJingYanWuPingItemTotalPressedTime;
            public float mOldJinDuanValue1;
            public float mOldJinDuanValue2;
            public float mOldJinDuanValue3;
            public float mOldJinDuanValue4;
            /// <summary>
            /// Maps each experience row built by LevelPlaneRefresh to its goods name.
            /// </summary>
            public Dictionary<GameObject, string> mJingYanWuPing = new Dictionary<GameObject, string>();
            public string mCurrentJingYanWuPingOriName = "";
            public Dictionary<GameObject, int> mJieDuanGoodsTipsObject = new Dictionary<GameObject, int>();
            public Dictionary<GameObject, int> mJieDuanTrainBooksObject = new Dictionary<GameObject, int>();
            /// <summary>
            /// The ViewTips flags are static, so they are shared across instances and outlive each
            /// opening; TipsPlaneRefresh clears them on every refresh.
            /// </summary>
            public static bool ViewTips1;
            public GameObject mTips1Object;
            public static bool ViewTips2;
            public GameObject mTips2Object;
            public static bool ViewTips3;
            public GameObject mTips3Object;
            public List<GameObject> mAllWaveWordTopGameObject = new List<GameObject>();
            /// <summary>
            /// Top words carry optional icon names, while the bottom queue below holds plain
            /// strings.
            /// </summary>
            public Queue<WuJiangDetailSystem.waveUpWord> mAllWaveWordTopMsg = new Queue<WuJiangDetailSystem.waveUpWord>();
            /// <summary>
            /// Seconds since the last top word was shown; held at 1 while the queue is empty.
            /// </summary>
            public float mWaveWordTopDeltaTime;
            public List<GameObject> mAllWaveWordBottomGameObject = new List<GameObject>();
            public Queue<string> mAllWaveWordBottomMsg = new Queue<string>();
            public float mWaveWordBottomDeltaTime;
            public GameObject mShengYuJiNengDianShuNode;
            public UILabel mJiNengShengYuDianShuLabel;
            public UILabel mJiNengShengYuDianShuTimeLabel;
            public GameObject mNoSkillPointNode;
            public UILabel mNoSkillPointShengYuJiNengDianShuTimeLabel;
            public GameObject mNoSKillBuySkill;
            public GameObject mJiNengTable;
            public UIScrollView mJiNengScorllView;
            public UILabel mBuySkillMiaoSuLabel;
            public List<SkillItem> mSkillItems = new List<SkillItem>();
            public UIPrompt mUpgradeLevelPrompt;
            public UIPrompt mJingJiePrompt;
            public UIPrompt mJiNengPrompt;
            public UIPrompt mUpgradeStarPrompt;
            public UIPrompt mEquipPrompt;
            /// <summary>
            /// Prefab names for the attribute rows and dividers, static so GetPreLoadPrefab can
            /// list them without an instance.
            /// </summary>
            public static string mBaseAttr = "wjXiangXiBaseAttr";
            public static string m2ndAttr = "wjXiangXi2ndAttr";
            public static string mBaseAttrSprite = "wjXiangXibaseAttrSprite";
            public static string m2ndAttrSprite = "wjXiangXi2ndAttrSprite";
            public GameObject baseAttrPrefab;
            public GameObject _2ndAttrPrefab;
            public GameObject baseAttrSprite;
            public GameObject _2ndAttrSprite;
            public UIParticle mUpStarSuccessEffect;
            public UIParticle mUpQualitySuccessEffect;
            public UITable mDetailAttrTableObject;
            /// <summary>
            /// Star count stored when a break animation starts and passed to UpstarPostEvent when
            /// it ends.
            /// </summary>
            public int mStarPoSuiCount;
            public bool mStarPoSui;
            public UISprite mFirstStarSprite;
            /// <summary>
            /// Sprite name whose return on the first star marks the end of the break animation.
            /// </summary>
            public string mStarPoSuiStartSpriteName = "";

            /// <summary>
            /// Releases the particle render if there is one and clears the reference, so a second
            /// call does nothing.
            /// </summary>
            public void ClearUpQualitySuccessEffect()
            {
                if (this.mUpQualitySuccessEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(this.mUpQualitySuccessEffect);
                    this.mUpQualitySuccessEffect = null;
                }
            }

            /// <summary>
            /// Same release-and-clear rule as above, for the star success particle that
            /// MainPlaneChanegRefresh_ForStar replaces on each star gain.
            /// </summary>
            public void ClearUpStarSuccessEffect()
            {
                if (this.mUpStarSuccessEffect != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(this.mUpStarSuccessEffect);
                    this.mUpStarSuccessEffect = null;
                }
            }

            /// <summary>
            /// Releases the model render, unregisters the prompt handles, destroys the skill items
            /// and clears both success particles.
            /// </summary>
            public void Destory()
            {
                if (this.mWuJiangModel != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(this.mWuJiangModel);
                }
                Singleton<UIPromptManager>.GetSingleton().UnRegister(this.mUpgradeLevelPrompt);
                Singleton<UIPromptManager>.GetSingleton().UnRegister(this.mJingJiePrompt);
                Singleton<UIPromptManager>.GetSingleton().UnRegister(this.mJiNengPrompt);
                Singleton<UIPromptManager>.GetSingleton().UnRegister(this.mUpgradeStarPrompt);
                Singleton<UIPromptManager>.GetSingleton().UnRegister(this.mEquipPrompt);
                int count = this.mSkillItems.Count;
                for (int i = 0; i < count; i++)
                {
                    this.mSkillItems[i].Destroy();
                }
                this.mSkillItems.Clear();
                this.ClearUpStarSuccessEffect();
                this.ClearUpQualitySuccessEffect();
            }
        }

        /// <summary>
        /// State kept across Close and Open: the panel to restore, starting at XiangQing, and the
        /// experience item to list first.
        /// </summary>
        public class PersistenLogicMember
        {
            public string mCurPlaneName = "XiangQing";
            public string mJingYanFirstItemOriganName = "";
        }

        /// <summary>
        /// Fragment counts passed between the parts of MainPlaneRefresh during one refresh.
        /// </summary>
        private class MainPlaneRefreshInfo
        {
            public int FragmentCount;
            /// <summary>
            /// Fragment count needed for the next star, taken from hCardConsume.
            /// </summary>
            public uint nextFragmentCount;
        }

        /// <summary>
        /// One queued top floating word; an empty extAtalas or extSprite means no extra icon is
        /// shown.
        /// </summary>
        public class waveUpWord
        {
            public string extAtalas = "";
            public string extSprite = "";
            public string word = "";
        }
    }
}
