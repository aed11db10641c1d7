/*
 * Drives a nine-card prize board and its record list, with a shuffle and reset. ResetRefresh must
 * run first: it caches the panel objects, rebuilds the nine Card views from the server state held
 * by ActivityPropertyMgr, binds both buttons and fills the record list. Clicking a face-down card
 * asks the server for that slot's prize, and GetPrize applies the reply by flipping the card and
 * adding a record. WashCard plays the shuffle animation after the server accepts a shuffle
 * request. The timed flips and flights run as coroutines on the panel's EmptyMonoBehaviour, so a
 * card's GameObject can be gone before a coroutine resumes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PridaTec
{
    /// <summary>
    /// Owns the Card instances and record labels it creates; Destory or the next ResetRefresh
    /// releases both lists.
    /// </summary>
    public class MagicBox
    {
        /// <summary>
        /// Nine slot anchors from CardPlane/Pos/1..9, stored at index 0..8. A card's mPosID indexes
        /// this list, and Fly uses index 4 as the point every card travels to.
        /// </summary>
        List<GameObject> mCardPos = new List<GameObject>();
        /// <summary>
        /// Record label instances, newest first, in the same order as the children of XinXi/Table.
        /// </summary>
        List<GameObject> mRecords = new List<GameObject>();
        /// <summary>
        /// Card views indexed by slot ID 0..8. The shuffle and prize code index this list directly,
        /// so it must hold all nine cards while they run.
        /// </summary>
        List<Card> mCards = new List<Card>();
        /// <summary>
        /// Root of the activity panel. Card coroutines start on its EmptyMonoBehaviour, so it must
        /// be set before any card animates.
        /// </summary>
        GameObject mActivityPlaneGameObject;
        GameObject mCardPlaneGameObject;

        /// <summary>
        /// 请求重置洗牌
        /// </summary>
        public void ResetRefresh(GameObject activityPlaneGameObject)
        {
            // Every lookup below depends on this panel reference, so it is stored first. Calling
            // again with a new panel moves the board to it.
            mActivityPlaneGameObject = activityPlaneGameObject;
            mCardPlaneGameObject = CommonUtils.GetGameObject(mActivityPlaneGameObject, "CardPlane");
            // The anchors are cleared and then reloaded so repeated resets keep exactly nine
            // entries instead of adding more.
            mCardPos.Clear();
            for (int i = 1; i <= 9; i++)
            {
                // Slot names run from 1 to 9, so slot "1" is stored at index 0, matching Card's
                // zero-based position ID.
                mCardPos.Add(CommonUtils.GetGameObject(mActivityPlaneGameObject, string.Format("CardPlane/Pos/{0}", i)));
            }
            // 重置洗牌
            UIEventListener.Get(CommonUtils.GetGameObject(mActivityPlaneGameObject, "Btn2")).onClick = (GameObject obj) =>
            {
                // The reset cost is read from the current server info each time the button is
                // clicked, not when the handler is bound.
                string msg = StrTable.getStr(101214, "Code.txt");
                MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(msg, ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.CostRMBReset),
                    "", StrTable.getStr(100176, "Code.txt"), StrTable.getStr(100096, "Code.txt"), delegate(UI2DBase self)
                        {
                            // MsgBox.ShowTwoButton 确定回调 dat_id=100176
                            if (PlayState.mainPlayer.Attribute.mCurRMB < ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.CostRMBReset)
                            {
                                // When the player lacks RMB, a shortage message is shown and the
                                // dialog stays open, because the return comes before Hide.
                                CommonUtils.RMBLackMsg(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.CostRMBReset);
                                return;
                            }
                            // The request has no body. The board only changes once the server
                            // replies and this method is called again.
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestResetMagicBox, null, ENetSession.ENS_C2S);
                            MsgBox.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            // MsgBox.ShowTwoButton 取消回调 dat_id=100096
                            MsgBox.GetSingleton().Hide(self);
                        },
                        (UI2DBase self) =>
                        {
                            // MsgBox.ShowTwoButton 关闭回调
                            MsgBox.GetSingleton().Hide(self);
                        },
                        null,
                        false,
                        UI2DBase.DepthLevel.Level_1000,
                        NGUIText.Alignment.Left,
                        "");
            };

            // 销毁旧的卡片
            for (int i = 0; i < mCards.Count; i++)
            {
                // Old cards are destroyed before new ones are made, so no card objects or particle
                // renders are left behind.
                mCards[i].Destory();
            }
            mCards.Clear();
            for (int i = 1; i <= 9; i++)
            {
                // Card views are built from the current server state, so cards already taken come
                // up face up without an animation.
                Card card = new Card(this, i - 1);
                CommonUtils.AddChild(mCardPlaneGameObject, card.mGameObject);
                // Each card is placed at its anchor's local position. Fly later returns it to this
                // same spot.
                card.mGameObject.transform.localPosition = mCardPos[i - 1].transform.localPosition;
                mCards.Add(card);
            }

            // 洗牌按钮
            if (1 == ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.XiPaiState)
            {
                // When XiPaiState is 1, Btn1 sends a shuffle request. In any other state it opens
                // the prize viewer.
                UIEventListener.Get(CommonUtils.GetGameObject(mActivityPlaneGameObject, "Btn1")).onClick = WashCardOnClick;
                CommonUtils.SetLabelWithShadow(mActivityPlaneGameObject, "Btn1/Label", "Shadow", StrTable.getStr(101215, "Code.txt"));
            }
            else
            {
                UIEventListener.Get(CommonUtils.GetGameObject(mActivityPlaneGameObject, "Btn1")).onClick = ViewAward;
                CommonUtils.SetLabelWithShadow(mActivityPlaneGameObject, "Btn1/Label", "Shadow", StrTable.getStr(101216, "Code.txt"));
            }

            // Reads mTakeCardCostGoodsName, so the magic box info must already hold the cost item
            // name.
            RefreshCostGoodsNum();

            // 销毁旧记录
            for (int i = 0; i < mRecords.Count; i++)
            {
                // Old labels are destroyed at once so the table does not lay out stale children
                // when Reposition runs below.
                GameObject.DestroyImmediate(mRecords[i]);
            }
            mRecords.Clear();

            // 记录
            GameObject goParent = CommonUtils.GetGameObject(mActivityPlaneGameObject, "XinXi/Table");
            // The server list is read from last to first, so its final entry becomes the first
            // row. For example, records [A, B, C] appear as C, B, A.
            for (int i = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.Record.Count - 1; i >= 0; i--)
            {
                // Each record is turned into text first, and then a label prefab is made to show
                // it.
                GameObject recordPlane = InstanceHighQualityRecord(CovertHighQualityRecord(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.Record[i]));
                mRecords.Add(recordPlane);
                CommonUtils.AddChild(goParent, recordPlane);
            }
            // The new children are added before Reposition, so the UITable lays out the full list
            // at once.
            goParent.GetComponent<UITable>().Reposition();
        }
        /// <summary>
        /// 洗牌
        /// </summary>
        void WashCardOnClick(GameObject obj)
        {
            // Only sends the request. The client does not animate until the server answers and
            // WashCard is called.
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMagicBoxXiPai, null, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// Called when the server accepts a shuffle. It first rebinds Btn1 to the prize viewer,
        /// because the board now leaves the shuffle state.
        /// </summary>
        public void WashCard()
        {
            UIEventListener.Get(CommonUtils.GetGameObject(mActivityPlaneGameObject, "Btn1")).onClick = ViewAward;
            CommonUtils.SetLabelWithShadow(mActivityPlaneGameObject, "Btn1/Label", "Shadow", StrTable.getStr(101216, "Code.txt"));

            // The animation runs as a coroutine on the panel, so this returns before any card
            // moves.
            mActivityPlaneGameObject.GetComponent<EmptyMonoBehaviour>().StartCoroutine(_WashCard());
        }
        /// <summary>
        /// 浏览珍品
        /// </summary>
        void ViewAward(GameObject obj)
        {
            // Opens the prize viewer UI. The click argument is not used.
            UIModulesManager.GetSingleton().ViewMagicCardUI.Open();
        }
        /// <summary>
        /// 执行洗牌
        /// </summary>
        private IEnumerator _WashCard()
        {
            // Colliders are turned off so the player cannot click or press a card while the
            // shuffle is running. The loops assume exactly nine cards, as ResetRefresh creates.
            for (int i = 1; i <= 9; i++)
            {
                mCards[i - 1].mGameObject.GetComponent<BoxCollider>().enabled = false;
            }
            // The board waits only when at least one card was face up and is being flipped to its
            // back.
            bool needDelay = false;
            for (int i = 1; i <= 9; i++)
            {
                if (mCards[i - 1].isFront())
                {
                    // A one-second flip swaps the face at the halfway mark. The wait below then
                    // lets the flip finish before any card flies.
                    mCards[i - 1].Trun(1f);
                    needDelay = true;
                }
            }
            if (needDelay)
            {
                yield return new WaitForSecondsRealtime(1);
            }
            // Checked after the wait because Destory may have cleared the list while the coroutine
            // was paused.
            if (mCards.Count > 0)
            {
                for (int i = 1; i <= 9; i++)
                {
                    // Slot 5 is skipped because it is index 4, the anchor the other cards fly to
                    // and back from.
                    if (i != 5)
                    {
                        // Fly(1) reaches the fifth anchor after 0.5 seconds and is back home after
                        // 1 second.
                        mCards[i - 1].Fly(1);
                    }
                }
            }

            // This one-second wait matches the flight time, so the colliders come back only after
            // every card has landed.
            yield return new WaitForSecondsRealtime(1);
            if (mCards.Count > 0)
            {
                for (int i = 1; i <= 9; i++)
                {
                    mCards[i - 1].mGameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        /// <summary>
        /// Applies the server's answer to a take request. The prize mapping and costs are updated
        /// first, so the refreshed card and the cost label use the new values.
        /// </summary>
        public void GetPrize(NetProto.CCMsgMagicBoxGivePrizeInfo info)
        {
            ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.UpdateRealPrizeID(info);
            ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostRMB = info.CostRMB;
            ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsNum = info.CostGoodsNum;
            // The take cost may have changed, so the owned-item label is redrawn right away.
            RefreshCostGoodsNum();

            // A card that is already face up is not flipped again. RefreshGoods is called before
            // the flip so the face shows the prize the server just mapped to this slot.
            if (!mCards[info.Pos].isFront())
            {
                mCards[info.Pos].RefreshGoods();
                // Take(0.5) swaps the face at 0.25 seconds, runs TakeFinish at 0.375 seconds and
                // TakedWords at 0.5 seconds.
                mCards[info.Pos].Take(0.5F);
            }
            if (info.Record != null && info.Record.Count > 0)
            {
                GameObject goParent = CommonUtils.GetGameObject(mActivityPlaneGameObject, "XinXi/Table");
                // Only the first record in the reply is added. It goes to the front of mRecords,
                // so it shows as the newest row.
                GameObject recordPlane = InstanceHighQualityRecord(CovertHighQualityRecord(info.Record[0]));
                mRecords.Insert(0, recordPlane);
                // All children are detached and added back in mRecords order, because the table
                // lays out children in their sibling order.
                goParent.transform.DetachChildren();
                for (int i = 0; i < mRecords.Count; i++)
                {
                    CommonUtils.AddChild(goParent, mRecords[i]);
                }
                goParent.GetComponent<UITable>().Reposition();
            }
        }
        // 更新消耗品数量
        void RefreshCostGoodsNum()
        {
            // The count stays 0 when the cost item is not in the player's goods list.
            int CostGoodsNum = 0;
            MainPlayerGoodsInfo GoodsInfo = null;
            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsName, out GoodsInfo);
            if (GoodsInfo != null)
            {
                CostGoodsNum = GoodsInfo.mCount;
            }
            // "N0" adds group separators and drops decimals, so 12345 shows as "12,345" under an
            // English culture.
            CommonUtils.GetComponent<UILabel>(mActivityPlaneGameObject, "Count").text = string.Format(StrTable.getStr(101217, "Code.txt"), GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsName).mDisplayName, CostGoodsNum.ToString("N0"));
        }
        // 品质记录
        string CovertHighQualityRecord(NetProto.CCMsgMagicBoxPrizeRecord record)
        {
            // Builds the text for one record row from the player name and the prize name.
            string hqrStr = StrTable.getStr(101219, "Code.txt");
            uint quality = 0;
            string name = "";
            switch (record.type)
            {
                // Types 1 and 3 are goods. Their display name comes from the shared goods lookup,
                // which also fills the other out values.
                case 1:
                case 3:
                    {
                        string tmpCfgName = "";
                        string tmpIconName = "";
                        bool tmpSuiPianFlag = false;
                        CommonUtils.GetGoodsInfoCareHuoBi(record.goodsname, ref tmpCfgName, ref tmpIconName, ref quality, ref tmpSuiPianFlag, ref name);
                    }
                    break;
                // For type 2, goodsname holds a numeric hero ID, and the hero's name comes from
                // its config.
                case 2:
                    quality = 1;
                    name = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(Convert.ToUInt32(record.goodsname)).strName;
                    break;
                // Any other type leaves the name empty, so the row shows only the player name.
                default:
                    break;
            }
            string season = name;
            return string.Format(hqrStr, record.playername, season);
        }

        // 实例化品质记录
        GameObject InstanceHighQualityRecord(string value)
        {
            // Loads the label prefab and makes a copy each time. The caller must attach it to the
            // table and keep track of it.
            GameObject record = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefabCareLocal("Act_Magic_RecordLabel"));
            record.GetComponent<UILabel>().text = value;
            return record;
        }
        /// <summary>
        /// 销毁数据
        /// </summary>
        public void Destory()
        {
            // Releases everything the box created. Cards are destroyed through Card.Destory so
            // their particle renders are removed too.
            for (int i = 0; i < mRecords.Count; i++)
            {
                GameObject.DestroyImmediate(mRecords[i]);
            }
            mRecords.Clear();
            for (int i = 0; i < mCards.Count; i++)
            {
                mCards[i].Destory();
            }
            mCards.Clear();
        }
        /// <summary>
        /// 卡牌
        /// </summary>
        public class Card
        {
            /// <summary>
            /// Back-reference used to reach the slot anchors and the panel that runs this card's
            /// coroutines.
            /// </summary>
            MagicBox mMagicBox;
            /// <summary>
            /// 卡牌gameobject
            /// </summary>
            public GameObject mGameObject;
            /// <summary>
            /// Floor
            /// </summary>
            public UISprite mFloorSprite;
            /// <summary>
            /// 粒子
            /// </summary>
            UIParticle mParticle;
            /// <summary>
            /// 粒子弓
            /// </summary>
            UIParticle mParticleBow;
            /// <summary>
            /// 是否属于正面
            /// </summary>
            public bool isFront() { return null != mFloorSprite && mFloorSprite.spriteName.Equals("SYMH_kamian"); }
            /// <summary>
            /// 位置ID
            /// </summary>
            int mPosID = -1;
            /// <summary>
            ///  奖励ID
            /// </summary>
            int mPrizeID = -1;

            /// <summary>
            /// Prefab name used to make each card object.
            /// </summary>
            string mCardUIName = "Act_Card";

            /// <summary>
            /// Builds the card object, registers its click and press handlers, and sets which face
            /// to show from server state.
            /// </summary>
            public Card(MagicBox magicBox, int posID)
            {
                mMagicBox = magicBox;
                mGameObject = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mCardUIName));
                mPosID = posID;
                mFloorSprite = CommonUtils.GetComponent<UISprite>(mGameObject, "Floor");
                UIEventListener.Get(mGameObject).onClick = OnClick;
                UIEventListener.Get(mGameObject).onPress = OnPress;

                // Maps this slot to its current prize index. RefreshGoods does this again, because
                // a take can change the mapping.
                mPrizeID = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.GetRealPrizeID(mPosID);
                // && binds tighter than ||, so a card is face up during the shuffle state, or when
                // its slot is in CardPos and its prize state is 1.
                SetFrontGoods(1 == ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.XiPaiState || // 如果是洗牌状态下 那么都应该显示正面
                ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.CardPos.Find(x => x.CardPos == mPosID) != null &&
                1 == ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize[mPrizeID].state);
            }
            /// <summary>
            /// 刷新物品
            /// </summary>
            public void RefreshGoods()
            {
                // Looks up the prize again so a card shown after a take displays the prize the
                // server now maps to this slot.
                mPrizeID = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.GetRealPrizeID(mPosID);

                // mPrizeID is used directly as an index into prize, so GetRealPrizeID must return
                // a valid index.
                NetProto.CCMsgMagicBoxPrize data = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize[mPrizeID];
                switch (data.type)
                {
                    case 1:
                    case 3:
                        {   // 物品
                            string tmpCfgName = "";
                            string tmpIconName = "";
                            uint tmpQuality = 0;
                            bool tmpSuiPianFlag = false;
                            string tmpName = "";
                            CommonUtils.GetGoodsInfoCareHuoBi(data.goodsname, ref tmpCfgName, ref tmpIconName, ref tmpQuality, ref tmpSuiPianFlag, ref tmpName);
                            CommonUtils.SetGoodsQualityIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods"), data.goodsname);
                            CommonUtils.GetGameObject(mGameObject, "Goods/Icon").SetActive(true);
                            CommonUtils.GetGameObject(mGameObject, "Goods/Role").SetActive(false);
                            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods/Icon"), tmpCfgName, tmpIconName);
                            CommonUtils.GetGameObject(mGameObject, "Goods/SuiPianIcon").SetActive(false);
                            CommonUtils.UpdateSuiPianIcon(data.goodsname, CommonUtils.GetGameObject(mGameObject, "Goods/SuiPianIcon"), false);
                            CommonUtils.GetGameObject(mGameObject, "Goods/SanXingXiaoGuo").SetActive(false);
                            // The high-quality effect shows when data.quality is 2 or lower.
                            // Smaller numbers seem to mean higher quality here.
                            CommonUtils.GetGameObject(mGameObject, "Goods/GaoPingZhiZhuangBeiXiaoGuo").SetActive(data.quality <= 2);
                            CommonUtils.SetLabel(mGameObject, "Goods/Name", tmpName);
                            CommonUtils.SetLabel(mGameObject, "Goods/Count", "X" + data.count);
                            // Stars 1 to 5 show when data.star is at least their number. For
                            // example, star 3 shows stars 1, 2 and 3 and hides stars 4 and 5.
                            for (int i = 1; i <= 5; i++)
                            {
                                CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(data.star >= i);
                            }
                        }
                        break;
                    // Hero prizes show a big head portrait instead of an item icon, with the
                    // quality frame fixed at 1.
                    case 2:
                        {   // 武将
                            WuJiangPropertyCfg wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(Convert.ToUInt32(data.goodsname));
                            CommonUtils.SetGoodsQualityIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods"), 1u);
                            CommonUtils.GetGameObject(mGameObject, "Goods/Icon").SetActive(false);
                            CommonUtils.GetGameObject(mGameObject, "Goods/Role").SetActive(true);
                            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGameObject, "Goods/Role"), wujiangCfg.uBigHeadAtalsName, wujiangCfg.uBigHeadSpriteName);
                            CommonUtils.GetGameObject(mGameObject, "Goods/SuiPianIcon").SetActive(false);
                            CommonUtils.SetLabel(mGameObject, "Goods/Name", wujiangCfg.strName);
                            CommonUtils.SetLabel(mGameObject, "Goods/Count", "X" + data.count);
                            CommonUtils.GetGameObject(mGameObject, "Goods/GaoPingZhiZhuangBeiXiaoGuo").SetActive(false);
                            CommonUtils.GetGameObject(mGameObject, "Goods/SanXingXiaoGuo").SetActive(true);
                            // All star slots up to the hero view's upper limit are hidden first.
                            // Then only the count that fits this hero's star value is filled and
                            // shown.
                            for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewUpper(); i++)
                            {
                                CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(false);
                            }
                            for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewCount(data.star); i++)
                            {
                                WuJiangUpStarProperty.UpdateWuJiangStarIcon(data.star, i, CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).GetComponent<UISprite>());
                                CommonUtils.GetGameObject(mGameObject, string.Format("Goods/Star/{0}", i)).SetActive(true);
                            }
                        }
                        break;
                }

                // The "taken" mark follows the server state on every refresh, whichever prize type
                // was drawn.
                CommonUtils.GetGameObject(mGameObject, "Goods/Taked").SetActive(1 == data.state);
            }
            /// <summary>
            /// 设置是否显示正面
            /// </summary>
            void SetFrontGoods(bool active)
            {
                // The floor sprite name is the only record of which face is up. isFront reads it
                // back, so these two sprite names must stay in step with isFront.
                if (active)
                {
                    mFloorSprite.spriteName = "SYMH_kamian";
                    CommonUtils.GetGameObject(mGameObject, "Goods").SetActive(true);
                    // The goods are refreshed only when the card turns face up. A face-down card
                    // keeps its old goods, which are hidden.
                    RefreshGoods();
                }
                else
                {
                    mFloorSprite.spriteName = "SYMH_kabei";
                    CommonUtils.GetGameObject(mGameObject, "Goods").SetActive(false);
                }
            }
            public delegate void VoidHandle();
            /// <summary>
            /// 销毁
            /// </summary>
            public void Destory()
            {
                // Particle renders are removed before the card object is destroyed. The fields are
                // set to null, so calling this twice does nothing more.
                if (mParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mParticle);
                    mParticle = null;
                }
                if (mParticleBow != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mParticleBow);
                    mParticleBow = null;
                }
                if (null != mGameObject)
                {
                    GameObject.DestroyImmediate(mGameObject);
                    mGameObject = null;
                }
            }
            /// <summary>
            /// 翻转
            /// </summary>
            private IEnumerator Trun(Card card, float timeLong, VoidHandle endHandle = null, VoidHandle finalEndHandle = null)
            {
                // Any leftover rotation tween is destroyed first. Otherwise GetComponent would
                // find the old one, and two tweens could fight over the rotation.
                TweenRotation trAni = card.mGameObject.GetComponent<TweenRotation>();
                if (null != trAni)
                    GameObject.DestroyImmediate(trAni);
                // The first half turns the card from 0 to 90 degrees, where it is edge-on, so the
                // face can be swapped without being seen.
                trAni = card.mGameObject.AddComponent<TweenRotation>();
                trAni.duration = timeLong * 0.5F;				// 过渡时间
                trAni.from = new Vector3(0f, 0f, 0f);		// 从
                trAni.to = new Vector3(0f, 90f, 0f);			// 到

                // This wait matches the tween duration. For example, Trun(1) waits 0.5 seconds
                // before swapping the face.
                yield return new WaitForSecondsRealtime(timeLong * 0.5f);

                // Checked after every wait, because Destory sets mGameObject to null while the
                // coroutine is paused.
                if (card != null && null != card.mGameObject)
                {
                    // The face swaps to the opposite side using the sprite name, so each call
                    // turns the card over once.
                    if (!isFront())
                    {
                        mFloorSprite.spriteName = "SYMH_kamian";
                        CommonUtils.GetGameObject(card.mGameObject, "Goods").SetActive(true);
                    }
                    else
                    {
                        mFloorSprite.spriteName = "SYMH_kabei";
                        CommonUtils.GetGameObject(card.mGameObject, "Goods").SetActive(false);
                    }
                    // The forward tween is replaced by a 90 to 0 degree tween, which completes the
                    // turn over the remaining half.
                    TweenRotation trAni_back = card.mGameObject.GetComponent<TweenRotation>();
                    if (null != trAni_back)
                        GameObject.DestroyImmediate(trAni_back);
                    trAni_back = card.mGameObject.AddComponent<TweenRotation>();
                    trAni_back.duration = timeLong * 0.5F;			// 过渡时间
                    trAni_back.from = new Vector3(0f, 90f, 0f);	// 从
                    trAni_back.to = new Vector3(0f, 0f, 0f);		// 到

                    yield return new WaitForSecondsRealtime(timeLong * 0.25f);
                    // endHandle runs at the three-quarter point, while the card is still turning
                    // back. Take uses it to show the prize effects.
                    if (endHandle != null) { endHandle(); }
                    yield return new WaitForSecondsRealtime(timeLong * 0.25f);

                    // The finished tween is removed so a later flip or Fly starts without it.
                    if (card != null && null != card.mGameObject)
                    {
                        TweenRotation trAni_back_end = card.mGameObject.GetComponent<TweenRotation>();
                        if (null != trAni_back_end)
                            GameObject.DestroyImmediate(trAni_back_end);
                    }
                }

                if (card != null && null != card.mGameObject)
                {
                    // The rotation is set exactly to zero so the flip leaves no small leftover
                    // angle. finalEndHandle runs only while the object still exists.
                    card.mGameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    if (finalEndHandle != null) { finalEndHandle(); }
                }
            }
            /// <summary>
            /// 飞行
            /// </summary>
            private IEnumerator Fly(Card card, float timeLong)
            {
                // Any leftover transform tween is removed first, for the same reason as in the
                // flip.
                TweenTransform ttAni = card.mGameObject.GetComponent<TweenTransform>();
                if (null != ttAni)
                    GameObject.DestroyImmediate(ttAni);
                ttAni = card.mGameObject.AddComponent<TweenTransform>();
                ttAni.duration = timeLong * 0.5F;						// 过渡时间
                // The outward leg starts from this card's own anchor and ends at the fifth anchor,
                // index 4.
                ttAni.from = card.mMagicBox.mCardPos[mPosID].transform;	// 从
                ttAni.to = card.mMagicBox.mCardPos[4].transform;		// 到

                // Waits the first half of the duration. For example, Fly(1) arrives at the fifth
                // anchor after 0.5 seconds.
                yield return new WaitForSecondsRealtime(timeLong * 0.5f);

                // The return leg runs only while the card object still exists.
                if (card != null && null != card.mGameObject)
                {
                    TweenTransform ttAni_end = card.mGameObject.GetComponent<TweenTransform>();
                    if (null != ttAni_end)
                        GameObject.DestroyImmediate(ttAni_end);
                    ttAni_end = card.mGameObject.AddComponent<TweenTransform>();
                    ttAni_end.duration = timeLong * 0.5F;										// 过渡时间
                    ttAni_end.from = card.mMagicBox.mCardPos[4].transform;	// 从
                    ttAni_end.to = card.mMagicBox.mCardPos[mPosID].transform;	// 到
                    // Waits for the return leg to finish before the tween is removed.
                    yield return new WaitForSecondsRealtime(timeLong * 0.5f);

                    if (card != null && null != card.mGameObject)
                    {
                        TweenTransform tt_tr_end = card.mGameObject.GetComponent<TweenTransform>();
                        if (null != tt_tr_end)
                            GameObject.DestroyImmediate(tt_tr_end);
                    }
                }

                if (card != null && null != card.mGameObject)
                {
                    // Snaps the card to its anchor's local position, so it ends exactly in its
                    // slot whatever the tween left.
                    card.mGameObject.transform.localPosition = card.mMagicBox.mCardPos[mPosID].transform.localPosition;
                }
            }
            /// <summary>
            /// 翻转
            /// </summary>
            public void Trun(float timeLong)
            {
                // Runs on the panel's EmptyMonoBehaviour, so the panel object must have one.
                mMagicBox.mActivityPlaneGameObject.GetComponent<EmptyMonoBehaviour>().StartCoroutine(Trun(this, timeLong));
            }
            /// <summary>
            /// 飞行
            /// </summary>
            public void Fly(float timeLong)
            {
                // Runs on the same panel behaviour as Trun, so a flip and a flight can overlap on
                // one card.
                mMagicBox.mActivityPlaneGameObject.GetComponent<EmptyMonoBehaviour>().StartCoroutine(Fly(this, timeLong));
            }
            public void OnClick(GameObject obj)
            {
                // Only face-down cards can be taken. Clicks on face-up cards do nothing.
                if (!isFront())
                {
                    string msg = StrTable.getStr(101212, "Code.txt");
                    string msg2 = StrTable.getStr(101213, "Code.txt");
                    // The player's stock of the cost item, read the same way as in
                    // RefreshCostGoodsNum. It is 0 when the item is missing.
                    int CostGoodsNum = 0;
                    MainPlayerGoodsInfo GoodsInfo = null;
                    PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsName, out GoodsInfo);
                    if (GoodsInfo != null)
                    {
                        CostGoodsNum = GoodsInfo.mCount;
                    }
                    string GoodsDisplayName = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsName).mDisplayName;
                    // When the player holds enough of the cost item, the first message names only
                    // the item cost. Otherwise the second message also names the RMB cost.
                    bool enoughCostGoods = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsNum <= CostGoodsNum;
                    MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                        enoughCostGoods ? string.Format(msg, ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsNum, GoodsDisplayName) :
                        string.Format(msg2, ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostGoodsNum, GoodsDisplayName, ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostRMB, StrTable.getStr(100076, "Code.txt")),
                        "",
                        StrTable.getStr(100176, "Code.txt"),
                        StrTable.getStr(100096, "Code.txt"),
                        delegate(UI2DBase self)
                        {
                            // MsgBox.ShowTwoButton 确定回调 dat_id=100176
                            if (!enoughCostGoods && PlayState.mainPlayer.Attribute.mCurRMB < ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostRMB)
                            {
                                // RMB is checked only when the items are short. On a shortage the
                                // dialog stays open.
                                CommonUtils.RMBLackMsg(ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mTakeCardCostRMB);
                                return;
                            }
                            // Only the slot ID is sent. The server answers with the prize, which
                            // GetPrize applies.
                            NetProto.CCMsgRequestMagicBoxGivePrize tmp = new NetProto.CCMsgRequestMagicBoxGivePrize();
                            tmp.Pos = mPosID;
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestMagicBoxGivePrize, tmp, ENetSession.ENS_C2S);
                            MsgBox.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            // MsgBox.ShowTwoButton 取消回调 dat_id=100096
                            MsgBox.GetSingleton().Hide(self);
                        },
                        (UI2DBase self) =>
                        {
                            // MsgBox.ShowTwoButton 关闭回调
                            MsgBox.GetSingleton().Hide(self);
                        },
                        null,
                        false,
                        UI2DBase.DepthLevel.Level_1000,
                        NGUIText.Alignment.Left,
                        "");
                }
            }
            /// <summary>
            /// 按下，或者离开
            /// </summary>
            public void OnPress(GameObject obj, bool state)
            {
                // Tooltips are shown only for face-up cards. Releasing the press hides both kinds.
                if (isFront())
                {
                    if (!state)
                    {
                        UIModulesManager.GetSingleton().WuPingTooltip.Hide();
                        UIModulesManager.GetSingleton().CommonTooltip.Hide();
                        return;
                    }

                    // Uses the prize index from the last refresh or from construction.
                    NetProto.CCMsgMagicBoxPrize data = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize[mPrizeID];
                    // Type 2 shows the hero name and type 3 shows the item tooltip at the pointer.
                    // Type 1 shows no tooltip.
                    switch (data.type)
                    {
                        case 2:
                            {   //武将
                                WuJiangPropertyCfg templeCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(System.Convert.ToUInt32(data.goodsname));
                                UIModulesManager.GetSingleton().CommonTooltip.Show(templeCfg.strName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            }
                            break;
                        case 3:
                            {    // 武器或装备
                                UIModulesManager.GetSingleton().WuPingTooltip.Show(data.goodsname, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                            }
                            break;
                    }
                }
            }
            /// <summary>
            /// 领取完成
            /// </summary>
            void TakeFinish()
            {
                // Runs partway through the take flip. The prize effects and messages fire while
                // the card is still turning back.
                NetProto.CCMsgMagicBoxPrize data = ActivityPropertyMgr.GetSingleton().mMagicBoxInfo.mCCMsgMagicBoxInfo.prize[mPrizeID];
                switch (data.type)
                {
                    case 1:
                    case 3:
                        {    // 武器或装备
                            // The particle level comes from the goods lookup's quality and not
                            // from data.quality. It is set only when data.quality is 1.
                            if (1 == data.quality)
                            {
                                string tmpCfgName = "";
                                string tmpIconName = "";
                                uint tmpQuality = 0;
                                bool tmpSuiPianFlag = false;
                                string tmpName = "";
                                CommonUtils.GetGoodsInfoCareHuoBi(data.goodsname, ref tmpCfgName, ref tmpIconName, ref tmpQuality, ref tmpSuiPianFlag, ref tmpName);
                                SetTakeHigtQualityEffect((int)tmpQuality);
                            }
                            // The short "got item" message is posted for every goods prize,
                            // whatever its quality.
                            Event showMsg = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            showMsg.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(data.goodsname, data.count));
                            EventManager.GetSingleton().PostEvent(showMsg);
                        }
                        break;
                    case 2:
                        {   // 武将
                            // The hero ID and count are captured so the finish callback can build
                            // its message after the view closes.
                            var msg = new { wuJiangID = Convert.ToInt32(data.goodsname), count = data.count };

                            // The hero is read from the player's own data, so the player must
                            // already own it when this runs.
                            WuJiangInfo hero = PlayState.mainPlayer.GetWuJiangDataByID(Convert.ToInt32(data.goodsname));
                            Event eve = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
                            eve.AddParam("Type", 1);					    // 英雄的获得方式
                            eve.AddParam("DisPlayName", hero.WuJiangCfg.strName);		// 设置英雄名字
                            eve.AddParam("ModeName", hero.WuJiangCfg.strModel);		// 设置模型
                            eve.AddParam("StarCount", data.star);           // 设置星级
                            eve.AddParam("WuJiangCfg", hero.WuJiangCfg);              // 设置当前武将配置
                            eve.AddParam("HeroDingWei", hero.WuJiangCfg.mDingWeiDesc);		// 武将定位
                            eve.AddParam("HeroDesc", hero.WuJiangCfg.mLifeDesc);		// 武将描述 
                            // Passed as HandleFinish, so the short message appears only after the
                            // hero view closes, not alongside it.
                            GetSpecialGoodsViewSystem.VoidDelegate delegateHandle = delegate()
                            {
                                Event showMsg = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                showMsg.AddParam("MSG", CommonUtils.GetWuJiangColorText(PlayState.mainPlayer.GetWuJiangDataByID(msg.wuJiangID), msg.count));
                                EventManager.GetSingleton().PostEvent(showMsg);
                            };
                            eve.AddParam("HandleFinish", delegateHandle);
                            EventManager.GetSingleton().PostEvent(eve);
                        }
                        break;
                }
            }
            /// <summary>
            /// 领取完成飞字
            /// </summary>
            void TakedWords()
            {
                // Shows the "taken" mark with a scale punch at the end of the take flip.
                CommonUtils.GetGameObject(mGameObject, "Goods/Taked").SetActive(true);
                CommonUtils.GetGameObject(mGameObject, "Goods/Taked").transform.localScale = new Vector3(3, 3, 3);
                // Each call adds a new TweenScale to the mark without removing an earlier one.
                TweenScale ts = CommonUtils.GetGameObject(mGameObject, "Goods/Taked").AddComponent<TweenScale>();
                ts.duration = 0.35f;
                ts.from = new Vector3(3, 3, 3);
                ts.to = Vector3.one;
                // A two-key curve that shapes the 3x to 1x scale-down over 0.35 seconds.
                Keyframe[] ks = new Keyframe[2];
                ks[0] = new Keyframe(0.29859948f, 0.0014668241f, 1.721312f, 1.721312f);
                ks[1] = new Keyframe(1.0f, 1.0f, -1.3992105f, -1.3992105f);
                ts.animationCurve = new AnimationCurve(ks);
            }
            /// <summary>
            /// 领取
            /// </summary>
            public void Take(float timeLong)
            {
                // Take is a flip whose two callbacks are TakeFinish at the three-quarter point and
                // TakedWords at the end.
                mMagicBox.mActivityPlaneGameObject.GetComponent<EmptyMonoBehaviour>().StartCoroutine(Trun(this, timeLong, TakeFinish, TakedWords));
            }
            /// <summary>
            /// 设置品质类型
            /// </summary>
            void SetTakeHigtQualityEffect(int level)
            {
                // Effects from an earlier take are removed before new ones are made, so no
                // particle render is left behind.
                if (mParticle != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mParticle);
                    mParticle = null;
                }
                if (mParticleBow != null)
                {
                    Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mParticleBow);
                    mParticleBow = null;
                }
                // Levels 1 to 5 each choose a looping effect and a one-shot effect in their own
                // color. Any other level leaves both fields null.
                if (level == 1)
                {   // 白
                    mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_baise_xunhuan", 64, 5, 0, 1);
                    mParticleBow = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_baise", 64, 5, 0, 0);
                }
                else if (level == 2)
                {   // 绿
                    mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_lvse_xunhuan", 64, 5, 0, 1);
                    mParticleBow = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_lvse", 64, 5, 0, 0);
                }
                else if (level == 3)
                {   // 蓝
                    mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_lanse_xunhuan", 64, 5, 0, 1);
                    mParticleBow = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_lanse", 64, 5, 0, 0);
                }
                else if (level == 4)
                {   // 紫
                    mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_zise_xunhuan", 64, 5, 0, 1);
                    mParticleBow = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_zise", 64, 5, 0, 0);
                }
                else if (level == 5)
                {   // 金
                    mParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_jinse_xunhuan", 64, 5, 0, 1);
                    mParticleBow = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_jiban_xilian_jinse", 64, 5, 0, 0);
                }
                // A texture is assigned only when an effect was created, so an out-of-range level
                // leaves the textures as they were.
                if (mParticle != null)
                {
                    CommonUtils.GetComponent<UITexture>(mGameObject, "Goods/Particle").mainTexture = mParticle.renderTexture;
                }
                if (mParticleBow != null)
                {
                    CommonUtils.GetComponent<UITexture>(mGameObject, "Goods/ParticleBow").mainTexture = mParticleBow.renderTexture;
                }
                // Only levels 5 and 4 play a sound. Lower levels are silent.
                if (5 == level)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("Other/FettersTalent_Orange");
                }
                else if (4 == level)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("Other/FettersTalent_Purple");
                }
            }
        }
    }
}
