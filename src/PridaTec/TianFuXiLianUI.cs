/*
 * Drives a 2D panel and a 3D scene, placed at mWorldOffset, where the player picks a star in one
 * of thirteen constellations on the current talent page. The player can light the star, reroll its
 * quality once or ten times, or raise it to a fixed quality, each through a network request. Open
 * builds the per-open state, loads the UI, moves camera and render settings, fills two 13-entry
 * tables of models and effects, puts constellations that have star records first, and shows one
 * constellation. A tapped star is stored in the static string "name|starId", which each action
 * handler splits back into a 1-based constellation id (position in strInBornlist plus one) and a
 * star id. Server results come in through OnEvent and the public effect methods, which queue timed
 * effect items that Update advances each frame. ForeachTheMsgList then repaints star colours,
 * labels and bonus panels from listStarInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using UnityEngine;
using ResourceControl;
using NetProto;


namespace PridaTec
{
    /// <summary>
    /// Moves through the states init, open, close and unInit in mState. Open returns at once when
    /// already open, and Close returns unless open, so a repeated call does nothing. Init must run
    /// before the first Open, because Open registers events on the receiver that Init creates.
    /// </summary>
    internal class TianFuXiLianUI : BaseUI
    {
        #region PrefabName
        /// <summary>
        /// The paths below are children of the 2D UI root, resolved with Transform.FindChild or
        /// CommonUtils.GetTransform. FindChild returns null for a path that is missing from the
        /// prefab, and the chained GetComponent or gameObject call then throws, so a renamed node
        /// must be renamed here too.
        /// </summary>
        private string mUIName                      = "TianFuXiLian";
        /// <summary>
        /// Full-screen click catcher. Its click goes to GetStarTouch, which turns the click into a
        /// raycast into the 3D scene behind the UI.
        /// </summary>
        private string mKillEvent                   = "KillEvent";
        private string mXingZuoName                 = "XingZuo";
        private string mLeftButton                  = "LeftButton";
        private string mRightButton                 = "RightButton"; 
        private string mTips                        = "TiShi";

        /// <summary>
        /// Shown while the selected star is unlit. Its child label holds the light cost that
        /// SetButtonState writes.
        /// </summary>
        private string mDianLiangButton             = "DianLiangButton";
        private string mTianFuDianCount             = "DianLiangButton/TianFuDianCount";

        /// <summary>
        /// Each label shows one total of the shown constellation: Liliang shows man_li, MinJie
        /// min_rui, ZhiLi ling_wu and RenXing jian_ren, as written by OnSetRightPanleData.
        /// </summary>
        private string mLiLiangJiaCheng             = "DiBan/JiChuJiaCheng/Liliang";
        private string mMinJieJiaCheng              = "DiBan/JiChuJiaCheng/MinJie";
        private string mZhiLiJiaCheng               = "DiBan/JiChuJiaCheng/ZhiLi";
        private string mRenXingJiaCheng             = "DiBan/JiChuJiaCheng/RenXing";

        /// <summary>
        /// Up to four faith bonuses the constellation grants, parsed from config by
        /// DisplayNowExtern. GreySomeTitle shows this section lit unless no star qualifies.
        /// </summary>
        private string mLightedGotXinYang           = "DiBan/EWaiJiaCheng/AllLightXinYang";
        private string mXinYangProperty1            = "DiBan/EWaiJiaCheng/AllLightXinYang/XinYang1";
        private string mXinYangProperty2            = "DiBan/EWaiJiaCheng/AllLightXinYang/XinYang2";
        private string mXinYangProperty3            = "DiBan/EWaiJiaCheng/AllLightXinYang/XinYang3";
        private string mXinYangProperty4            = "DiBan/EWaiJiaCheng/AllLightXinYang/XinYang4";

        /// <summary>
        /// The all-lit, purple and orange sections each have a value label and a name label for two
        /// slots. DisplayNowExtern fills slot 1 and keeps slot 2 hidden.
        /// </summary>
        private string mAllLighted                  = "DiBan/EWaiJiaCheng/AllLightShuXing";
        private string mAllLightedProperty1         = "DiBan/EWaiJiaCheng/AllLightShuXing/ShuXing1";
        private string mAllLightedPropertyName1     = "DiBan/EWaiJiaCheng/AllLightShuXing/ShuXing1/Label";
        private string mAllLightedProperty2         = "DiBan/EWaiJiaCheng/AllLightShuXing/ShuXing2";
        private string mAllLightedPropertyName2     = "DiBan/EWaiJiaCheng/AllLightShuXing/ShuXing2/Label";

        private string mPurpleLighted               = "DiBan/EWaiJiaCheng/PurpleLightShuXing";
        private string mPurpleLightedProperty1      = "DiBan/EWaiJiaCheng/PurpleLightShuXing/ShuXing1";
        private string mPurpleLightedPropertyName1  = "DiBan/EWaiJiaCheng/PurpleLightShuXing/ShuXing1/Label";
        private string mPurpleLightedProperty2      = "DiBan/EWaiJiaCheng/PurpleLightShuXing/ShuXing2";
        private string mPurpleLightedPropertyName2  = "DiBan/EWaiJiaCheng/PurpleLightShuXing/ShuXing2/Label";

        private string mOrangeLighted               = "DiBan/EWaiJiaCheng/OrangeLightShuXing";
        private string mOrangeLightedProperty1      = "DiBan/EWaiJiaCheng/OrangeLightShuXing/ShuXing1";
        private string mOrangeLightedPropertyName1  = "DiBan/EWaiJiaCheng/OrangeLightShuXing/ShuXing1/Label";
        private string mOrangeLightedProperty2      = "DiBan/EWaiJiaCheng/OrangeLightShuXing/ShuXing2";
        private string mOrangeLightedPropertyName2  = "DiBan/EWaiJiaCheng/OrangeLightShuXing/ShuXing2/Label";

        /// <summary>
        /// Requirement panel for ShowOrHideTheLockCondition: an origin text, or up to two faith
        /// icons with now/needed counts.
        /// </summary>
        private string mXinYangXuQiu                = "DiBan/XinYangXuQiu";
        private string mQiYuanXuQiu                 = "DiBan/XinYangXuQiu/Locked/QiYuan";
        private string mXinYangTuBiao1              = "DiBan/XinYangXuQiu/Locked/XinYang1";
        private string mXinYangTuBiao2              = "DiBan/XinYangXuQiu/Locked/XinYang2";

        /// <summary>
        /// Group shown only for a lit star. It holds the upgrade button, the single and ten reroll
        /// buttons, and the lock toggle (DoubleXiaoHao).
        /// </summary>
        private string mIsLighted                   = "IsLighted";
        private string mShengPinButton              = "IsLighted/ShengPinButton";
        private string mShengPinRedPoint            = "IsLighted/ShengPinButton/TiShi";
        private string mOnceXiLianBtn               = "IsLighted/OneXiLianButton";
        private string mTenXiLianBtn                = "IsLighted/TenXiLianButton";
        /// <summary>
        /// Path relative to each reroll button. UpdateXiLianXiaoHaoCount shows either this stone
        /// label or the RMBCount price node.
        /// </summary>
        private string mXiLianShiCount              = "XiLianShiCount";
        private string mDoubleXiaoHao               = "IsLighted/DoubleXiaoHao";
        /// <summary>
        /// RMBHong and RMBLan are alternative looks of a price. Hong is shown when mCurRMB is below
        /// the price and Lan otherwise.
        /// </summary>
        private string mRMBCount                    = "RMBCount";
        private string mRMBLan                      = "RMBCount/RMBLan";
        private string mRMBHong                     = "RMBCount/RMBHong";

        /// <summary>
        /// Counters of Blue, Purple and Golden upgrade items, shown in the top bar and again in the
        /// upgrade popup. OnRefreshRemindXingChen fills both sets.
        /// </summary>
        private string mTopNode                     = "Top";
        private string mTopLan                      = "Top/Lan";
        private string mTopZi                       = "Top/Zi";
        private string mTopCheng                    = "Top/Cheng";
        /// <summary>
        /// Upgrade popup. The ShengLan, ShengZi and ShengCheng buttons ask for Blue, Purple and
        /// Golden. OnOpenShengpin opens the popup, and the upgrade-success event or the close
        /// button hides it.
        /// </summary>
        private string mShengPinUI                  = "ShengPinUI";
        private string mRemindStarNode              = "ShengPinUI/DiBan/RemindStarNode";
        private string mOnlyOneNode                 = "ShengPinUI/DiBan/OnlyOne";
        private string mShengPinTopLan              = "ShengPinUI/DiBan/RemindStarNode/Lan";
        private string mShengPinTopZi               = "ShengPinUI/DiBan/RemindStarNode/Zi";
        private string mShengPinTopCheng            = "ShengPinUI/DiBan/RemindStarNode/Cheng";
        private string mCloseShengPin               = "ShengPinUI/DiBan/Close";
        private string mShengLanBtn                 = "ShengPinUI/DiBan/ShengLan";
        private string mShengZiBtn                  = "ShengPinUI/DiBan/ShengZi";
        private string mShengChengBtn               = "ShengPinUI/DiBan/ShengCheng";
        /// <summary>
        /// Path relative to each Sheng button: a cost label and two icons. OnRefreshRemindXingChen
        /// shows exactly one of the icons.
        /// </summary>
        private string mStarXiaoHao                 = "XiaoHao";
        private string mStarSprite                  = "XiaoHao/Star";
        private string mXingChenSprite              = "XiaoHao/XingChen";
        private string mShengPinNowPinZhi           = "ShengPinUI/DiBan/NowPinZhi";
        #endregion

        #region Member
        /// <summary>
        /// The scene root is placed at this vector, and the camera is moved to the same vector plus
        /// (0.75, 0.1, -19). The constellation models therefore sit away from the origin while the
        /// panel is open.
        /// </summary>
        private Vector3 mWorldOffset = new Vector3(6000f, -6000f, 7000f);

        /// <summary>
        /// Bottom gradient colours for the constellation title. CreateXingZuoNode picks one by a
        /// fixed index for each constellation, and benyuan gets plain white instead.
        /// </summary>
        private List<Color> listColor = new List<Color>
        {
            new Color(0.51f, 0.1f, 0.97f),
            new Color(0.39f, 0.58f, 0.27f),
            new Color(0.78f, 0.16f, 0.21f),
            new Color(1f, 0.75f, 0.27f)
        };
        /// <summary>
        /// Navigation order of the arrow buttons, indexed by mNowZodicoIndex. Open replaces this
        /// list through OnModifyXingZuoNameList, so the constellations that have star records come
        /// first.
        /// </summary>
        private List<string> listStrXingZuoName = new List<string>
        {
            "benyuan", "shuangyu", "shizi", "tianping", "sheshou", "muyang", "mojie",
            "juxie", "shuiping", "shuangzi", "tianxie", "jinniu", "chunv"
        };
        /// <summary>
        /// Fixed order and never reassigned. Position i stands for constellation id i + 1, for
        /// entry i of listNodePropSec and listEffNodePropSec, and for XingZuoType value i + 1.
        /// Every handler converts names to ids through this list, not through listStrXingZuoName.
        /// </summary>
        private List<string> strInBornlist = new List<string>
        {
            "benyuan", "shuangyu", "shizi", "tianping", "sheshou", "muyang", "mojie",
            "juxie", "shuiping", "shuangzi", "tianxie", "jinniu", "chunv"
        };
        /// <summary>
        /// Indexed by a star's propertyType from InBornStarsCfg, expected 1 to 4. Entry 0 is a
        /// placeholder.
        /// </summary>
        private List<string> listPropertyName = new List<string>
        {
            "nono",
            StrTable.getStr(101011u, "Code.txt"),
            StrTable.getStr(101012u, "Code.txt"),
            StrTable.getStr(101013u, "Code.txt"),
            StrTable.getStr(101014u, "Code.txt")
        };
        /// <summary>
        /// Indexed by faith type 1 to 4, parsed from "type_amount" strings. A type of 0 picks the
        /// placeholder at entry 0.
        /// </summary>
        private List<string> listXinYangSpriteName = new List<string>
        {
            "nono", "TF_shen", "TF_mo", "TF_man", "TF_ling"
        };

        /// <summary>
        /// Models shown during this open, one per constellation. CreateXingZuoNode hides all of
        /// them and then shows the current one. Close clears it.
        /// </summary>
        private Dictionary<XingZuoType,GameObject> DictXingZuo = new Dictionary<XingZuoType, GameObject>();
        /// <summary>
        /// Constellation to show when the panel opens. Open keeps the previous value when it is
        /// called with an empty name.
        /// </summary>
        private string strXingZuoName = "";
        /// <summary>
        /// Distinct constellation ids that have at least one star record on the current page.
        /// GetFirstList fills it, and OnModifyXingZuoNameList sorts it in place.
        /// </summary>
        private List<int> listZodiacID = new List<int>();
        /// <summary>
        /// Totals of the shown constellation for the four property types: ling_wu is type 3, man_li
        /// type 1, min_rui type 4, jian_ren type 2. SetGreyLabelAndPropertyCount rebuilds them and
        /// OnSetRightPanleData prints them.
        /// </summary>
        private float ling_wu;
        private float man_li ;
        private float min_rui ;
        private float jian_ren;

        /// <summary>
        /// Quality of the selected star just before a locked reroll. The reroll handlers and
        /// OnIsDoubleChoice capture it, and the burst and revert items compare the new quality
        /// against it.
        /// </summary>
        public static PinZhi OldPinzhi                    = PinZhi.None;
        /// <summary>
        /// Currency price of a single reroll and of a ten-times reroll, including the lock
        /// multiplier while the toggle is on. RefeshXiLianRMBCost and OnIsDoubleChoice recompute
        /// them.
        /// </summary>
        private static int iNeedRMBCount                  = 0;
        private static int iNeedRMBCountOfTen             = 0;

        /// <summary>
        /// Selection as "constellationName|starId", for example "shizi|2". An empty string means no
        /// star is selected. The field is static so ColorChangeItem can see that the player picked
        /// another star while its timer ran.
        /// </summary>
        private static string strNowChoiceStar            = "";
        /// <summary>
        /// Size of both scene tables and of the fixed name list.
        /// </summary>
        private const int MAX_XINGZUO_COUNT               = 13;

        /// <summary>
        /// Star records of the current page, each with constellation id, star id and quality.
        /// CreateXingZuoNode and the upgrade-success event reload this from the player's page.
        /// </summary>
        private List<MsgStarInfo> listStarInfo = new List<MsgStarInfo>();
        /// <summary>
        /// Thirteen entries in strInBornlist order, filled once by AddNodeEffectSecond. Entry i
        /// holds the effect prefab name and its instance for constellation id i + 1.
        /// </summary>
        public List<EffNodeProp> listEffNodePropSec = new List<EffNodeProp>();
        /// <summary>
        /// Thirteen entries in strInBornlist order, filled once by AddNodeSecond. Entry i holds the
        /// model prefab name and its instance.
        /// </summary>
        public List<SceneNodeType> listNodePropSec = new List<SceneNodeType>();

        /// <summary>
        /// Switches for the purple-reroll warning in SendXiLianRequest (mXiLianTiShi) and the
        /// currency confirmation in the reroll handlers (mXiLianXiaoHao). Confirming a box with its
        /// checkbox toggled turns the box off, and because the fields are static that choice
        /// outlives closing the panel.
        /// </summary>
        private static bool mXiLianTiShi = true;
        private static bool mXiLianXiaoHao = true;

        #endregion

        #region 逻辑对象
        /// <summary>
        /// Timed burst on the selected star after lighting, rerolling or upgrading it. On the plain
        /// path the burst plays for mPlayTime and the item ends with isPlayOver. On the lock path
        /// with a lower new quality, the new burst is replaced after mChangeTime by the old
        /// quality's burst, and the item ends with isOver.
        /// </summary>
        private class ColorChangeItem
        {
            private NetProto.PinZhi mRealPinZhi;
            private NetProto.PinZhi mLastPinZhi;
            /// <summary>
            /// mCurTime counts toward mChangeTime (0.5 s) on the lock path, and mInitTime counts
            /// toward mPlayTime (1 s) on the plain path.
            /// </summary>
            private float mChangeTime = 0.5f;
            private float mPlayTime = 1f;
            private float mCurTime;
            private float mInitTime ;
            /// <summary>
            /// Selection captured at construction. If strNowChoiceStar differs when the swap is
            /// due, the swap is skipped.
            /// </summary>
            private string OldTouchPos = "" ;
            public GameObject StarModify;
            private GameObject ChoiceEffect;

            /// <summary>
            /// The two end states that TianFuXiLianUI.Update reads. Update removes isPlayOver items
            /// at once and isOver items only after a further shared delay.
            /// </summary>
            public bool isOver = false ;
            public bool isPlayOver = false ;
            private bool isRELDouble = false;
            /// <summary>
            /// Creates the burst for realPinz right away, as a child of the star that holds the
            /// selection marker. lastPinz is the quality to fall back to, and isRelDouble chooses
            /// the lock path.
            /// </summary>
            public ColorChangeItem(GameObject star,GameObject choice,PinZhi realPinz = PinZhi.None,PinZhi lastPinz = PinZhi.None,bool isRelDouble = false)
            {
                StarModify = star;
                ChoiceEffect = choice;
                mRealPinZhi = realPinz;
                mLastPinZhi = lastPinz;
                isRELDouble = isRelDouble;
                OldTouchPos = strNowChoiceStar;

                // A previous effect object passed in is destroyed before the new one is made.
                if (StarModify != null)
                { 
                    GameObject.DestroyImmediate(StarModify);
                }

                // Only these five qualities have a burst prefab.
                switch (mRealPinZhi)
                {
                    case NetProto.PinZhi.White:
                        StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_bai")) as GameObject;
                        break;
                    case NetProto.PinZhi.Green:
                        StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_lv")) as GameObject;
                        break;
                    case NetProto.PinZhi.Blue:
                        StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_lan")) as GameObject;
                        break;
                    case NetProto.PinZhi.Purple:
                        StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_zi")) as GameObject;
                        break;
                    case NetProto.PinZhi.Golden:
                        StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_jin")) as GameObject;
                        break;
                }

                GameObject go = StarModify;
                // Parented to the marker's parent, which is the star object, at zero local
                // position and rotation, so the burst sits on the star.
                go.transform.parent         = ChoiceEffect.transform.parent.transform;
                go.transform.localPosition  = new Vector3(0f,0f,0f);
                go.transform.localRotation  = Quaternion.Euler(new Vector3(0f,0f,0f));
            }

            public void update(float deltaTime)
            {
                // Once either end flag is set, update does nothing more and the owner decides when
                // to remove the item.
                if (isOver)
                {
                    return;
                }
                if (isPlayOver)
                {
                    return;
                }

                // Lock path. If the new quality is lower than the old one, wait more than 0.5 s
                // and then show the old quality's burst. Otherwise finish at once. For example,
                // old Purple and new Green waits and then shows the Purple burst.
                if (isRELDouble)
                {
                    if (mRealPinZhi < mLastPinZhi)
                    {
                        if (mCurTime > mChangeTime)
                        {
                            // The player picked another star in the meantime. The current burst is
                            // kept and the item just finishes.
                            if (OldTouchPos != strNowChoiceStar)
                            {
                                isOver = true;
                                return;
                            }
                            // Removes the new-quality burst before spawning the old-quality one in
                            // the same place.
                            DestroySelf();

                            switch (mLastPinZhi)
                            {
                                case NetProto.PinZhi.White:
                                    StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_bai")) as GameObject;
                                    break;
                                case NetProto.PinZhi.Green:
                                    StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_lv")) as GameObject;
                                    break;
                                case NetProto.PinZhi.Blue:
                                    StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_lan")) as GameObject;
                                    break;
                                case NetProto.PinZhi.Purple:
                                    StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_zi")) as GameObject;
                                    break;
                                case NetProto.PinZhi.Golden:
                                    StarModify = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_lw_scenetf_baokai_jin")) as GameObject;
                                    break;
                            }

                            GameObject go = StarModify;
                            go.transform.parent         = ChoiceEffect.transform.parent.transform;
                            go.transform.localPosition  = new Vector3(0f,0f,0f);
                            go.transform.localRotation  = Quaternion.Euler(new Vector3(0f,0f,0f));
                          
                            isOver = true;
                            return;
                        }
                        // The time is compared before it is added, so the swap happens on the
                        // first frame after more than 0.5 s have accumulated.
                        mCurTime += deltaTime;
                    }
                    else
                    {
                        // The new quality is not lower, so there is nothing to revert.
                        mLastPinZhi = mRealPinZhi;
                        isOver = true;
                    }
                }
                else
                {
                    // Plain path: the item finishes once more than mPlayTime seconds have passed.
                    if (mInitTime > mPlayTime)
                    {
                        isPlayOver = true;
                        return;
                    }
                    mInitTime += deltaTime;
                }
            }
            /// <summary>
            /// Called by Update before an item is removed and by Close for every queued item.
            /// </summary>
            public void DestroySelf()
            {
                GameObject.DestroyImmediate(StarModify);
                StarModify = null;
            }
        }
        /// <summary>
        /// Changes a star's colour in the constellation effect after a locked reroll that lowered
        /// quality. The new quality's child is shown at once, and after more than 0.5 s the old
        /// quality's child is shown again. Children are addressed as
        /// "{agrPinZhi[quality]}/{starId}".
        /// </summary>
        private class RevertOldStarColor
        {
            private NetProto.PinZhi mLastPinZhi;
            private NetProto.PinZhi mNowPinZhi;
            private float mChangeTime = 0.5f;
            private float mCurTime;
            private int mStarID;
            private GameObject mStarEffect;
            public bool isOver = false ;
            public RevertOldStarColor(GameObject starEffect,int StarID,NetProto.PinZhi lastPinzhi,NetProto.PinZhi nowPinZhi)
            {
                mStarEffect = starEffect;
                mLastPinZhi = lastPinzhi;
                mNowPinZhi  = nowPinZhi;
                mStarID     = StarID;
                // Without an effect object, because that constellation was never loaded, the item
                // changes nothing and update returns early too.
                if (mStarEffect == null)
                {
                    return;
                }
                // Shows the new quality's child before hiding the old one.
                mStarEffect.transform.FindChild(string.Format("{0}/{1}",TianFuSystemUI.agrPinZhi[(int)mNowPinZhi],mStarID.ToString())).gameObject.SetActive(true);
                mStarEffect.transform.FindChild(string.Format("{0}/{1}",TianFuSystemUI.agrPinZhi[(int)mLastPinZhi],mStarID.ToString())).gameObject.SetActive(false);
            }

            public void update(float deltaTime)
            {
                if (isOver)
                {
                    return;
                }
                if (mStarEffect == null)
                {
                    return;
                }
                // Only a lower new quality is reverted. Otherwise the old quality is set to the
                // new one and no swap follows.
                if (mNowPinZhi < mLastPinZhi)
                {
                    if (mCurTime > mChangeTime)
                    {
                        mStarEffect.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[(int)mNowPinZhi], mStarID.ToString())).gameObject.SetActive(false);
                        mStarEffect.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[(int)mLastPinZhi], mStarID.ToString())).gameObject.SetActive(true);
                        isOver = true ;
                        return;
                    }
                    mCurTime += deltaTime;
                }
                else
                {
                    mLastPinZhi = mNowPinZhi;
                }
            }
        }
        /// <summary>
        /// Pending effect items that Update advances. Close sets mColorChangeItem to null, and
        /// AddDianLiangEffect and AddXiLianEffect create a new list when needed.
        /// </summary>
        private List<ColorChangeItem> mColorChangeItem = new List<ColorChangeItem>();
        private List<RevertOldStarColor> mRevertOldStarColor = new List<RevertOldStarColor>();
        /// <summary>
        /// Delay shared by all finished lock-path items. Each time it passes mPlayTime, the
        /// finished item being visited is destroyed and removed, and the counter restarts at 0.
        /// </summary>
        private float mLastTime;
        private float mPlayTime = 1f;
        #endregion

        #region non persistent logic member
        /// <summary>
        /// State that exists only while the panel is open. Open creates it at the start, and Close
        /// calls Destory and drops it.
        /// </summary>
        private class NonPersistenLogicMember
        {

            /// <summary>
            /// Root of the 3D scene. Models are parented under it, and effects and the selection
            /// marker are parented under the models. Destroying it in DestoryScene removes all of
            /// them together.
            /// </summary>
            public GameObject mSceneRoot_2;
            /// <summary>
            /// These model fields are never assigned before AddNodeSecond copies them, so the model
            /// table starts with nulls and CreateXingZuoNode instantiates each model the first time
            /// it is viewed. Only mScene_TF_2_panle is set, by CreateScene1.
            /// </summary>
            public GameObject mScene_TF_2_panle;
            public GameObject mScene_TF_2_chunv;
            public GameObject mScene_TF_2_jinniu;
            public GameObject mScene_TF_2_juxie;
            public GameObject mScene_TF_2_mojie;
            public GameObject mScene_TF_2_muyang;
            public GameObject mScene_TF_2_sheshou;
            public GameObject mScene_TF_2_shizi;
            public GameObject mScene_TF_2_shuangyu;
            public GameObject mScene_TF_2_shuangzi;
            public GameObject mScene_TF_2_shuiping;
            public GameObject mScene_TF_2_tianping;
            public GameObject mScene_TF_2_tianxie;
            public GameObject mScene_TF_2_benyuan;

            /// <summary>
            /// Copied as nulls into listEffNodePropSec by AddNodeEffectSecond. LoadStarEffect
            /// instantiates each effect on demand.
            /// </summary>
            public GameObject eff_mScene_TF_2_panle;
            public GameObject eff_mScene_TF_2_chunv;
            public GameObject eff_mScene_TF_2_jinniu;
            public GameObject eff_mScene_TF_2_juxie;
            public GameObject eff_mScene_TF_2_mojie;
            public GameObject eff_mScene_TF_2_muyang;
            public GameObject eff_mScene_TF_2_sheshou;
            public GameObject eff_mScene_TF_2_shizi;
            public GameObject eff_mScene_TF_2_shuangyu;
            public GameObject eff_mScene_TF_2_shuangzi;
            public GameObject eff_mScene_TF_2_shuiping;
            public GameObject eff_mScene_TF_2_tianping;
            public GameObject eff_mScene_TF_2_tianxie;
            public GameObject eff_mScene_TF_2_benyuan;
            public CameraChangeMoudle mCameraChangeMoudle;

            /// <summary>
            /// One shared marker moved under whichever star is tapped. The name of its parent is
            /// the selected star id, which AddDianLiangEffect and AddXiLianEffect compare with the
            /// star a server result names.
            /// </summary>
            public GameObject objStarChioceEffect;
            /// <summary>
            /// Passed to each new ColorChangeItem as the previous effect to replace. StarOnClick
            /// and DestoryScene clear it.
            /// </summary>
            public GameObject objStarModifyEffect;

            /// <summary>
            /// Stone-count labels of the single and ten reroll buttons. UpdateXiLianXiaoHaoCount
            /// sets their text and visibility.
            /// </summary>
            public GameObject objXiLianShiCount;
            public GameObject objShiLianXiCount;
            /// <summary>
            /// Light-cost label. UpdateThreeButtonState shows it only for an unlit star.
            /// </summary>
            public GameObject objTianFuDianCount;

            public GameObject objShengZiCount;
            public GameObject objShengChengCount;

            /// <summary>
            /// Same node as objTianFuDianCount, kept as a UILabel. SetButtonState writes the star's
            /// light cost into it.
            /// </summary>
            public UILabel mDianLiangCount;

            /// <summary>
            /// Label pairs of the three bonus sections. DisplayNowExtern sets their text and
            /// visibility, and GreySomeTitle sets their colour.
            /// </summary>
            public UILabel mAllLightProperty1Label;
            public UILabel mAllLightName1Label;
            public UILabel mAllLightProperty2Label;
            public UILabel mAllLightName2Label;

            public UILabel mPurpleLightProperty1Label;
            public UILabel mPurpleLightName1Label;
            public UILabel mPurpleLightProperty2Label;
            public UILabel mPurpleLightName2Label;

            public UILabel mOrangeLightProperty1Label;
            public UILabel mOrangeLightName1Label;
            public UILabel mOrangeLightProperty2Label;
            public UILabel mOrangeLightName2Label;

            public RenderSettingChangeModule mRenderSettingChangeModule;

            /// <summary>
            /// Battle power from the last time the rise popup was shown, or from Open.
            /// </summary>
            public int mBattlePow;

            public Vector2 mGestureSwipeScale = new Vector2(0.01f, 0.02f);
            public Vector3 mLastFrameTouchPos = Vector3.zero;
            public Vector3 mCurFrameTouchPos = Vector3.zero;
            public float mClickThreshold = 0.5f;

            /// <summary>
            /// Today's 1-based reroll tier: today's reroll count plus one, capped at the cost
            /// table's Count. mXiLianPrice is the cost table value for that tier.
            /// </summary>
            public int mXiLianTime ;
            public int mXiLianPrice;
            /// <summary>
            /// Index into the player's list of star pages, copied from TianFuSystemUI on Open.
            /// Every request carries it as idx.
            /// </summary>
            public int mNowTianFuIndex;
            public float mTouchBegainTime;
            public bool mCanRay;
            /// <summary>
            /// Position of the shown constellation in listStrXingZuoName. It is not the same as a
            /// position in strInBornlist once the list has been reordered.
            /// </summary>
            public int mNowZodicoIndex;

            /// <summary>
            /// Drops the camera and render-setting modules after Close has already restored them.
            /// </summary>
            public void Destory()
            {
                mCameraChangeMoudle     = null;
                mRenderSettingChangeModule = null;
            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        #endregion

        #region persistent logic member
        private class PersistenLogicMember
        {

        }

        private PersistenLogicMember mPersistenLogicMember;
        #endregion

        /// <summary>
        /// Quality of the selected star. GetNowPinZhi writes it and the static
        /// ShengPinAgrumentJudge reads it. It is None when the selected star has no record.
        /// </summary>
        private static NetProto.PinZhi mNowPinZhi = NetProto.PinZhi.None;
        /// <summary>
        /// Created in Init with OnEvent as its handler. Open registers five events on it and Close
        /// unregisters them.
        /// </summary>
        private EventReceiver mEventReceiver;

        #region RegistEvent

        /// <summary>
        /// Called at the end of Open, after the UI, the tables and the scene exist. OnEvent also
        /// ignores events unless the state is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE); 
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_TIANFU_PINZHI_STAR); 
            mEventReceiver.RegisterEvent(EEventName.EN_TIANFU_UPGREDGE_SUCCESS); 
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK); 
            mEventReceiver.RegisterEvent(EEventName.EN_TIANFU_OPEN_SUCCESS); 
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE); 
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_TIANFU_PINZHI_STAR); 
            mEventReceiver.UnregisterEvent(EEventName.EN_TIANFU_UPGREDGE_SUCCESS); 
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK); 
            mEventReceiver.UnregisterEvent(EEventName.EN_TIANFU_OPEN_SUCCESS); 
        }

        private void RegistPersistenEvent() { }
        private void UnRegistPersistenEvent() { }
        #endregion

        /// <summary>
        /// Must run before the first Open, because Open's event registration uses mEventReceiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Clears the receiver, so Init must run again before the next Open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// xingzuo chooses the constellation to show. An empty string keeps the previous one, which
        /// CreateXingZuoNode then receives.
        /// </summary>
        public void Open(string xingzuo = "")
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            if (xingzuo != "")
            {
                strXingZuoName = xingzuo;
            }
            // Update is called from here until UnRegistUpdate in Close.
            RegistUpdate();
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The page index comes from TianFuSystemUI, so that module must already hold the page
            // meant for this panel.
            mNonPersistenLogicMember.mNowTianFuIndex = ((TianFuSystemUI)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>()).mPersistenLogicMember.mNowTianFuIndex;
            // Creates the 2D UI and hides all other UI except this one. It then moves the camera
            // and the render settings to the scene at mWorldOffset. Close restores all three.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show();
            mState = UIModulesState.open;
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0.75f, 0.1f, -19f) + mWorldOffset, Quaternion.Euler(new Vector3(0f, 0f, 0f)), 10f, -1f);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.TianFu);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            // The title starts empty and white. CreateXingZuoNode sets its text and bottom
            // gradient.
            mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = "";
            mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientTop = new Color(1f, 1f, 1f);
            mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = new Color(1f, 1f, 1f);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // The top bar's back button runs OnClickClose, and the bar shows these four currencies
            // while the panel is open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(OnClickClose), StrTable.getStr(101015u, "Code.txt"), new List<PublicEnum.MoneyType>
			{
				PublicEnum.MoneyType.MT_RedDiamond,
				PublicEnum.MoneyType.MT_BlueDiamond,
				PublicEnum.MoneyType.MT_XINGCHEN,
				PublicEnum.MoneyType.MT_TIANFUDIAN
			});
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLeftButton).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnLeftButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRightButton).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnRightButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mOnceXiLianBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnXiLianButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTenXiLianBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnShiLianXiLianButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinButton).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnOpenShengpin) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mCloseShengPin).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnCloseShengpin) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTips).gameObject, 1, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(TipsOnClick) }, null, null, false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnShengZiButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnShengChengButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnShengLanButtonClicked) }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDianLiangButton).gameObject, 4, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnDianLiangButtonClicked) }, null, null, false);

            // Both stone labels start hidden. UpdateXiLianXiaoHaoCount later shows, per button,
            // either the stone count or the price.
            mNonPersistenLogicMember.objXiLianShiCount  = mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}",mOnceXiLianBtn,mXiLianShiCount)).gameObject;
            mNonPersistenLogicMember.objShiLianXiCount  = mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}",mTenXiLianBtn,mXiLianShiCount)).gameObject;
            mNonPersistenLogicMember.objXiLianShiCount.SetActive(false);
            mNonPersistenLogicMember.objShiLianXiCount.SetActive(false);
            mNonPersistenLogicMember.objTianFuDianCount = mUI2DBase.GameObject.transform.FindChild(mTianFuDianCount).gameObject;
            mNonPersistenLogicMember.objTianFuDianCount.gameObject.SetActive(false);
            // The light button's icon starts with BrightGreyIcon false. UpdateThreeButtonState
            // passes true when it shows the button for an unlit star.
            CommonUtils.BrightGreyIcon(mUI2DBase.GameObject.transform.FindChild(mDianLiangButton).GetComponent<UISprite>(), false);

            // The lock toggle starts off on every open, which matches the unlocked prices that
            // RefeshXiLianRMBCost computes below.
            mUI2DBase.GameObject.transform.FindChild(mDoubleXiaoHao).GetComponent<UIToggle>().value = false;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mDoubleXiaoHao).gameObject).onClick += OnIsDoubleChoice;

            // Clicks on the catcher become raycasts into the 3D scene.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mKillEvent).gameObject).onClick = new UIEventListener.VoidDelegate(GetStarTouch);
            mNonPersistenLogicMember.mDianLiangCount                = mUI2DBase.GameObject.transform.FindChild(mTianFuDianCount).GetComponent<UILabel>();
            mNonPersistenLogicMember.mAllLightProperty1Label        = mUI2DBase.GameObject.transform.FindChild(mAllLightedProperty1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mAllLightProperty2Label        = mUI2DBase.GameObject.transform.FindChild(mAllLightedProperty2).GetComponent<UILabel>();
            mNonPersistenLogicMember.mAllLightName1Label            = mUI2DBase.GameObject.transform.FindChild(mAllLightedPropertyName1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mAllLightName2Label            = mUI2DBase.GameObject.transform.FindChild(mAllLightedPropertyName2).GetComponent<UILabel>();
            mNonPersistenLogicMember.mPurpleLightProperty1Label     = mUI2DBase.GameObject.transform.FindChild(mPurpleLightedProperty1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mPurpleLightProperty2Label     = mUI2DBase.GameObject.transform.FindChild(mPurpleLightedProperty2).GetComponent<UILabel>();
            mNonPersistenLogicMember.mPurpleLightName1Label         = mUI2DBase.GameObject.transform.FindChild(mPurpleLightedPropertyName1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mPurpleLightName2Label         = mUI2DBase.GameObject.transform.FindChild(mPurpleLightedPropertyName2).GetComponent<UILabel>();
            mNonPersistenLogicMember.mOrangeLightProperty1Label     = mUI2DBase.GameObject.transform.FindChild(mOrangeLightedProperty1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mOrangeLightProperty2Label     = mUI2DBase.GameObject.transform.FindChild(mOrangeLightedProperty2).GetComponent<UILabel>();
            mNonPersistenLogicMember.mOrangeLightName1Label         = mUI2DBase.GameObject.transform.FindChild(mOrangeLightedPropertyName1).GetComponent<UILabel>();
            mNonPersistenLogicMember.mOrangeLightName2Label         = mUI2DBase.GameObject.transform.FindChild(mOrangeLightedPropertyName2).GetComponent<UILabel>();

            // The faith slots start hidden. DisplayNowExtern shows the ones the constellation
            // grants.
            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang1").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang2").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang3").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang4").gameObject.SetActive(false);
            mUI2DBase.Show();

            // OnRefreshRemindXingChen further down sets the same nodes again from the page's
            // upgrade-item counts.
            if (PlayState.mainPlayer.Attribute.mMsgStarList.Count == 1)
            {
                SetTopNodeState(false);
            }
            else
            {
                SetTopNodeState(true);
            }
            // Position in the fixed order. It is recomputed further down once the list has been
            // reordered.
            if (strXingZuoName != "")
            {
                SetNowXingZuoIndex();
            }
            // Order matters here. Prices come before ForeachTheMsgList reads them, GetFirstList
            // comes before the reorder, and both tables and the scene root come before
            // CreateXingZuoNode. CreateXingZuoNode loads listStarInfo before ForeachTheMsgList
            // uses it.
            OnRefreshRemindXingChen();
            RefeshXiLianRMBCost();
            GetFirstList();
            ResetButtonState();
            AddNodeSecond();
            AddNodeEffectSecond();
            CreateScene1();
            OnModifyXingZuoNameList(listZodiacID);
            // Position in the reordered list. A name that is not in the list leaves the index set
            // above.
            if (strXingZuoName != "" && listStrXingZuoName.IndexOf(strXingZuoName) >= 0)
            {
                mNonPersistenLogicMember.mNowZodicoIndex = listStrXingZuoName.IndexOf(strXingZuoName);
            }
            // With an empty name, every table entry contains it, so the last entry is chosen, no
            // branch matches, and curType stays NONE.
            CreateXingZuoNode(strXingZuoName);
            ForeachTheMsgList();
            // Baseline for the battle power rise popup in OnEvent.
            mNonPersistenLogicMember.mBattlePow = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
            // Red point on the upgrade button. Close unregisters it.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TianFuXiLianShengPin>().RegisterGameObject(mUI2DBase.GameObject.transform.FindChild(mShengPinRedPoint).gameObject);

            RegistNonPersistenEvent();
            OpenPost();
        }

        /// <summary>
        /// Returns unless open. Teardown detaches the top bar and red point, stops Update, destroys
        /// the scene, restores camera and render settings, unregisters events, and drops the effect
        /// list and per-open state before the 2D UI is destroyed.
        /// </summary>
        public override void Close()
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TianFuXiLianShengPin>().UnRegisterGameObject();
            this.UnRegistUpdate();
            this.DestoryScene();
            this.mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
            this.mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
            UnRegistNonPersistenEvent();
            // Each queued burst is destroyed and the list is set to null. The effect methods
            // create a new list when needed, and Update skips a null list.
            if (mColorChangeItem != null)
            {
                for (int i = 0; i < mColorChangeItem.Count; i++)
                {
                    mColorChangeItem[i].DestroySelf();
                    mColorChangeItem.Remove(mColorChangeItem[i]);
                }
                mColorChangeItem = null;
            }
            this.mNonPersistenLogicMember.Destory();
            this.mNonPersistenLogicMember = null;
            // The models in the dictionary were destroyed together with the scene root.
            DictXingZuo.Clear();
            Singleton<UIManager>.GetSingleton().RestoreHideAll();
            this.mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
            this.mUI2DBase = null;
            this.mState = UIModulesState.close;

            ClosePost();
        }

        /// <summary>
        /// Acts only while open, and returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                switch ((EEventName)evt.GetName())
                {
                    case EEventName.BATTLEPOWCHANGE:
                        {
                            // The popup appears only when power rose. The baseline is updated only
                            // then, so after a drop the next rise is measured from the last value
                            // at which the popup was shown.
                            int newBattlePow = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
                            if (newBattlePow - mNonPersistenLogicMember.mBattlePow > 0)
                            {
                                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().mState == UIModulesState.open)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().RefreshTween(mNonPersistenLogicMember.mBattlePow,newBattlePow);
                                }
                                else
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UpdateWJFightPowerUI>().Open(mNonPersistenLogicMember.mBattlePow, newBattlePow);   
                                }
                                mNonPersistenLogicMember.mBattlePow = CommonUtils.GetTotalBattleEfftByType(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
                            }
                           
                        }
                        break;
                    case EEventName.EN_REFRESH_TIANFU_PINZHI_STAR:
                        {
                            OnRefreshRemindXingChen();
                        }
                        break;
                    case EEventName.EN_TIANFU_UPGREDGE_SUCCESS:
                        {
                            // Upgrade result. Closes the popup, reloads listStarInfo from the page
                            // named in the message, and hides all five quality children of the
                            // star so ForeachTheMsgList can show only the new one.
                            MsgInbornUpgrade msg = evt.GetParam("info") as MsgInbornUpgrade;
                            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinUI).gameObject.SetActive(false);
                            listStarInfo = PlayState.mainPlayer.Attribute.mMsgStarList[msg.index.idx].star_list;
                            // msg.index.id is the 1-based constellation id, hence the - 1. If that
                            // constellation's effect was never loaded, there is nothing to hide.
                            if (listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo != null)
                            {
                                listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[1].ToString(), msg.index.star_id)).gameObject.SetActive(false);
                                listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[2].ToString(), msg.index.star_id)).gameObject.SetActive(false);
                                listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[3].ToString(), msg.index.star_id)).gameObject.SetActive(false);
                                listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[4].ToString(), msg.index.star_id)).gameObject.SetActive(false);
                                listEffNodePropSec[msg.index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[5].ToString(), msg.index.star_id)).gameObject.SetActive(false);
                            }
                            // isUpgread true ignores the lock toggle, so the burst for the new
                            // quality just plays for 1 s.
                            AddXiLianEffect(msg.pin_zhi, msg.index.star_id, false, true);
                            ForeachTheMsgList();
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornGetStarLeft, null, ENetSession.ENS_C2S);
                        }
                        break;
                    case EEventName.EN_GUIDE_BUILDING_ONCLICK:
                        {
                            // A guide step hands over a scene object, which is handled exactly
                            // like a tapped star.
                            GameObject building = evt.GetParam("Building") as GameObject;
                            StarOnClick(building);
                        }
                        break;
                    case EEventName.EN_TIANFU_OPEN_SUCCESS:
                        {
                            // Ends the guide step tied to the light button once lighting
                            // succeeded.
                            GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase.GameObject, mDianLiangButton).GetInstanceID());
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Advances both effect queues each frame.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mColorChangeItem != null)
            {
                for (int i = 0; i < mColorChangeItem.Count; i++)
                {
                    if (mColorChangeItem[i] != null)
                    {
                        mColorChangeItem[i].update(deltaTime);
                        if (mColorChangeItem[i].isOver)
                        {
                            // Finished lock-path items wait for the shared mLastTime. Only after
                            // it passes mPlayTime is the item destroyed and removed, and the
                            // counter reset.
                            if (mLastTime > mPlayTime)
                            {
                                mColorChangeItem[i].DestroySelf();
                                mColorChangeItem.Remove(mColorChangeItem[i]);
                                mLastTime = 0 ;
                            }
                            else
                            {
                                mLastTime += deltaTime; 
                            }
                        }
                        else if (mColorChangeItem[i].isPlayOver)
                        {
                            mColorChangeItem[i].DestroySelf();
                            mColorChangeItem.Remove(mColorChangeItem[i]);
                        }
                    }
                }
            }

            if (mRevertOldStarColor != null)
            {
                // Walks backward, so RemoveAt(i) does not shift the entries still to be visited.
                for (int i = mRevertOldStarColor.Count - 1; i >= 0; i--)
                {
                    var item = mRevertOldStarColor[i];
                    if (item != null)
                    {
                        item.update(deltaTime);
                        if (item.isOver)
                        {
                            mRevertOldStarColor.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the scene root at mWorldOffset, turned 180 degrees about Y, with a background
        /// plane at local z -83 and a Z scale of 0. The constellation models are added later under
        /// this root by CreateXingZuoNode.
        /// </summary>
        private void CreateScene1()
        {
            this.mNonPersistenLogicMember.mSceneRoot_2 = new GameObject("TianFu2Scene");
            this.mNonPersistenLogicMember.mSceneRoot_2.transform.localPosition = this.mWorldOffset;
            this.mNonPersistenLogicMember.mSceneRoot_2.transform.localRotation = Quaternion.Euler(new Vector3(0f, -180f, 0f));
            this.mNonPersistenLogicMember.mScene_TF_2_panle = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab("Scene_TF_2_plane")) as GameObject;
            this.mNonPersistenLogicMember.mScene_TF_2_panle.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
            this.mNonPersistenLogicMember.mScene_TF_2_panle.transform.localPosition = new Vector3(0f, 0f, -83f);
            this.mNonPersistenLogicMember.mScene_TF_2_panle.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            this.mNonPersistenLogicMember.mScene_TF_2_panle.transform.localScale = new Vector3(2.3f, 2.3f, 0f);
        }

        /// <summary>
        /// Shows one constellation by name. It reloads listStarInfo, places the bonus panels, sets
        /// the arrow buttons, instantiates the model if needed, sets the title, then loads the
        /// effect and fills the star labels and bonus panels. AddNodeSecond, AddNodeEffectSecond
        /// and CreateScene1 must have run before it.
        /// </summary>
        private void CreateXingZuoNode(string strName)
        {
            // Only null is rejected. An empty name goes on through the rest of the method.
            if (strName == null)
            {
                Debug.LogError("星座名为空");
                return;
            }
            // Taken from the page on every call, so switching constellations also picks up records
            // that changed meanwhile.
            listStarInfo = PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].star_list;

            List<Vector2> listPiont = new List<Vector2>();
            listPiont.Add(new Vector2(-392f, -419f));
            listPiont.Add(new Vector2(-462f, -489f));

            List<Vector2> Point = listPiont;
            UISprite uiSprite       = mUI2DBase.GameObject.transform.FindChild(mPurpleLighted).GetComponent<UISprite>();
            UISprite orangeSprite   = mUI2DBase.GameObject.transform.FindChild(mOrangeLighted).GetComponent<UISprite>();
            // benyuan has no faith or all-lit section, so the purple and orange panels move by
            // +210. Purple's anchors -392/-419 become -182/-209, and orange's -462/-489 become
            // -252/-279.
            if (strName == "benyuan")
            {
                mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mAllLighted).gameObject.SetActive(false);
                uiSprite.topAnchor.absolute     = (int)Point[0].x + 210;
                uiSprite.bottomAnchor.absolute  = (int)Point[0].y + 210;
                orangeSprite.topAnchor.absolute = (int)Point[1].x + 210;
                orangeSprite.bottomAnchor.absolute = (int)Point[1].y + 210;
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllLighted).gameObject.SetActive(true);
                uiSprite.topAnchor.absolute     = (int)Point[0].x;
                uiSprite.bottomAnchor.absolute  = (int)Point[0].y;
                orangeSprite.topAnchor.absolute = (int)Point[1].x;
                orangeSprite.bottomAnchor.absolute = (int)Point[1].y;
            }

            // At either end of the list only the button at that end is changed. In between both
            // buttons are shown.
            if (mNonPersistenLogicMember.mNowZodicoIndex == 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mLeftButton).gameObject.SetActive(false);
            }
            else if (mNonPersistenLogicMember.mNowZodicoIndex == listStrXingZuoName.Count - 1)
            {
                mUI2DBase.GameObject.transform.FindChild(mRightButton).gameObject.SetActive(false);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mLeftButton).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mRightButton).gameObject.SetActive(true);
            }
            // Only logged. Nothing further down reads the index.
            if (mNonPersistenLogicMember.mNowZodicoIndex > listStrXingZuoName.Count - 1 || mNonPersistenLogicMember.mNowZodicoIndex < 0)
            {
                Debug.LogError("星座索引大于星座总数或小于零，数据异常");
            }

            GameObject curSceneGameObject = null;
            int indexInList = 0;
            XingZuoType curType = XingZuoType.NONE;
            // Finds the last entry whose prefab name contains strName. When none does, index 0
            // (benyuan's entry) is used.
            for (int i = 0; i < listNodePropSec.Count; i++)
            {
                if (listNodePropSec[i].mName.Contains(strName))
                {
                    indexInList = i;
                }
            }
            // Each branch lazily instantiates the model under the scene root, tilted -90 degrees
            // about X (benyuan is not rotated). It then sets the title text from Code.txt and the
            // gradient colour, and adds the model to DictXingZuo once.
            if ("chunv" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101016u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[1];

                // An existing key keeps its first reference. Close clears the dictionary, so a
                // model instantiated again after reopening is registered fresh.
                if (DictXingZuo.TryGetValue(XingZuoType.XZ_ChuNv,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_ChuNv,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_ChuNv;
            }
            else if ("jinniu" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101017u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[3];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_JinNiu,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_JinNiu,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_JinNiu;
            }
            else if ("juxie" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101018u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[3];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_JuXie,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_JuXie,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_JuXie;
            }
            else if ("mojie" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101019u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[2];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_MoJie,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_MoJie,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_MoJie;
            }
            else if ("muyang" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101020u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[0];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_MuYang,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_MuYang,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_MuYang;
            }
            else if ("sheshou" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101021u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[1];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_SheShou,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_SheShou,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_SheShou;
            }
            else if ("shizi" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101022u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[2];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_ShiZi,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_ShiZi,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_ShiZi;
            }
            else if ("shuangyu" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101023u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[0];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_ShuangYu,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_ShuangYu,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_ShuangYu;
            }
            else if ("shuangzi" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101024u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[0];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_ShuangZi,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_ShuangZi,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_ShuangZi;
            }
            else if ("shuiping" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101025u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[1];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_ShuiPing,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_ShuiPing,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_ShuiPing;
            }
            else if ("tianping" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101026u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[3];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_TianPing,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_TianPing,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_TianPing;
            }
            else if ("tianxie" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101027u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = listColor[2];

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_TianXie,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_TianXie,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_TianXie;
            }
            else if ("benyuan" == strName)
            {
                if (listNodePropSec[indexInList].mScene_TF_XingZuo == null)
                {
                    listNodePropSec[indexInList].mScene_TF_XingZuo = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefab(listNodePropSec[indexInList].mName)) as GameObject;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.parent = this.mNonPersistenLogicMember.mSceneRoot_2.transform;
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localPosition = new Vector3(0f, 0f, 0f);
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    listNodePropSec[indexInList].mScene_TF_XingZuo.transform.localScale = new Vector3(1f, 1f, 1f);
                }
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().text = StrTable.getStr(101028u, "Code.txt");
                this.mUI2DBase.GameObject.transform.FindChild(mXingZuoName).GetComponent<UILabel>().gradientBottom = new Color(1f, 1f, 1f);

                if (DictXingZuo.TryGetValue(XingZuoType.XZ_BenYuan,out curSceneGameObject))
                {
                }
                else
                {
                    DictXingZuo.Add(XingZuoType.XZ_BenYuan,listNodePropSec[indexInList].mScene_TF_XingZuo);
                }
                curType = XingZuoType.XZ_BenYuan;
            }
            // Each call takes the type: bonus texts, the star effect, the star labels, the glow on
            // the next star, then the bonus totals and panel lighting.
            DisplayNowExtern(curType);
            LoadStarEffect(curType);
            SetStarPropertyType(curType);
            CanBronDisplay(listStarInfo, curType);

            SetGreyLabelAndPropertyCount(curType);
            ((TianFuSystemUI)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>()).CheckOpenCondition((int)curType, listNodePropSec[indexInList].mScene_TF_XingZuo, PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].xin_yang, true);
            // Hides every registered model and shows only the current one.
            if (DictXingZuo.Count != 0)
            {
                foreach (var item in DictXingZuo)
                {
                    item.Value.gameObject.SetActive(false);
                }
                if (DictXingZuo.ContainsKey(curType))
                {
                    DictXingZuo[curType].gameObject.SetActive(true);
                }
            }

        }

        /// <summary>
        /// Drops every scene reference held in the per-open state, then destroys the root with
        /// everything parented below it. The entries in listNodePropSec and listEffNodePropSec
        /// still point at the destroyed objects. Unity's == null is true for destroyed objects, so
        /// CreateXingZuoNode and LoadStarEffect instantiate new ones on the next open.
        /// </summary>
        private void DestoryScene()
        {
            this.mNonPersistenLogicMember.mScene_TF_2_panle         = null;
            this.mNonPersistenLogicMember.mScene_TF_2_chunv         = null;
            this.mNonPersistenLogicMember.mScene_TF_2_jinniu        = null;
            this.mNonPersistenLogicMember.mScene_TF_2_juxie         = null;
            this.mNonPersistenLogicMember.mScene_TF_2_mojie         = null;
            this.mNonPersistenLogicMember.mScene_TF_2_muyang        = null;
            this.mNonPersistenLogicMember.mScene_TF_2_sheshou       = null;
            this.mNonPersistenLogicMember.mScene_TF_2_shizi         = null;
            this.mNonPersistenLogicMember.mScene_TF_2_shuangyu      = null;
            this.mNonPersistenLogicMember.mScene_TF_2_shuangzi      = null;
            this.mNonPersistenLogicMember.mScene_TF_2_shuiping      = null;
            this.mNonPersistenLogicMember.mScene_TF_2_tianping      = null;
            this.mNonPersistenLogicMember.mScene_TF_2_tianxie       = null;
            this.mNonPersistenLogicMember.mScene_TF_2_benyuan       = null;

            this.mNonPersistenLogicMember.eff_mScene_TF_2_panle     = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_chunv     = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_jinniu    = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_juxie     = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_mojie     = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_muyang    = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_sheshou   = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_shizi     = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_shuangyu  = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_shuangzi  = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_shuiping  = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_tianping  = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_tianxie   = null;
            this.mNonPersistenLogicMember.eff_mScene_TF_2_benyuan   = null;

            mNonPersistenLogicMember.objStarChioceEffect    = null;
            mNonPersistenLogicMember.objStarModifyEffect    = null;

            UnityEngine.Object.DestroyImmediate(this.mNonPersistenLogicMember.mSceneRoot_2);
            this.mNonPersistenLogicMember.mSceneRoot_2 = null;
        }
        

        /// <summary>
        /// Fills the requirement panel. With isOPEN true the panel is just hidden. Otherwise
        /// listStr holds three strings: [0] an origin requirement from 1 to 4, and [1] and [2]
        /// faith requirements as "type_count". Empty strings are skipped, and a non-empty [0] wins,
        /// so the faith icons then stay hidden.
        /// </summary>
        public void ShowOrHideTheLockCondition(bool isOPEN = true, List<string> listStr = null)
        {
            MsgInbornSyncXinYangAttr xinYang = PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].xin_yang;
            Color green = new Color(0.2549f, 0.9923f, 0f);

            if (isOPEN)
            {
                mUI2DBase.GameObject.transform.FindChild(mXinYangXuQiu).gameObject.SetActive(false);
                return;
            }
            mUI2DBase.GameObject.transform.FindChild(mXinYangXuQiu).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mQiYuanXuQiu).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao1).gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao2).gameObject.SetActive(false);
            if (listStr[0] != "")
            {
                // Only values 1 to 4 map to a text. Any other value leaves the label empty.
                int qiyuan = int.Parse(listStr[0]);
                string originRequirement = "";
                switch (qiyuan)
                {
                    case 1:
                        originRequirement = StrTable.getStr(101044u, "Code.txt");
                        break;
                    case 2:
                        originRequirement = StrTable.getStr(101045u, "Code.txt");
                        break;
                    case 3:
                        originRequirement = StrTable.getStr(101046u, "Code.txt");
                        break;
                    case 4:
                        originRequirement = StrTable.getStr(101047u, "Code.txt");
                        break;
                }
                mUI2DBase.GameObject.transform.FindChild(mQiYuanXuQiu).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mQiYuanXuQiu).GetComponent<UILabel>().text = originRequirement;
                return;
            }
            if (listStr[1] != "")
            {
                int type = 0;
                int count = 0;
                int nowCount = 0;
                mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao1).gameObject.SetActive(true);
                // Without "_" the type stays 0, which is logged below, and the needed count stays
                // 0. For example, "3_50" reads xinYang.man, and with man at 60 the label shows
                // "60/50" in green.
                if (listStr[1].Contains("_"))
                {
                    string[] strs = listStr[1].Split('_');
                    type = int.Parse(strs[0]);
                    count = int.Parse(strs[1]);
                }
                switch (type)
                {
                    case 1:
                        nowCount = xinYang.shen;
                        break;
                    case 2:
                        nowCount = xinYang.mo;
                        break;
                    case 3:
                        nowCount = xinYang.man;
                        break;
                    case 4:
                        nowCount = xinYang.ling;
                        break;
                    default:
                        Debug.LogError("信仰类型异常");
                        break;
                }

                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao1).GetComponent<UISprite>(), listXinYangSpriteName[type]);
                mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao1 + "/Label").GetComponent<UILabel>().text = string.Format("{0}/{1}", nowCount, count);
                // Green only once the requirement is met.
                if (nowCount >= count)
                {
                    mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao1 + "/Label").GetComponent<UILabel>().color = green;
                }
            }
            if (listStr[2] != "")
            {
                int type = 0;
                int count = 0;
                int nowCount = 0;
                if (listStr[2].Contains("_"))
                {
                    string[] strs = listStr[2].Split('_');
                    type = int.Parse(strs[0]);
                    count = int.Parse(strs[1]);
                }
                switch (type)
                {
                    case 1:
                        nowCount = xinYang.shen;
                        break;
                    case 2:
                        nowCount = xinYang.mo;
                        break;
                    case 3:
                        nowCount = xinYang.man;
                        break;
                    case 4:
                        nowCount = xinYang.ling;
                        break;
                    default:
                        Debug.LogError("信仰类型异常");
                        break;
                }
                mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao2).gameObject.SetActive(true);
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao2).GetComponent<UISprite>(), listXinYangSpriteName[type]);
                mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao2 + "/Label").GetComponent<UILabel>().text = string.Format("{0}/{1}", nowCount, count);
                if (nowCount >= count)
                {
                    mUI2DBase.GameObject.transform.FindChild(mXinYangTuBiao2 + "/Label").GetComponent<UILabel>().color = green;
                }
            }
        }

        /// <summary>
        /// Returns the quality of star starID in constellation zodiacID from listStarInfo. A star
        /// without a record counts as White, and a null marker gives None. Nothing is recoloured
        /// here; StarOnClick uses the result to pick the marker child.
        /// </summary>
        private PinZhi OnChangeNowChoiceUIColor(GameObject go, int zodiacID, int starID)
        {
            if (go == null)
            {
                Debug.LogError("需要设置的星星gameobject为空");
                return PinZhi.None;
            }
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == zodiacID && listStarInfo[i].index.star_id == starID)
                {
                    return listStarInfo[i].pin_zhi;
                }
            }
            return PinZhi.White;
        }
        #region 界面点击事件
        private void TipsOnClick(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Sophistication","PlayingInstrution");
        }

        /// <summary>
        /// Back button: closes this panel and then opens TianFuSystemUI.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            this.Close();
            ((TianFuSystemUI)Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>()).Open();
        }

        private void OnLeftButtonClicked(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            // Not bounds-checked here. CreateXingZuoNode hides the left button at index 0.
            mNonPersistenLogicMember.mNowZodicoIndex = mNonPersistenLogicMember.mNowZodicoIndex - 1;
            // Clearing the selection first keeps the action handlers from acting on a star of the
            // previous constellation. ResetButtonState then shows the unlit-star buttons.
            strNowChoiceStar = "";
            ResetButtonState();

            CreateXingZuoNode(listStrXingZuoName[mNonPersistenLogicMember.mNowZodicoIndex]);
            ForeachTheMsgList();
        }

        private void OnRightButtonClicked(GameObject go)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            // Not bounds-checked here. CreateXingZuoNode hides the right button at the last index.
            mNonPersistenLogicMember.mNowZodicoIndex = mNonPersistenLogicMember.mNowZodicoIndex + 1;
            strNowChoiceStar = "";
            ResetButtonState();

            CreateXingZuoNode(listStrXingZuoName[mNonPersistenLogicMember.mNowZodicoIndex]);
            ForeachTheMsgList();
        }

        /// <summary>
        /// Maps the name to its position in the initial fixed order, which matches strInBornlist.
        /// Unknown names leave the index unchanged.
        /// </summary>
        private void SetNowXingZuoIndex()
        {
            if (strXingZuoName != "")
            {
                if ("benyuan" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 0;
                    return;
                }
                if ("shuangyu" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 1;
                    return;
                }
                if ("shizi" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 2;
                    return;
                }
                if ("tianping" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 3;
                    return;
                }
                if ("sheshou" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 4;
                    return;
                }
                if ("muyang" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 5;
                    return;
                }
                if ("mojie" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 6;
                    return;
                }
                if ("juxie" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 7;
                    return;
                }
                if ("shuiping" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 8;
                    return;
                }
                if ("shuangzi" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 9;
                    return;
                }
                if ("tianxie" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 10;
                    return;
                }
                if ("jinniu" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 11;
                    return;
                }
                if ("chunv" == strXingZuoName)
                {
                    mNonPersistenLogicMember.mNowZodicoIndex = 12;
                }
            }
        }
       
        /// <summary>
        /// Single reroll of the selected star. The checks run in order: a star is selected, a stone
        /// is owned or total currency covers the price, and the star is not Golden. The request is
        /// then built, and payment decides whether it goes out at once, after a confirmation box,
        /// or not at all.
        /// </summary>
        private void OnXiLianButtonClicked(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(101029u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // Fails only when there is no stone and GetAllRMB is below iNeedRMBCount. mCurRMB
            // decides further down which confirmation is used.
            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) <= 0 && PlayState.mainPlayer.Attribute.GetAllRMB() < iNeedRMBCount)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101030u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // strs[0] is the constellation name and strs[1] the star id.
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            // zodicoIndex becomes the 1-based id, or stays 0 if the name is unknown.
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }
            if (listEffNodePropSec[zodicoIndex - 1].mEff_TF_XingZuo != null)
            {
                // An active Golden child of this star means it is already Golden, and the reroll
                // is refused with a prompt.
                if (listEffNodePropSec[zodicoIndex - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[5], int.Parse(strs[1]))).gameObject.activeSelf == true)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                    var evtc = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evtc.AddParam("MSG", string.Format(StrTable.getStr(101031u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                    Singleton<EventManager>.GetSingleton().PostEvent(evtc);
                    return;
                }
            }

            NetProto.PinZhi pinzhi = NetProto.PinZhi.None;
            // Current quality of the star. It stays None if the star has no record.
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == int.Parse(strs[1]))
                {
                    pinzhi = listStarInfo[i].pin_zhi;
                    break;
                }
            }
            bool isCanXiLian = false;
            MsgInbornXiLian msgInbornXiLian = new MsgInbornXiLian();
            MsgInbornStarIndex index = new MsgInbornStarIndex();
            index.id                    = zodicoIndex;
            index.star_id               = int.Parse(strs[1]);
            index.idx                   = mNonPersistenLogicMember.mNowTianFuIndex;
            msgInbornXiLian.index       = index;
            // only_one true marks a single reroll. The ten-reroll handler sends false.
            msgInbornXiLian.only_one    = true;
            // With the lock toggle on, the current quality is saved as OldPinzhi, so bursts and
            // revert items can compare the result against it, and is_lock is set.
            if (mUI2DBase.GameObject.transform.FindChild(mDoubleXiaoHao).GetComponent<UIToggle>().value)
            {
                for (int i = 0; i < listStarInfo.Count; i++)
                {
                    if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == int.Parse(strs[1]))
                    {
                        OldPinzhi = listStarInfo[i].pin_zhi;
                        break;
                    }
                }
                msgInbornXiLian.is_lock = true;
            }
            else
            {
                msgInbornXiLian.is_lock = false;
            }
            
            // 洗练石数量没有
            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) <= 0)
            {
                // With no stone, paying with currency is offered only up to Purple quality and
                // only when total currency is strictly above the price.
                if (PlayState.mainPlayer.Attribute.GetAllRMB() > iNeedRMBCount && pinzhi <= PinZhi.Purple)
                {
                    // mCurRMB alone is short. With CurUsRDTips on, a buy box shows the price and
                    // the shortfall and sends on confirm; with it off, the request goes straight
                    // out. For example, a price of 40 with mCurRMB 25 shows a shortfall of 15.
                    if (PlayState.mainPlayer.Attribute.mCurRMB < iNeedRMBCount)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                                StrTable.getStr(100026u, "Code.txt"),
                                iNeedRMBCount,
                                (iNeedRMBCount - PlayState.mainPlayer.Attribute.mCurRMB),
                                StrTable.getStr(100096u, "Code.txt"),
                                StrTable.getStr(100176u, "Code.txt"),
                                delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    SendXiLianRequest(msgInbornXiLian, pinzhi);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    // The box's checkbox flips CurUsRDTips at once, without
                                    // waiting for confirm or cancel.
                                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;   
                                },
                                true,null,true);
                        }
                        else
                        {
                            isCanXiLian = true;
                        }
                    }
                    else if (PlayState.mainPlayer.Attribute.mCurRMB >= iNeedRMBCount)
                    {
                        // mCurRMB covers the price. A confirmation box with the price is shown
                        // unless mXiLianXiaoHao was turned off earlier.
                        if (mXiLianXiaoHao)
                        {
                            // Local copy that the checkbox flips. It is written back to
                            // mXiLianXiaoHao only on confirm, so cancel discards the change.
                            bool is_select_later = mXiLianXiaoHao;
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(
                                StrTable.getStr(100026u, "Code.txt"),
                                string.Format(StrTable.getStr(101032u, "Code.txt"), iNeedRMBCount),
                                "",
                                StrTable.getStr(100096u, "Code.txt"),
                                StrTable.getStr(100176u, "Code.txt"),
                                delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    mXiLianXiaoHao = is_select_later;
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    SendXiLianRequest(msgInbornXiLian, pinzhi);

                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    if (is_select_later == true)
                                    {
                                        is_select_later = false;
                                    }
                                    else
                                    {
                                        is_select_later = true;
                                    }
                                },
                                false,null,false);
                        }
                        else
                        {
                            isCanXiLian = true;
                        }
                       
                    }
                }
            }
            else
            {
                // A stone is owned, so no box is shown and the request is sent.
                isCanXiLian = true;
            }

            // 最终符合洗炼的条件
            if (isCanXiLian)
            {
                SendXiLianRequest(msgInbornXiLian, pinzhi);
            }
            // The reroll sound plays here whether the request went out, is waiting on a box, or
            // was not sent.
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_TianFuXiLian", UISoundManager.UISoundType._continue);
        }

        /// <summary>
        /// Ten-times reroll. The flow matches the single reroll, except that it uses
        /// iNeedRMBCountOfTen for every price check and box, and sends only_one false.
        /// </summary>
        private void OnShiLianXiLianButtonClicked(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(101029u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            // The same early refusal as for one reroll, measured against the ten-times price.
            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) <= 0 && PlayState.mainPlayer.Attribute.GetAllRMB() < iNeedRMBCountOfTen)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101030u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }
            // A star that is already Golden cannot be rerolled ten times either.
            if (listEffNodePropSec[zodicoIndex - 1].mEff_TF_XingZuo != null)
            {
                if (listEffNodePropSec[zodicoIndex - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}",TianFuSystemUI.agrPinZhi[5], int.Parse(strs[1]))).gameObject.activeSelf == true)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                    var evtc = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evtc.AddParam("MSG", string.Format(StrTable.getStr(101031u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                    Singleton<EventManager>.GetSingleton().PostEvent(evtc);
                    return;
                }
            }

            NetProto.PinZhi pinzhi = NetProto.PinZhi.None;
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == int.Parse(strs[1]))
                {
                    pinzhi = listStarInfo[i].pin_zhi;
                    break;
                }
            }
            bool isCanXiLian = false;
            MsgInbornXiLian msgInbornXiLian = new MsgInbornXiLian();
            MsgInbornStarIndex index = new MsgInbornStarIndex();
            index.id                    = zodicoIndex;
            index.star_id               = int.Parse(strs[1]);
            index.idx                   = mNonPersistenLogicMember.mNowTianFuIndex;
            msgInbornXiLian.index       = index;
            msgInbornXiLian.only_one    = false;
            // With the lock toggle on, the old quality is saved the same way as for a single
            // reroll.
            if (mUI2DBase.GameObject.transform.FindChild(mDoubleXiaoHao).GetComponent<UIToggle>().value)
            {
                for (int i = 0; i < listStarInfo.Count; i++)
                {
                    if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == int.Parse(strs[1]))
                    {
                        OldPinzhi = listStarInfo[i].pin_zhi;
                        break;
                    }
                }
                msgInbornXiLian.is_lock = true;
            }
            else
            {
                msgInbornXiLian.is_lock = false;
            }

            // 洗炼石数量没有
            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) <= 0)
            {
                // With no stone, currency is offered only up to Purple and only when total
                // currency is strictly above the ten-times price.
                if (PlayState.mainPlayer.Attribute.GetAllRMB() > iNeedRMBCountOfTen && pinzhi <= PinZhi.Purple)
                {
                    if (PlayState.mainPlayer.Attribute.mCurRMB < iNeedRMBCountOfTen)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                        {
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                                StrTable.getStr(100026u, "Code.txt"),
                                iNeedRMBCountOfTen,
                                (iNeedRMBCountOfTen - PlayState.mainPlayer.Attribute.mCurRMB),
                                StrTable.getStr(100096u, "Code.txt"),
                                StrTable.getStr(100176u, "Code.txt"),
                                delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    SendXiLianRequest(msgInbornXiLian, pinzhi);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                                },
                                true, null, true);
                        }
                        else
                        {
                            isCanXiLian = true;
                        }

                    }
                    else if (PlayState.mainPlayer.Attribute.mCurRMB >= iNeedRMBCountOfTen)
                    {
                        if (mXiLianXiaoHao)
                        {
                            // Local copy that the checkbox flips. It is stored in mXiLianXiaoHao
                            // only on confirm.
                            bool is_select_later = mXiLianXiaoHao;
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(
                                StrTable.getStr(100026u, "Code.txt"),
                                string.Format(StrTable.getStr(101032u, "Code.txt"), iNeedRMBCountOfTen),
                                "",
                                StrTable.getStr(100096u, "Code.txt"),
                                StrTable.getStr(100176u, "Code.txt"),
                                delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    mXiLianXiaoHao = is_select_later;
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                    SendXiLianRequest(msgInbornXiLian, pinzhi);

                                }, delegate(PridaTec.UI2DBase self)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    if (is_select_later == true)
                                    {
                                        is_select_later = false;
                                    }
                                    else
                                    {
                                        is_select_later = true;
                                    }
                                },
                                false, null, false);
                        }
                        else
                        {
                            isCanXiLian = true;
                        }

                    }
                }
            }
            else
            {
                isCanXiLian = true;
            }

            // 最终符合洗炼的条件
            if (isCanXiLian)
            {
                SendXiLianRequest(msgInbornXiLian, pinzhi);
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_TianFuXiLian", UISoundManager.UISoundType._continue);
        }
        /// <summary>
        /// Sends a reroll request. A reroll can lower a Purple star, so for one the player is asked
        /// first, unless the lock toggle is on or the player turned the reminder off.
        /// </summary>
        private void SendXiLianRequest(MsgInbornXiLian msg, NetProto.PinZhi pinzhi)
        {
            if (pinzhi == NetProto.PinZhi.Purple && mXiLianTiShi && !msg.is_lock)
            {
                // The box's checkbox flips this copy. Confirming stores it into mXiLianTiShi and
                // sends the request, and cancel sends nothing.
                bool is_select_later = mXiLianTiShi;
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(
                    StrTable.getStr(100302u, "Code.txt"),
                    string.Format(StrTable.getStr(101033u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName, CommonUtils.ColorText(StrTable.getStr(101034u, "Code.txt"), CommonUtils.Color.purple)),
                    " ",
                    StrTable.getStr(100096u, "Code.txt"),
                    StrTable.getStr(100176u, "Code.txt"),
                    delegate(PridaTec.UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(PridaTec.UI2DBase self)
                    {
                        mXiLianTiShi = is_select_later;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornXiLian, msg, ENetSession.ENS_C2S);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate(PridaTec.UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    (self) =>
                    {
                        is_select_later = !is_select_later;
                    },
                    false, null, false);
                return;
            }
            // Any other quality, lock on, or warning turned off: sent without a box.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornXiLian, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Lights the selected star by sending its 1-based constellation id, star id and page
        /// index. No cost is checked here; the result comes back as EN_TIANFU_OPEN_SUCCESS and
        /// through the effect methods.
        /// </summary>
        private void OnDianLiangButtonClicked(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", string.Format(StrTable.getStr(101035u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_TianFuXiLian", UISoundManager.UISoundType._continue);
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }

            NetProto.MsgInbornStarIndex Issecee = new NetProto.MsgInbornStarIndex();
            Issecee.id = zodicoIndex;
            Issecee.star_id = int.Parse(strs[1]);
            Issecee.idx = mNonPersistenLogicMember.mNowTianFuIndex;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornOpen, Issecee, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Opens the upgrade popup for the selected star. All three target buttons are set with
        /// BrightGreyIcon true, then switched to false by nested thresholds: Blue or higher
        /// switches ShengLan, Purple or higher also ShengZi, Golden also ShengCheng. For example, a
        /// Purple star leaves only ShengCheng set to true.
        /// </summary>
        private void OnOpenShengpin(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                return;
            }
            NetProto.PinZhi nowPinZhi = NetProto.PinZhi.None;
            CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn).GetComponent<UISprite>(), true);
            CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn).GetComponent<UISprite>(), true);
            CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn).GetComponent<UISprite>(), true);
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }
            // Takes the last matching record. A star without a record stays None, and all three
            // buttons keep true.
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == Convert.ToInt32(strs[1]))
                {
                    nowPinZhi = listStarInfo[i].pin_zhi;
                }
            }

            if (nowPinZhi >= NetProto.PinZhi.Blue)
            {
                CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn).GetComponent<UISprite>(), false);
                if (nowPinZhi >= NetProto.PinZhi.Purple)
                {
                    CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn).GetComponent<UISprite>(), false);
                    if (nowPinZhi >= NetProto.PinZhi.Golden)
                    {
                        CommonUtils.BrightGreyIcon(CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn).GetComponent<UISprite>(), false);
                    }
                }
            }
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinNowPinZhi).GetComponent<UILabel>().text = GetPinZhiOfStar(nowPinZhi);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinUI).gameObject.SetActive(true);
        }

        /// <summary>
        /// Quality name from Code.txt ids 101036 to 101040, coloured by quality. None or any other
        /// value gives an empty string.
        /// </summary>
        private string GetPinZhiOfStar(NetProto.PinZhi pinzhi)
        {
            string qualityText = "";
            switch (pinzhi)
            {
                case NetProto.PinZhi.White:
                    qualityText = CommonUtils.ColorText(StrTable.getStr(101036u, "Code.txt"), CommonUtils.Color.white);
                    break;
                case NetProto.PinZhi.Green:
                    qualityText = CommonUtils.ColorText(StrTable.getStr(101037u, "Code.txt"), CommonUtils.Color.green);
                    break;
                case NetProto.PinZhi.Blue:
                    qualityText = CommonUtils.ColorText(StrTable.getStr(101038u, "Code.txt"), CommonUtils.Color.bule);
                    break;
                case NetProto.PinZhi.Purple:
                    qualityText = CommonUtils.ColorText(StrTable.getStr(101039u, "Code.txt"), CommonUtils.Color.purple);
                    break;
                case NetProto.PinZhi.Golden:
                    qualityText = CommonUtils.ColorText(StrTable.getStr(101040u, "Code.txt"), CommonUtils.Color.golden);
                    break;
            }
            return qualityText;
        }

        private void OnCloseShengpin(GameObject go)
        {
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinUI).gameObject.SetActive(false);
        }

        /// <summary>
        /// Asks to raise the selected star to Purple. It is refused here only when the star's
        /// record is already Purple or higher; a star without a record is not checked.
        /// </summary>
        private void OnShengZiButtonClicked(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }

            NetProto.MsgInbornUpgrade ShengziData = new NetProto.MsgInbornUpgrade();
            NetProto.MsgInbornStarIndex indexData = new NetProto.MsgInbornStarIndex();
            indexData.id = zodicoIndex;
            indexData.star_id = int.Parse(strs[1]);
            indexData.idx = mNonPersistenLogicMember.mNowTianFuIndex;
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == indexData.id && listStarInfo[i].index.star_id == indexData.star_id)
                {
                    if (listStarInfo[i].pin_zhi >= PinZhi.Purple)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                        var evtc = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evtc.AddParam("MSG", string.Format(StrTable.getStr(101041u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                        Singleton<EventManager>.GetSingleton().PostEvent(evtc);
                        return;
                    }
                }
            }


            ShengziData.index = indexData;
            ShengziData.pin_zhi = NetProto.PinZhi.Purple;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornUpgrade, ShengziData, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Asks to raise the selected star to Golden. It is refused here only when the star is
        /// already Golden.
        /// </summary>
        private void OnShengChengButtonClicked(GameObject go)
        {

            if ("" == strNowChoiceStar)
            {
                return;
            }

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }

            NetProto.MsgInbornUpgrade ShengchengData = new NetProto.MsgInbornUpgrade();
            NetProto.MsgInbornStarIndex indexData = new NetProto.MsgInbornStarIndex();
            indexData.id = zodicoIndex;
            indexData.star_id = int.Parse(strs[1]);
            ShengchengData.index = indexData;
            indexData.idx = mNonPersistenLogicMember.mNowTianFuIndex;
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == indexData.id && listStarInfo[i].index.star_id == indexData.star_id)
                {
                    if (listStarInfo[i].pin_zhi == PinZhi.Golden)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                        var evtc = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evtc.AddParam("MSG", string.Format(StrTable.getStr(101042u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                        Singleton<EventManager>.GetSingleton().PostEvent(evtc);
                        return;
                    }
                }
            }
            ShengchengData.pin_zhi = NetProto.PinZhi.Golden;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornUpgrade, ShengchengData, ENetSession.ENS_C2S);

        }

        /// <summary>
        /// Asks to raise the selected star to Blue. It is refused here only when the star is
        /// exactly Blue.
        /// </summary>
        private void OnShengLanButtonClicked(GameObject go)
        {
            if ("" == strNowChoiceStar)
            {
                return;
            }
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }

            NetProto.MsgInbornUpgrade ShenglanData = new NetProto.MsgInbornUpgrade();
            NetProto.MsgInbornStarIndex indexData = new NetProto.MsgInbornStarIndex();
            indexData.id = zodicoIndex;
            indexData.star_id = int.Parse(strs[1]);
            ShenglanData.index = indexData;
            indexData.idx = mNonPersistenLogicMember.mNowTianFuIndex;
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == indexData.id && listStarInfo[i].index.star_id == indexData.star_id)
                {
                    if (listStarInfo[i].pin_zhi == PinZhi.Blue)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue);
                        var evtc = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evtc.AddParam("MSG", string.Format(StrTable.getStr(101043u, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                        Singleton<EventManager>.GetSingleton().PostEvent(evtc);
                        return;
                    }
                }
            }
            ShenglanData.pin_zhi = NetProto.PinZhi.Blue;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornUpgrade, ShenglanData, ENetSession.ENS_C2S);
        }
        #endregion

        /// <summary>
        /// Rebuilds listZodiacID with the distinct constellation ids of the current page, in the
        /// order they first appear in star_list. Returns without clearing when the page entry is
        /// null.
        /// </summary>
        public void GetFirstList()
        {
            if (PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex] == null)
            {
                return;
            }
            listZodiacID.Clear();
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].star_list.Count; i++)
            {
                if (!listZodiacID.Contains(PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].star_list[i].index.id))
                {
                    listZodiacID.Add(PlayState.mainPlayer.Attribute.mMsgStarList[mNonPersistenLogicMember.mNowTianFuIndex].star_list[i].index.id);
                }
            }

        }

        //加载星座的功能依赖数组逻辑
        private void LoadStarEffect(XingZuoType type)
        {
            // index is the 0-based table entry. Each case creates the constellation effect once
            // and parents it to the model that CreateXingZuoNode has just made sure exists.
            // benyuan's effect goes to the model position plus (0, -0.1, -17.48), turned 180
            // degrees about Y; the others sit on the model position turned (-90, -180, 0). NONE
            // matches no case.
            int index = (int)type - 1;
            switch (type)
            {   
                case XingZuoType.XZ_BenYuan:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position + new Vector3(0f, -0.1f, -17.48f);
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                    break;
                case XingZuoType.XZ_ChuNv:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_JinNiu:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_JuXie:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_MoJie:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_MuYang:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_SheShou:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_ShiZi:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_ShuangYu:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_ShuangZi:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_ShuiPing:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_TianPing:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
                case XingZuoType.XZ_TianXie:
                    if (null == listEffNodePropSec[index].mEff_TF_XingZuo)
                    {
                        listEffNodePropSec[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceManager.LoadPrefab(listEffNodePropSec[index].mEffName)) as GameObject;
                    }
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.parent = listNodePropSec[index].mScene_TF_XingZuo.transform;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.position = listNodePropSec[index].mScene_TF_XingZuo.transform.position;
                    listEffNodePropSec[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(-90f, -180f, 0f));
                    break;
            }
        }

        /// <summary>
        /// Turns a click on the catcher into a star hit. It uses the first touch if there is one,
        /// otherwise the mouse position, and otherwise the zero vector.
        /// </summary>
        public void GetStarTouch(GameObject go)
        {
            Vector3 touchpos = Vector3.zero;
            if (Input.touchCount > 0)
            {
                touchpos = Input.GetTouch(0).position;
            }
            else if (Input.mousePresent)
            {
                touchpos = Input.mousePosition;
            }
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref touchpos);
            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(touchpos);
            // Only colliders on the Default layer count, and the ray reaches the camera's
            // far-minus-near clip distance.
            int mask = 1 << LayerMask.NameToLayer("Default");
            float distance = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            RaycastHit hitinfo;
            if (Physics.Raycast(ray, out hitinfo, distance, mask))
            {
                // The collider's object must be a star. StarOnClick reads its name as the star id
                // and its parent's name as the constellation.
                StarOnClick(hitinfo.collider.gameObject);
            }

        }

        /// <summary>
        /// Handles a star object from the raycast or from the guide. go's name must parse as the
        /// star id, and its parent's name must contain a constellation name from strInBornlist, or
        /// int.Parse throws.
        /// </summary>
        private void StarOnClick(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            GameObject curChoice = null;
            NetProto.PinZhi mRealNowPinZhi = NetProto.PinZhi.None;
            if (mNonPersistenLogicMember.objStarModifyEffect != null)
            {
                mNonPersistenLogicMember.objStarModifyEffect = null;
            }
            // The marker is created once and moved from star to star. On benyuan it is turned 180
            // degrees about Y and raised 0.03 along Y; elsewhere it is turned 90 degrees about X
            // and moved 0.05 along Z. Both use scale 0.078 with zero depth.
            if (null == mNonPersistenLogicMember.objStarChioceEffect)
            {
                mNonPersistenLogicMember.objStarChioceEffect = GameObject.Instantiate(ResourceManager.LoadPrefab("TianFu/StarChoiceUI")) as GameObject;
            }
            curChoice = mNonPersistenLogicMember.objStarChioceEffect;
            if (go.transform.parent.gameObject.name.Contains("benyuan"))
            {
                curChoice.transform.parent          = go.transform;
                curChoice.transform.localPosition   = new Vector3(0f, 0.03f, 0f);
                curChoice.transform.localRotation   = Quaternion.Euler(new Vector3(0f,180f, 0f));
                curChoice.transform.localScale      = new Vector3(0.078f, 0.078f, 0f);
            }
            else
            {
                curChoice.transform.parent          = go.transform;
                curChoice.transform.localPosition   = new Vector3(0f, 0f, 0.05f);
                curChoice.transform.localRotation   = Quaternion.Euler(new Vector3(90f, 0f, 0f));
                curChoice.transform.localScale      = new Vector3(0.078f, 0.078f, 0f);
            }

            // Counts and prices are refreshed before the selection changes; they do not depend on
            // which star is selected.
            UpdateXiLianXiaoHaoCount();
            // Every name contained in the parent's name runs the body, and the last match decides.
            // The selection becomes, for example, "shizi|2", and SetButtonState chooses between
            // the light button and the lit-star group.
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (go.transform.parent.gameObject.name.Contains(strInBornlist[i]))
                {
                    strNowChoiceStar = strInBornlist[i] + "|" + go.name;
                    mRealNowPinZhi = OnChangeNowChoiceUIColor(curChoice, i + 1, int.Parse(go.name));
                    SetButtonState(i, go.name);
                }
            }
            if (mRealNowPinZhi != PinZhi.None)
            {
                // Marker children named 1 to 5 match quality values. Only the one for the star's
                // quality is shown, which is White for a star without a record.
                for (int i = 1; i <= 5; i++)
                {
                    if (mRealNowPinZhi == (NetProto.PinZhi)i)
                    {
                        curChoice.transform.FindChild(i.ToString()).gameObject.SetActive(true);
                        continue;
                    }
                    curChoice.transform.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            // Updates mNowPinZhi for ShengPinAgrumentJudge, then has the red point recheck its
            // state.
            GetNowPinZhi();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TianFuXiLianShengPin>().ChangeState(EEventName.EN_NONE);
        }

        /// <summary>
        /// Refreshes every star of the page, but recomputes bonus totals only for the constellation
        /// on screen (the id of the name at mNowZodicoIndex in listStrXingZuoName).
        /// </summary>
        public void ForeachTheMsgList()
        {
            // SetStarPropertyType runs once per record, so a constellation with three records is
            // relabelled three times. Only records of the shown constellation rebuild the bonus
            // totals.
            for (int index = 0; index < listStarInfo.Count; index++)
            {
                XingZuoType type = (XingZuoType)listStarInfo[index].index.id;
                SetStarCountAndColor(type, listStarInfo[index].index.star_id, listStarInfo[index].pin_zhi);
                SetStarPropertyType(type);
                // Maps the shown name back to its fixed id. For example, list position 1 holding
                // "shizi" gives IndexOf 2, which is id 3.
                if ((int)type == strInBornlist.IndexOf(listStrXingZuoName[mNonPersistenLogicMember.mNowZodicoIndex]) + 1)
                {
                    SetGreyLabelAndPropertyCount(type);
                }
            }
            // Refreshes prices and stone labels, the selected quality and the red point after the
            // repaint.
            UpdateXiLianXiaoHaoCount();
            GetNowPinZhi();
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TianFuXiLianShengPin>().ChangeState(EEventName.EN_NONE);
        }

        /// <summary>
        /// Shows star star_id of a constellation in quality pinzhi. It hides the grey child
        /// "hui/{id}" in the effect and shows "{agrPinZhi[quality]}/{id}". Constellations whose
        /// effect was never loaded are skipped. If the selection marker sits on this star, its
        /// quality child is switched too.
        /// </summary>
        private void SetStarCountAndColor(XingZuoType type, int star_id, PinZhi pinzhi)
        {
            int index = (int)pinzhi;
            int samll_index = (int)type - 1;
            if (null == listEffNodePropSec[samll_index].mEff_TF_XingZuo)
            {
                return;
            }
            if (mState != UIModulesState.open)
            {
                return;
            }
            listEffNodePropSec[samll_index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", star_id.ToString())).gameObject.SetActive(false);
            listEffNodePropSec[samll_index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[index].ToString(), star_id.ToString())).gameObject.SetActive(true);

            if (null == listNodePropSec[samll_index].mScene_TF_XingZuo)
            {
                return;
            }
            // "StarChoiceUI(Clone)" is the name Unity gives the instantiated marker prefab, so
            // this finds the marker only while it is under this star.
            if (listNodePropSec[samll_index].mScene_TF_XingZuo.transform.FindChild(star_id.ToString() + "/StarChoiceUI(Clone)") != null)
            {
                for (int i = 1; i <= 5; i++)
                {
                    listNodePropSec[samll_index].mScene_TF_XingZuo.transform.FindChild(star_id.ToString() + "/StarChoiceUI(Clone)/" + i).gameObject.SetActive(false);
                }
                listNodePropSec[samll_index].mScene_TF_XingZuo.transform.FindChild(star_id.ToString() + "/StarChoiceUI(Clone)/" + index).gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// xingzuo is the 0-based position in strInBornlist and star is the star id as text. A
        /// visible grey child means the star is unlit: its light cost from InBornStarsCfg, at key
        /// (id × 10 + star), is written and the light button is shown. Otherwise the lit-star group
        /// is shown. For example, shizi is entry 2 (id 3), so star 3 reads key 33.
        /// </summary>
        private void SetButtonState(int xingzuo, string star)
        {
            bool state = false;
            if (this.strInBornlist[xingzuo] == null)
            {
                return;
            }
            // benyuan is handled apart because its effect prefab name does not contain "benyuan",
            // so the name search below would not find it.
            if (xingzuo == 0)
            {
                if (listEffNodePropSec[0].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", star)).gameObject.activeSelf)
                {
                    mNonPersistenLogicMember.mDianLiangCount.text = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[10 + int.Parse(star)].xingchenExpendCount.ToString();
                    state = false;
                }
                else
                {
                    state = true;
                }
            }
            else
            {
                // Finds the entry whose effect prefab name contains the constellation name. Its
                // key uses j + 1 as the constellation id.
                for (int j = 0; j < listEffNodePropSec.Count; j++)
                {
                    if (listEffNodePropSec[j].mEffName.Contains(strInBornlist[xingzuo]))
                    {
                        if (listEffNodePropSec[j].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", star)).gameObject.activeSelf)
                        {
                            mNonPersistenLogicMember.mDianLiangCount.text = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[(j + 1) * 10 + int.Parse(star)].xingchenExpendCount.ToString();
                            state = false;
                        }
                        else
                        {
                            state = true;
                        }
                    }
                }
            }
            UpdateThreeButtonState(state);
        }

        /// <summary>
        /// false means the star is unlit: show the light button with its cost and hide the lit-star
        /// group. true does the opposite.
        /// </summary>
        public void UpdateThreeButtonState(bool starState)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (!starState)
            {
                mUI2DBase.GameObject.transform.FindChild(mDianLiangButton).gameObject.SetActive(true);
                mNonPersistenLogicMember.objTianFuDianCount.gameObject.SetActive(true);
                CommonUtils.BrightGreyIcon(mUI2DBase.GameObject.transform.FindChild(mDianLiangButton).GetComponent<UISprite>(), true);
                mUI2DBase.GameObject.transform.FindChild(mIsLighted).gameObject.SetActive(false);
                return;
            }
            mUI2DBase.GameObject.transform.FindChild(mDianLiangButton).gameObject.SetActive(false);
            mNonPersistenLogicMember.objTianFuDianCount.gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mIsLighted).gameObject.SetActive(true);
        }

        /// <summary>
        /// Fills the 13-entry effect table once per instance; later opens find it non-empty and
        /// return. The order must match strInBornlist, because entry i is looked up as id i + 1
        /// everywhere. Instances start as null and LoadStarEffect creates them.
        /// </summary>
        private void AddNodeEffectSecond()
        {
            if (listEffNodePropSec.Count != 0)
            {
                return;
            }
            for (int i = 0; i < MAX_XINGZUO_COUNT; i++)
            {
                listEffNodePropSec.Add(new EffNodeProp());
            }
            listEffNodePropSec[0].mEffName = "eff_lw_scene_TF_xx";
            listEffNodePropSec[0].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_benyuan;

            listEffNodePropSec[1].mEffName = "eff_lw_scenetf_shuangyu";
            listEffNodePropSec[1].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_shuangyu;

            listEffNodePropSec[2].mEffName = "eff_lw_scenetf_shizi";
            listEffNodePropSec[2].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_shizi;

            listEffNodePropSec[3].mEffName = "eff_lw_scenetf_tianping";
            listEffNodePropSec[3].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_tianping;

            listEffNodePropSec[4].mEffName = "eff_lw_scenetf_sheshou";
            listEffNodePropSec[4].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_sheshou;

            listEffNodePropSec[5].mEffName = "eff_lw_scenetf_muyang";
            listEffNodePropSec[5].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_muyang;

            listEffNodePropSec[6].mEffName = "eff_lw_scenetf_mojie";
            listEffNodePropSec[6].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_mojie;

            listEffNodePropSec[7].mEffName = "eff_lw_scenetf_juxie";
            listEffNodePropSec[7].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_juxie;

            listEffNodePropSec[8].mEffName = "eff_lw_scenetf_shuiping";
            listEffNodePropSec[8].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_shuiping;

            listEffNodePropSec[9].mEffName = "eff_lw_scenetf_shuangzi";
            listEffNodePropSec[9].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_shuangzi;

            listEffNodePropSec[10].mEffName = "eff_lw_scenetf_tianxie";
            listEffNodePropSec[10].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_tianxie;

            listEffNodePropSec[11].mEffName = "eff_lw_scenetf_jinniu";
            listEffNodePropSec[11].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_jinniu;

            listEffNodePropSec[12].mEffName = "eff_lw_scenetf_chunv";
            listEffNodePropSec[12].mEff_TF_XingZuo = this.mNonPersistenLogicMember.eff_mScene_TF_2_chunv;
        }

        /// <summary>
        /// Fills the 13-entry model table once per instance, in strInBornlist order.
        /// CreateXingZuoNode matches mName against constellation names and instantiates the prefab
        /// of that name.
        /// </summary>
        private void AddNodeSecond()
        {
            if (listNodePropSec.Count != 0)
            {
                return;
            }
            for (int i = 0; i < MAX_XINGZUO_COUNT; i++)
            {
                listNodePropSec.Add(new SceneNodeType());
            }

            listNodePropSec[0].mName = "Scene_TF_2_benyuan";
            listNodePropSec[0].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_benyuan;

            listNodePropSec[1].mName = "Scene_TF_2_shuangyu";
            listNodePropSec[1].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_shuangyu;

            listNodePropSec[2].mName = "Scene_TF_2_shizi";
            listNodePropSec[2].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_shizi;

            listNodePropSec[3].mName = "Scene_TF_2_tianping";
            listNodePropSec[3].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_tianping;

            listNodePropSec[4].mName = "Scene_TF_2_sheshou";
            listNodePropSec[4].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_sheshou;

            listNodePropSec[5].mName = "Scene_TF_2_muyang";
            listNodePropSec[5].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_muyang;

            listNodePropSec[6].mName = "Scene_TF_2_mojie";
            listNodePropSec[6].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_mojie;

            listNodePropSec[7].mName = "Scene_TF_2_juxie";
            listNodePropSec[7].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_juxie;

            listNodePropSec[8].mName = "Scene_TF_2_shuiping";
            listNodePropSec[8].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_shuiping;

            listNodePropSec[9].mName = "Scene_TF_2_shuangzi";
            listNodePropSec[9].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_shuangzi;

            listNodePropSec[10].mName = "Scene_TF_2_tianxie";
            listNodePropSec[10].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_tianxie;

            listNodePropSec[11].mName = "Scene_TF_2_jinniu";
            listNodePropSec[11].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_jinniu;

            listNodePropSec[12].mName = "Scene_TF_2_chunv";
            listNodePropSec[12].mScene_TF_XingZuo = this.mNonPersistenLogicMember.mScene_TF_2_chunv;

        }

        /// <summary>
        /// Prints the four totals, with a "+" prefix when a total is non-zero. For example, 12
        /// shows "+12" and 0 shows "0".
        /// </summary>
        private void OnSetRightPanleData()
        {
            if (mState == UIModulesState.open)
            {
                if (this.man_li != 0f)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mLiLiangJiaCheng).GetComponent<UILabel>().text = "+" + this.man_li.ToString();
                }
                else
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mLiLiangJiaCheng).GetComponent<UILabel>().text = this.man_li.ToString();
                }
                if (this.min_rui != 0f)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mMinJieJiaCheng).GetComponent<UILabel>().text = "+" + this.min_rui.ToString();
                }
                else
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mMinJieJiaCheng).GetComponent<UILabel>().text = this.min_rui.ToString();
                }
                if (this.ling_wu != 0f)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mZhiLiJiaCheng).GetComponent<UILabel>().text = "+" + this.ling_wu.ToString();
                }
                else
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mZhiLiJiaCheng).GetComponent<UILabel>().text = this.ling_wu.ToString();
                }
                if (this.jian_ren != 0f)
                {
                    this.mUI2DBase.GameObject.transform.FindChild(this.mRenXingJiaCheng).GetComponent<UILabel>().text = "+" + this.jian_ren.ToString();
                    return;
                }
                this.mUI2DBase.GameObject.transform.FindChild(this.mRenXingJiaCheng).GetComponent<UILabel>().text = this.jian_ren.ToString();
            }
        }

        /// <summary>
        /// Lock toggle clicked. When the toggle is on and a star is selected, OldPinzhi is taken
        /// from the effect child that is currently shown. Then both prices and their labels are
        /// recomputed, and the stone labels are refreshed.
        /// </summary>
        private void OnIsDoubleChoice(GameObject go)
        {
            int xishu = 1;

            if (go.transform.GetComponent<UIToggle>().value)
            {
                if (!string.IsNullOrEmpty(strNowChoiceStar))
                {
                    string[] strs = strNowChoiceStar.Split('|');

                    // 0-based here, because it indexes listEffNodePropSec directly.
                    int zodicoIndex = 0;
                    for (int i = 0; i < strInBornlist.Count; i++)
                    {
                        if (strs[0] == strInBornlist[i])
                        {
                            zodicoIndex = i;
                        }
                    }

                    if (listEffNodePropSec[zodicoIndex].mEff_TF_XingZuo != null)
                    {
                        // Uses the first active quality child, scanning upward from index 1.
                        for (int i = 1; i < TianFuSystemUI.agrPinZhi.Count; i++)
                        {
                            if (listEffNodePropSec[zodicoIndex].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", TianFuSystemUI.agrPinZhi[i], strs[1])).gameObject.activeSelf)
                            {
                                OldPinzhi = (PinZhi)i;
                                break;
                            }
                        }
                    }
                }

                // xishu stays 1, so the lock multiplier is only mXilianXishu. The ten-times price
                // reads the cost table at key Count and is then multiplied by 10. For example,
                // cost[Count] 50 with multiplier 2 gives 1000.
                iNeedRMBCountOfTen = Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost[Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count] * Singleton<GlobalSetup>.GetSingleton().mXilianXishu * xishu;
                iNeedRMBCountOfTen *= 10;
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCountOfTen.ToString();

                // The single price uses today's tier price from RefeshXiLianRMBCost, times the
                // multiplier when locked.
                iNeedRMBCount = mNonPersistenLogicMember.mXiLianPrice * Singleton<GlobalSetup>.GetSingleton().mXilianXishu * xishu;
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCount.ToString();
            }
            else
            {
                iNeedRMBCountOfTen = Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost[Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count] * xishu;
                iNeedRMBCountOfTen *= 10;
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCountOfTen.ToString();

                iNeedRMBCount = mNonPersistenLogicMember.mXiLianPrice * xishu;
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCount.ToString();
            }
            UpdateXiLianXiaoHaoCount();
        }

        /// <summary>
        /// Recomputes today's tier and both prices, applying mXilianXishu when the lock toggle is
        /// on. For example, with 2 rerolls today and a Count of 5, the tier is 3 and the single
        /// price is cost[3]; with 7 rerolls the tier is capped at 5. The ten-times price is
        /// cost[Count] × 10, multiplied by mXilianXishu when locked.
        /// </summary>
        public void RefeshXiLianRMBCost()
        {
            if (mState == UIModulesState.open)
            {
                this.mNonPersistenLogicMember.mXiLianTime = PlayState.mainPlayer.Attribute.mTodayXiLianTime >= Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count ? Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count : PlayState.mainPlayer.Attribute.mTodayXiLianTime + 1;
                mNonPersistenLogicMember.mXiLianPrice = Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost[mNonPersistenLogicMember.mXiLianTime];
                if (mUI2DBase.GameObject.transform.FindChild(mDoubleXiaoHao).GetComponent<UIToggle>().value)
                {
                    iNeedRMBCount = mNonPersistenLogicMember.mXiLianPrice * Singleton<GlobalSetup>.GetSingleton().mXilianXishu;
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCount.ToString();

                    iNeedRMBCountOfTen = Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost[Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count] * Singleton<GlobalSetup>.GetSingleton().mXilianXishu;
                    iNeedRMBCountOfTen *= 10;
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCountOfTen.ToString();
                }
                else
                {
                    iNeedRMBCount = mNonPersistenLogicMember.mXiLianPrice;
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCount.ToString();

                    iNeedRMBCountOfTen = Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost[Singleton<InBornXiLianCostCfg>.GetSingleton().mBornXiLianCost.Count];
                    iNeedRMBCountOfTen *= 10;
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).GetComponent<UILabel>().text = iNeedRMBCountOfTen.ToString();
                }
            }
        }

        /// <summary>
        /// Fills the faith slots and the three bonus sections of the shown constellation from
        /// InBornCfg, indexed by the constellation id. A value of "0" means the bonus does not
        /// exist and its labels are hidden. A malformed value logs and returns, leaving the later
        /// sections as they were.
        /// </summary>
        private void DisplayNowExtern(XingZuoType type)
        {
            int setType = (int)type;
            string[] xingyangStr = null;

            //信仰
            for (int i = 1; i <= 4; i++)
            {
                mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang" + i).gameObject.SetActive(false);
            }

            // Format "type_amount", or several such parts joined by "|". For example, "2_30|4_15"
            // shows +30 with icon TF_mo in slot 1 and +15 with icon TF_ling in slot 2.
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].xingyangCount != "0")
            {
                if (!(Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].xingyangCount.Contains('_')))
                {
                    Debug.LogError("配置异常，没找到 _");
                    return;
                }
                if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].xingyangCount.Contains('|'))
                {
                    xingyangStr = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].xingyangCount.Split('|');
                }
                // A single part has no "|", so xingyangStr stays null and only slot 1 is used.
                if (xingyangStr == null || xingyangStr.Length == 0)
                {
                    string[] strChange = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].xingyangCount.Split('_');
                    mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang1").GetComponent<UILabel>().text = "+" + strChange[1];
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang1/Label").GetComponent<UISprite>(), listXinYangSpriteName[int.Parse(strChange[0])]);
                    mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang1").gameObject.SetActive(true);
                }
                else
                {
                    for (int i = 0; i < xingyangStr.Length; i++)
                    {
                        string[] strChange = xingyangStr[i].Split('_');
                        mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang" + (i + 1)).GetComponent<UILabel>().text = "+" + strChange[1];

                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang" + (i + 1) + "/Label").GetComponent<UISprite>(), listXinYangSpriteName[int.Parse(strChange[0])]);
                        mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/XinYang" + (i + 1)).gameObject.SetActive(true);
                    }
                }
            }

            //全蓝星
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allsBlue != "0")
            {
                // Only slot 1 is used. Format "propertyType_amount", shown as the property name
                // with a colon and "+amount".
                mNonPersistenLogicMember.mAllLightName1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mAllLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mAllLightProperty1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mAllLightProperty2Label.gameObject.SetActive(false);

                if (!(Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allsBlue.Contains('_')))
                {
                    Debug.LogError("配置异常，没找到 _");
                    return;
                }
                string[] strChange = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allsBlue.Split('_');
                mNonPersistenLogicMember.mAllLightName1Label.text = listPropertyName[int.Parse(strChange[0])] + "：";
                mNonPersistenLogicMember.mAllLightProperty1Label.text = "+" + strChange[1];
            }
            else
            {
                mNonPersistenLogicMember.mAllLightName1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mAllLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mAllLightProperty1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mAllLightProperty2Label.gameObject.SetActive(false);
            }

            //全紫星
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsPurple != "0")
            {
                mNonPersistenLogicMember.mPurpleLightName1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mPurpleLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mPurpleLightProperty1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mPurpleLightProperty2Label.gameObject.SetActive(false);

                if (!(Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsPurple.Contains('_')))
                {
                    Debug.LogError("配置异常，没找到 _");
                    return;
                }
                string[] strChange = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsPurple.Split('_');
                mNonPersistenLogicMember.mPurpleLightName1Label.text = listPropertyName[int.Parse(strChange[0])] + "：";
                mNonPersistenLogicMember.mPurpleLightProperty1Label.text = "+" + strChange[1];
            }
            else
            {
                mNonPersistenLogicMember.mPurpleLightName1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mPurpleLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mPurpleLightProperty1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mPurpleLightProperty2Label.gameObject.SetActive(false);
            }

            //全金星
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsGold != "0")
            {
                mNonPersistenLogicMember.mOrangeLightName1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mOrangeLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mOrangeLightProperty1Label.gameObject.SetActive(true);
                mNonPersistenLogicMember.mOrangeLightProperty2Label.gameObject.SetActive(false);

                if (!(Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsGold.Contains('_')))
                {
                    Debug.LogError("配置异常，没找到 _");
                    return;
                }
                string[] strChange = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[setType].allIsGold.Split('_');
                mNonPersistenLogicMember.mOrangeLightName1Label.text = listPropertyName[int.Parse(strChange[0])] + "：";
                mNonPersistenLogicMember.mOrangeLightProperty1Label.text = "+" + strChange[1];
            }
            else
            {
                mNonPersistenLogicMember.mOrangeLightName1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mOrangeLightName2Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mOrangeLightProperty1Label.gameObject.SetActive(false);
                mNonPersistenLogicMember.mOrangeLightProperty2Label.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Decides per reroll button whether stones or currency pay. Stones are needed mXilian ×
        /// xishu for one reroll and ten times that for ten. For example, with mXilian 1, locked
        /// with multiplier 2, and 5 stones owned, the single button shows "2/5" and the ten button
        /// shows its currency price.
        /// </summary>
        private void UpdateXiLianXiaoHaoCount()
        {
            int xishu = 1;
            if (CommonUtils.GetTransform(mUI2DBase.GameObject, mDoubleXiaoHao).GetComponent<UIToggle>().value)
            {
                xishu = Singleton<GlobalSetup>.GetSingleton().mXilianXishu;
            }
            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) >= Singleton<GlobalSetup>.GetSingleton().mXilian * xishu)
            {
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).gameObject.SetActive(false);
                // The owned count in this label is read with the item key "XLS01".
                mNonPersistenLogicMember.objXiLianShiCount.GetComponent<UILabel>().text = (Singleton<GlobalSetup>.GetSingleton().mXilian * xishu).ToString() + "/" + CommonUtils.GetGoodsCount("XLS01");
                mNonPersistenLogicMember.objXiLianShiCount.gameObject.SetActive(true);
            }
            else
            {
                mNonPersistenLogicMember.objXiLianShiCount.gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBCount)).gameObject.SetActive(true);
                // Red price when mCurRMB is below the price, blue otherwise.
                if (PlayState.mainPlayer.Attribute.mCurRMB < iNeedRMBCount)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBHong)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBLan)).gameObject.SetActive(false);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBHong)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mOnceXiLianBtn, mRMBLan)).gameObject.SetActive(true);
                }
            }

            if (CommonUtils.GetGoodsCount(Singleton<GlobalSetup>.GetSingleton().mXilianID) >= Singleton<GlobalSetup>.GetSingleton().mXilian * xishu*10)
            {
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).gameObject.SetActive(false);
                mNonPersistenLogicMember.objShiLianXiCount.GetComponent<UILabel>().text = (Singleton<GlobalSetup>.GetSingleton().mXilian * xishu * 10).ToString() + "/" + CommonUtils.GetGoodsCount("XLS01");
                mNonPersistenLogicMember.objShiLianXiCount.gameObject.SetActive(true);
            }
            else
            {
                mNonPersistenLogicMember.objShiLianXiCount.gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBCount)).gameObject.SetActive(true);
                if (PlayState.mainPlayer.Attribute.mCurRMB < iNeedRMBCountOfTen)
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBHong)).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBLan)).gameObject.SetActive(false);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBHong)).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(string.Format("{0}/{1}", mTenXiLianBtn, mRMBLan)).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Labels each star of one constellation on its model. Every configured star (key id × 10 +
        /// 1 to 5) first shows "name+??" in grey. Each owned star is then relabelled with the value
        /// at key 10 + quality, coloured by quality. Returns when the model does not exist yet.
        /// </summary>
        private void SetStarPropertyType(XingZuoType type)
        {
            int setType = (int)type;
            string starStr = "";
            if (listNodePropSec[setType - 1].mScene_TF_XingZuo == null)
            {
                return;
            }
            for (int i = 1; i <= 5; i++)
            {
                if (Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg.ContainsKey(setType * 10 + i))
                {
                    int indexInList = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[setType * 10 + i].propertyType;
                    listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(i.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().text = listPropertyName[indexInList] + "+??";
                    listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(i.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().color = Color.grey;
                }
            }
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == setType)
                {
                    // Only records whose star id matches the config row's starID are relabelled.
                    if (listStarInfo[i].index.star_id == Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[setType * 10 + listStarInfo[i].index.star_id].starID)
                    {
                        int indexInList = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[setType * 10 + listStarInfo[i].index.star_id].propertyType;
                        listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(listStarInfo[i].index.star_id.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().color = Color.white;
                        listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(listStarInfo[i].index.star_id.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().text = 
                            listPropertyName[indexInList] + "+" + Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[10 + (int)listStarInfo[i].pin_zhi].value;
                        starStr = listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(listStarInfo[i].index.star_id.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().text;
                        listNodePropSec[setType - 1].mScene_TF_XingZuo.transform.FindChild(listStarInfo[i].index.star_id.ToString() + "/StarPropertyUI/Label").GetComponent<UILabel>().text = CommonUtils.TianFuTextColor(starStr, (uint)listStarInfo[i].pin_zhi);
                    }
                }
            }
        }

        //可领取
        public void CanBronDisplay(List<MsgStarInfo> msg, XingZuoType type) 
        {
            // Lights the glow on the next star to open in a constellation, skipping benyuan and
            // NONE. The next star is the star id of the last matching record in list order plus
            // one, or 1 when there is none. For example, records of id 4 ending with star 2 give
            // star 3, key 43, node "hui/3/light". Nothing happens if the config has no such star
            // or the effect is not loaded.
            if (type == XingZuoType.XZ_BenYuan || (int)type == 0)
            {
                return;
            }
            int setType = (int)type;
            int star_off = 1;
            for (int i = 0; i < msg.Count; i++)
            {
                if (msg[i].index.id == setType)
                {
                    star_off = msg[i].index.star_id + 1;
                }
            }
            if (Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg.ContainsKey(setType * 10 + star_off))
            {
                if (listEffNodePropSec[setType - 1].mEff_TF_XingZuo != null)
                {
                    listEffNodePropSec[setType - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}/{2}", "hui", star_off, "light")).gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Queues a plain 1 s burst for a lit star, but only if a star is selected, the panel is
        /// open, and the marker sits on a star with id starid. Only the star id is compared, not
        /// the constellation. A marker created here has no parent, so its id reads as 0.
        /// </summary>
        public void AddDianLiangEffect(PinZhi pinzhi, int starid)
        {
            if ("" == strNowChoiceStar)
            {
                return;
            }
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (null == this.mNonPersistenLogicMember.objStarChioceEffect)
            {
                this.mNonPersistenLogicMember.objStarChioceEffect = GameObject.Instantiate(ResourceManager.LoadPrefab("TianFu/StarChoiceUI")) as GameObject;
            }
            int thestarid = 0;
            if (null != this.mNonPersistenLogicMember.objStarChioceEffect.transform.parent)
            {
                thestarid = Convert.ToInt32(this.mNonPersistenLogicMember.objStarChioceEffect.transform.parent.gameObject.name);
            }
            if (starid != thestarid)
            {
                return;
            }
            if (mColorChangeItem == null)
            {
                mColorChangeItem = new List<ColorChangeItem>();
            }
            mColorChangeItem.Add(new ColorChangeItem(mNonPersistenLogicMember.objStarModifyEffect, mNonPersistenLogicMember.objStarChioceEffect, pinzhi,TianFuXiLianUI.OldPinzhi));
        }

        /// <summary>
        /// Queues the burst after a reroll or upgrade for the star under the marker. For rerolls,
        /// the lock toggle chooses the lock path against OldPinzhi. isUpgread skips reading the
        /// toggle, and isOnlyOne is not read. Returns when nothing is selected or the result names
        /// another star.
        /// </summary>
        public void AddXiLianEffect(PinZhi pinzhi, int starid, bool isOnlyOne,bool isUpgread = false)
        {
            if ("" == strNowChoiceStar)
            {
                return;
            }
            bool isDoubleChoice = false;
            if (!isUpgread)
            {
                isDoubleChoice = CommonUtils.GetTransform(mUI2DBase.GameObject, mDoubleXiaoHao).GetComponent<UIToggle>().value;
            }
            
            int thestarid = 0;
            if (null != mNonPersistenLogicMember.objStarChioceEffect && null != mNonPersistenLogicMember.objStarChioceEffect.transform.parent)
            {
                thestarid = Convert.ToInt32(mNonPersistenLogicMember.objStarChioceEffect.transform.parent.gameObject.name);
            }
           
            if (starid != thestarid)
            {
                return;
            }
            if (mColorChangeItem == null)
            {
                mColorChangeItem = new List<ColorChangeItem>();
            }
            mColorChangeItem.Add(new ColorChangeItem(mNonPersistenLogicMember.objStarModifyEffect, mNonPersistenLogicMember.objStarChioceEffect, pinzhi,TianFuXiLianUI.OldPinzhi,isDoubleChoice));
        }

        /// <summary>
        /// Sums each property type over the constellation's star records, using key 10 + quality,
        /// into the four total fields. These are then compared with the blue, purple and golden
        /// thresholds to choose how GreySomeTitle lights the bonus sections, and
        /// OnSetRightPanleData prints the totals.
        /// </summary>
        private void SetGreyLabelAndPropertyCount(XingZuoType type)
        {
            int index = (int)type;
            bool isHaveStar = false;
            man_li = 0f;
            min_rui = 0f;
            jian_ren = 0f;
            ling_wu = 0f;
            float liliang_blue = 0f;
            float minjie_blue = 0f;
            float zhili_blue = 0f;
            float renxing_blue = 0f;
            float liliang_purple = 0f;
            float minjie_purple = 0f;
            float zhili_purple = 0f;
            float renxing_purple = 0f;

            float liliang_gold = 0f;
            float minjie_gold = 0f;
            float zhili_gold = 0f;
            float renxing_gold = 0f;
            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == index)
                {
                    int starindex = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[index * 10 + listStarInfo[i].index.star_id].propertyType;
                    switch (starindex)
                    {
                        case 1:
                            man_li = man_li + Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[10 + (int)listStarInfo[i].pin_zhi].value;
                            break;
                        case 2:
                            jian_ren = jian_ren + Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[10 + (int)listStarInfo[i].pin_zhi].value;
                            break;
                        case 3:
                            ling_wu = ling_wu + Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[10 + (int)listStarInfo[i].pin_zhi].value;
                            break;
                        case 4:
                            min_rui = min_rui + Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[10 + (int)listStarInfo[i].pin_zhi].value;
                            break;
                        default:
                            Debug.LogError("配置类型出错");
                            break;
                    }
                }

            }
            // isHaveStar ends true only when the constellation's highest configured star has a
            // record. Each configured star overwrites the flag, and the last one decides.
            for (int i = 1; i <= 5; i++)
            {
                if (Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg.ContainsKey(index * 10 + i))
                {
                    for (int j = 0; j < listStarInfo.Count; j++)
                    {
                        if (listStarInfo[j].index.id == index)
                        {
                            if (listStarInfo[j].index.star_id == i)
                            {
                                isHaveStar = true;
                                break;
                            }
                            else
                            {
                                isHaveStar = false;
                            }
                        }
                    }
                }
            }

            // Per-star values at keys 13, 14 and 15 are used as the blue, purple and golden
            // thresholds. Each threshold is that value times the number of configured stars with
            // the property. For example, two type-1 stars and one type-4 star with key 13 at 10
            // need man_li ≥ 20 and min_rui ≥ 10 for blue; the other two totals pass at 0.
            float bluef = Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[13].value;
            float purplef = Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[14].value;
            float golden = Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[15].value;
            for (int i = 1; i <= 5; i++)
            {
                if (Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg.ContainsKey(index * 10 + i))
                {
                    switch (Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[index * 10 + i].propertyType)
                    {
                        case 1:
                            liliang_blue = liliang_blue + bluef;
                            liliang_purple = liliang_purple + purplef;
                            liliang_gold = liliang_gold + golden;
                            break;
                        case 2:
                            renxing_blue = renxing_blue + bluef;
                            renxing_purple = renxing_purple + purplef;
                            renxing_gold = renxing_gold + golden;
                            break;
                        case 3:
                            zhili_blue = zhili_blue + bluef;
                            zhili_purple = zhili_purple + purplef;
                            zhili_gold = zhili_gold + golden;
                            break;
                        case 4:
                            minjie_blue = minjie_blue + bluef;
                            minjie_purple = minjie_purple + purplef;
                            minjie_gold = minjie_gold + golden;
                            break;
                        default:
                            Debug.LogError("配置类型出错");
                            break;
                    }
                }
            }
            // The thresholds are nested. All four totals must reach blue before purple is tested,
            // and purple before golden. Failing blue gives White, and a missing highest star gives
            // None.
            if (isHaveStar)
            {
                if (this.min_rui >= minjie_blue && this.man_li >= liliang_blue && this.ling_wu >= zhili_blue && this.jian_ren >= renxing_blue)
                {
                    if (this.min_rui >= minjie_purple && this.man_li >= liliang_purple && this.ling_wu >= zhili_purple && this.jian_ren >= renxing_purple)
                    {
                        if (this.min_rui >= minjie_gold && this.man_li >= liliang_gold && this.ling_wu >= zhili_gold && this.jian_ren >= renxing_gold)
                        {
                            this.GreySomeTitle(NetProto.PinZhi.Golden);
                        }
                        else
                        {
                            this.GreySomeTitle(NetProto.PinZhi.Purple, index);
                        }
                    }
                    else
                    {
                        this.GreySomeTitle(NetProto.PinZhi.Blue, 0);
                    }
                }
                else
                {
                    this.GreySomeTitle(NetProto.PinZhi.White, 0);
                }
            }
            else
            {
                this.GreySomeTitle(NetProto.PinZhi.None, 0);
            }
            OnSetRightPanleData();
        }

        /// <summary>
        /// First resets the all-lit, purple and orange sections to grey and shows the faith section
        /// lit. Then None greys the faith section as well, White keeps the reset, Blue lights
        /// all-lit, and Golden lights all three. Purple lights all-lit, and lights purple only if
        /// every record of constellation index is Purple or higher.
        /// </summary>
        private void GreySomeTitle(NetProto.PinZhi pinzhi, int index = 0)
        {
            bool isCanSetPurple = true;
            Color mGreen = new Color(0.2549f, 0.9923f, 0f);
            Color mYellow = new Color(0.9765f, 0.8941f, 0.5961f);

            mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/Dian").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/BiaoTi").GetComponent<UILabel>().color = Color.grey;
            mNonPersistenLogicMember.mAllLightProperty1Label.color = Color.grey;
            mNonPersistenLogicMember.mAllLightName1Label.color = Color.grey;
            mNonPersistenLogicMember.mAllLightProperty2Label.color = Color.grey;
            mNonPersistenLogicMember.mAllLightName2Label.color = Color.grey;

            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/Dian").gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
            mUI2DBase.GameObject.transform.FindChild(mXinYangProperty1).GetComponent<UILabel>().color = mGreen;
            mUI2DBase.GameObject.transform.FindChild(mXinYangProperty2).GetComponent<UILabel>().color = mGreen;
            mUI2DBase.GameObject.transform.FindChild(mXinYangProperty3).GetComponent<UILabel>().color = mGreen;
            mUI2DBase.GameObject.transform.FindChild(mXinYangProperty4).GetComponent<UILabel>().color = mGreen;

            mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/Dian").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/BiaoTi").GetComponent<UILabel>().color = Color.grey;
            mNonPersistenLogicMember.mPurpleLightProperty1Label.color = Color.grey;
            mNonPersistenLogicMember.mPurpleLightName1Label.color = Color.grey;
            mNonPersistenLogicMember.mPurpleLightProperty2Label.color = Color.grey;
            mNonPersistenLogicMember.mPurpleLightName2Label.color = Color.grey;

            mUI2DBase.GameObject.transform.FindChild(mOrangeLighted + "/Dian").gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mOrangeLighted + "/BiaoTi").GetComponent<UILabel>().color = Color.grey;
            mNonPersistenLogicMember.mOrangeLightProperty1Label.color = Color.grey;
            mNonPersistenLogicMember.mOrangeLightName1Label.color = Color.grey;
            mNonPersistenLogicMember.mOrangeLightProperty2Label.color = Color.grey;
            mNonPersistenLogicMember.mOrangeLightName2Label.color = Color.grey;

            if (pinzhi == NetProto.PinZhi.None)
            {
                mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/Dian").gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mLightedGotXinYang + "/BiaoTi").GetComponent<UILabel>().color = Color.grey;
                mUI2DBase.GameObject.transform.FindChild(mXinYangProperty1).GetComponent<UILabel>().color = Color.grey;
                mUI2DBase.GameObject.transform.FindChild(mXinYangProperty2).GetComponent<UILabel>().color = Color.grey;
                mUI2DBase.GameObject.transform.FindChild(mXinYangProperty3).GetComponent<UILabel>().color = Color.grey;
                mUI2DBase.GameObject.transform.FindChild(mXinYangProperty4).GetComponent<UILabel>().color = Color.grey;
                return;
            }
            if (pinzhi == NetProto.PinZhi.White)
            {
                return;
            }
            if (pinzhi == NetProto.PinZhi.Blue)
            {
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mAllLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName2Label.color = mGreen;
                return;
            }
            if (pinzhi == NetProto.PinZhi.Purple)
            {
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mAllLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName2Label.color = mGreen;

                // index is the constellation id passed by SetGreyLabelAndPropertyCount. Any of its
                // records below Purple blocks the purple section.
                for (int i = 0; i < listStarInfo.Count; i++)
                {
                    if (listStarInfo[i].index.id == index)
                    {
                        if (listStarInfo[i].pin_zhi < PinZhi.Purple)
                        {
                            isCanSetPurple = false;
                        }
                    }
                }
                if (!isCanSetPurple)
                {
                    mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/Dian").gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                    mNonPersistenLogicMember.mAllLightProperty1Label.color = mGreen;
                    mNonPersistenLogicMember.mAllLightName1Label.color = mGreen;
                    mNonPersistenLogicMember.mAllLightProperty2Label.color = mGreen;
                    mNonPersistenLogicMember.mAllLightName2Label.color = mGreen;
                    return;
                }
                mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mPurpleLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightName2Label.color = mGreen;
                return;
            }
            if (pinzhi == NetProto.PinZhi.Golden)
            {
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mAllLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mAllLightName2Label.color = mGreen;

                mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mPurpleLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mPurpleLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mPurpleLightName2Label.color = mGreen;

                mUI2DBase.GameObject.transform.FindChild(mOrangeLighted + "/Dian").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mOrangeLighted + "/BiaoTi").GetComponent<UILabel>().color = mYellow;
                mNonPersistenLogicMember.mOrangeLightProperty1Label.color = mGreen;
                mNonPersistenLogicMember.mOrangeLightName1Label.color = mGreen;
                mNonPersistenLogicMember.mOrangeLightProperty2Label.color = mGreen;
                mNonPersistenLogicMember.mOrangeLightName2Label.color = mGreen;
                return;
            }
            else
            {
                Debug.LogError("SO ?  What the funk fake fuker?");
            }
        }

        /// <summary>
        /// Queues a revert for the star named by msg against OldPinzhi, using the effect of
        /// constellation msg.id.
        /// </summary>
        public void OnRevertStarPinZhi(NetProto.MsgInbornStarIndex msg,NetProto.PinZhi nowPinzhi)
        {
            mRevertOldStarColor.Add(new RevertOldStarColor(listEffNodePropSec[msg.id - 1].mEff_TF_XingZuo, msg.star_id, OldPinzhi, nowPinzhi));
        }

        /// <summary>
        /// Builds the navigation order: ids with records first in ascending order, then the
        /// remaining ids from 1 to 13. The input list is sorted in place. For example, ids {3, 1}
        /// give benyuan, shizi, shuangyu, tianping and so on.
        /// </summary>
        private void OnModifyXingZuoNameList(List<int> listXingzuo)
        {
            if (listXingzuo == null)
            {
                return;
            }
            listXingzuo.Sort();
            List<string> tmpStr = new List<string>();
            foreach (var item in listXingzuo)
            {
                if (strInBornlist[item - 1] != "")
                {
                    tmpStr.Add(strInBornlist[item - 1]);
                    
                }
            }
            
            for (int i =  1 ; i <= MAX_XINGZUO_COUNT ; i++)
            {
                if (!listXingzuo.Contains(i))
                {
                    tmpStr.Add(strInBornlist[i - 1]);
                }
            }
            listStrXingZuoName = tmpStr;
        }

        /// <summary>
        /// State before a star is picked: the light button is shown and the lit-star group hidden.
        /// </summary>
        private void ResetButtonState()
        {           
            mUI2DBase.GameObject.transform.FindChild(mDianLiangButton).gameObject.SetActive(true);
            mUI2DBase.GameObject.transform.FindChild(mIsLighted).gameObject.SetActive(false);
        }

        /// <summary>
        /// Reads the page's upgrade-item counts for Blue, Purple and Golden, and writes them as
        /// "xN" into the top bar and the popup; a negative count is shown in red without the "x".
        /// For each upgrade button with no item, the cost label shows the key 33, 34 or 35 value
        /// with the XingChen icon; otherwise it shows "x1" with the Star icon. The top nodes are
        /// shown when any count is above 0.
        /// </summary>
        private void OnRefreshRemindXingChen()
        {
            int lan = 0;
            int zi = 0;
            int cheng = 0;
            if (PlayState.mainPlayer.Attribute.mStarPinZhiList != null)
            {
                foreach (var item in PlayState.mainPlayer.Attribute.mStarPinZhiList)
                {
                    if (item.idx == this.mNonPersistenLogicMember.mNowTianFuIndex)
                    {
                        if (item.pin_zhi == PinZhi.Blue)
                        {
                            lan = item.cnt;
                            continue;
                        }
                        if (item.pin_zhi == PinZhi.Purple)
                        {
                            zi = item.cnt;
                            continue;
                        }
                        if (item.pin_zhi == PinZhi.Golden)
                        {
                            cheng = item.cnt;
                        }
                    }
                }
            }
            CommonUtils.Color lanCol = lan < 0 ? CommonUtils.Color.red : CommonUtils.Color.white;
            CommonUtils.Color ziCol = zi < 0 ? CommonUtils.Color.red : CommonUtils.Color.white;
            CommonUtils.Color chengCol = cheng < 0 ? CommonUtils.Color.red : CommonUtils.Color.white;
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopLan).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", lan < 0 ? "" : "x", lan), lanCol);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopZi).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", zi < 0 ? "" : "x", zi), ziCol);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopCheng).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", cheng < 0 ? "" : "x", cheng), chengCol);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinTopLan).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", lan < 0 ? "" : "x", lan), lanCol);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinTopZi).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", zi < 0 ? "" : "x", zi), ziCol);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengPinTopCheng).GetComponent<UILabel>().text = CommonUtils.ColorText(string.Format("{0}{1}", cheng < 0 ? "" : "x", cheng), chengCol);

            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn + "/" + mStarXiaoHao).GetComponent<UILabel>().text = "x" + (lan <= 0 ? Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[33].value.ToString() : "1");
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn + "/" + mStarSprite).gameObject.SetActive(lan > 0 ? true : false);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengLanBtn + "/" + mXingChenSprite).gameObject.SetActive(lan <= 0 ? true : false);

            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn + "/" + mStarXiaoHao).GetComponent<UILabel>().text = "x" + (zi <= 0 ? Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[34].value.ToString() : "1");
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn + "/" + mStarSprite).gameObject.SetActive(zi > 0 ? true : false);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengZiBtn + "/" + mXingChenSprite).gameObject.SetActive(zi <= 0 ? true : false);

            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn + "/" + mStarXiaoHao).GetComponent<UILabel>().text = "x" + (cheng <= 0 ? Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[35].value.ToString() : "1");
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn + "/" + mStarSprite).gameObject.SetActive(cheng > 0 ? true : false);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mShengChengBtn + "/" + mXingChenSprite).gameObject.SetActive(cheng <= 0 ? true : false);
            if (lan <= 0 && zi <= 0 && cheng <= 0)
            {
                SetTopNodeState(false);
            }
            else
            {
                SetTopNodeState(true);
            }
        }

        /// <summary>
        /// The top bar and the popup's counter node follow state, and the popup's OnlyOne node
        /// takes the opposite.
        /// </summary>
        private void SetTopNodeState(bool state)
        {
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopNode).gameObject.SetActive(state);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mRemindStarNode).gameObject.SetActive(state);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mOnlyOneNode).gameObject.SetActive(!state);
        }

        /// <summary>
        /// Sets mNowPinZhi to the quality of the selected star, using the last matching record, or
        /// None if there is no record. With no selection the previous value stays.
        /// </summary>
        private void GetNowPinZhi()
        {
            if (strNowChoiceStar == "")
            {
                return;
            }

            NetProto.PinZhi pinzhi = NetProto.PinZhi.None;
            string[] strs = strNowChoiceStar.Split('|');

            int zodicoIndex = 0;
            for (int i = 0; i < strInBornlist.Count; i++)
            {
                if (strs[0] == strInBornlist[i])
                {
                    zodicoIndex = i + 1;
                }
            }

            for (int i = 0; i < listStarInfo.Count; i++)
            {
                if (listStarInfo[i].index.id == zodicoIndex && listStarInfo[i].index.star_id == Convert.ToInt32(strs[1]))
                {
                    pinzhi = listStarInfo[i].pin_zhi;
                }
            }
            mNowPinZhi = pinzhi;
        }

        /// <summary>
        /// Tells whether the player has enough XingChen to upgrade the selected star one step.
        /// Below Blue it compares with the key 33 value, below Purple with key 34, below Golden
        /// with key 35. None and Golden give false. For example, a Green star with 40 XingChen and
        /// key 33 at 30 gives true.
        /// </summary>
        public static bool ShengPinAgrumentJudge()
        {
            NetProto.PinZhi nowPinZhi = NetProto.PinZhi.None;
            if (mNowPinZhi != NetProto.PinZhi.None)
            {
                nowPinZhi = mNowPinZhi;
            }
            else
            {
                return false;
            }
            
            if (nowPinZhi < NetProto.PinZhi.Blue)
            {
                if (PlayState.mainPlayer.Attribute.mXingChenConut >= Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[33].value)
                {
                    return true;
                }
            }
            else if (nowPinZhi < NetProto.PinZhi.Purple)
            {
                if (PlayState.mainPlayer.Attribute.mXingChenConut >= Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[34].value)
                {
                    return true;
                }
            }
            else if (nowPinZhi < NetProto.PinZhi.Golden)
            {
                if (PlayState.mainPlayer.Attribute.mXingChenConut >= Singleton<InBornPinZhiUpCfgMgr>.GetSingleton().mInBornPinZhiUpCfg[35].value)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
