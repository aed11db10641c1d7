/*
 * Shows three buff choices for one level and sends the player's pick, or a request for a new roll,
 * to the server as NET_C2SMsgActProto. Open reads the level's player data from ShiLianMainUI, and
 * when its buff_id_list is empty it asks for a roll instead of drawing slots. Replies arrive as
 * EN_Battle_ActProto, which is registered in Init rather than Open. OnEvent therefore keeps the
 * shared player data current even while the window is closed, and redraws the slots and the cost
 * only while it is open. Confirming an item turns on its Selected child, and CloseOnClick reads
 * that marker back to send select_id before closing.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ShiLianQiFuUI : BaseUI
    {
        private string mName = "ShiLianQiFu";
        private string mClose = "GuanBi";
        /// <summary>
        /// Format pattern for a slot root, where {0} takes 1 to 3, so slot 2 becomes Fu2. The
        /// patterns below build child paths under that root the same way.
        /// </summary>
        private string mItem = "Fu{0}";
        private string mItemName = "Fu{0}/Name";
        private string mItemIcon = "Fu{0}/Icon";
        private string mItemDes = "Fu{0}/MiaoShu";
        private string mItemSelected = "Fu{0}/Selected";
        private string mTuiJianIcon = "TuiJianIcon";
        private string mTuiJianName = "TuiJianName";
        private string mRefreshBtn = "ShuaXing";
        private string mRefreshBtnCostValue = "ShuaXing/Count";
        /// <summary>
        /// Created in Open and set to null in Close, so it exists only while the window is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Level config looked up from the index passed to Open; its id keys every
            /// GetLevelPlayerData lookup in this class.
            /// </summary>
            public ShiLianLevelCfg mLevelCfg;

            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }

        private void RegistNonPersistenEvent()
        {

        }

        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }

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
        /// Calls made while the window is already open are ignored, so the first levelIndex stays
        /// until Close.
        /// </summary>
        public void Open(int levelIndex)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mLevelCfg = Singleton<ShiLianLevelCfgMgr>.GetSingleton().GetShiLianLevelCfg(levelIndex);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mClose), 1, new UIEventListener.VoidDelegate[] { CloseOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mRefreshBtn), 9, new UIEventListener.VoidDelegate[] { RefreshOnClick }, null, null, false);

            // The recommended buff comes from the level config's mTuiJianBuffID, not from the
            // three rolled buffs.
            ShiLianAddBuffCfg tuiJianBuffCfg = Singleton<ShiLianAddBuffCfgMgr>.GetSingleton().GetCfg(mNonPersistenLogicMember.mLevelCfg.mTuiJianBuffID);

            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mTuiJianIcon),
                tuiJianBuffCfg.mIconAtlas,
                tuiJianBuffCfg.mIconSprite);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mTuiJianName).text = tuiJianBuffCfg.mName;
            // With no stored buffs there is nothing to draw, so SycInfo requests a roll and
            // OnEvent fills the slots when the reply comes. Otherwise the cost label and all three
            // slots are drawn from the stored data right away.
            if (ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id).buff_id_list.Count == 0)
            {
                SycInfo();
            }
            else
            {
                RefreshRefreshBtn();
                RefreshItem();
            }

            mUI2DBase.Show("");

            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                // Posted after the state is set to close and the UI is destroyed, so listeners see
                // this module already closed.
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_SHILIANQIFU_CLOSE));

                ClosePost("");
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_Battle_ActProto)
            {
                MsgActProtos info = evt.GetParam("info") as MsgActProtos;
                // Only AT_SHI_LIAN replies that carry a shi_lian_buff block are handled. The level
                // comes from the message, so the data written may belong to a level other than the
                // open one.
                if (info.act_type == eActType.AT_SHI_LIAN && info.shi_lian.shi_lian_buff != null)
                {
                    MsgShiLianLevelPlayerData shiLianLevelPlayerData = ShiLianMainUI.GetLevelPlayerData(info.shi_lian.level_id);
                    shiLianLevelPlayerData.buff_select_times = info.shi_lian.shi_lian_buff.times;
                    shiLianLevelPlayerData.buff_id = info.shi_lian.shi_lian_buff.select_id;
                    // The offered list is replaced rather than appended to, so it always mirrors
                    // the latest reply.
                    shiLianLevelPlayerData.buff_id_list.Clear();
                    for (int i = 0; i < info.shi_lian.shi_lian_buff.buff_id.Count; ++i)
                    {
                        shiLianLevelPlayerData.buff_id_list.Add(info.shi_lian.shi_lian_buff.buff_id[i]);
                    }

                    // When the window is closed, mUI2DBase is null, so only the data is updated.
                    if (mState == UIModulesState.open)
                    {
                        RefreshRefreshBtn();
                        RefreshItem();
                    }
                }
            }
            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Called by the close button and by ItemOnClick's confirm callback, which passes a null
        /// obj. It takes the first slot from 1 to 3 whose Selected child is active. For example,
        /// with Fu2/Selected active, selectFu is 2 and buff_id_list[1] is sent as select_id. With
        /// no active marker nothing is sent. The window closes in every case.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            MsgShiLianLevelPlayerData shiLianLevelPlayerData = ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id);
            if (shiLianLevelPlayerData.buff_id_list.Count > 0)
            {
                int selectFu = 0;
                for (int i = 1; i <= 3; ++i)
                {
                    if (CommonUtils.GetGameObject(mUI2DBase, string.Format(mItemSelected, i)).activeSelf)
                    {
                        selectFu = i;
                        break;
                    }
                }

                if (selectFu > 0)
                {
                    // Stored locally before sending, so the data shows the pick at once; the
                    // server's reply overwrites it later in OnEvent.
                    shiLianLevelPlayerData.buff_id = shiLianLevelPlayerData.buff_id_list[selectFu - 1];

                    MsgActProtos msgActProtos = new MsgActProtos();
                    msgActProtos.act_type = eActType.AT_SHI_LIAN;
                    msgActProtos.shi_lian = new MsgShiLianClientProto();
                    msgActProtos.shi_lian.level_id = mNonPersistenLogicMember.mLevelCfg.id;
                    msgActProtos.shi_lian.shi_lian_buff = new MsgShiLianSelectBuff();
                    msgActProtos.shi_lian.shi_lian_buff.select_id = shiLianLevelPlayerData.buff_id_list[selectFu - 1];
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
                }
            }
            Close();
        }

        /// <summary>
        /// Requests a new roll by sending the level id with times set one above the stored
        /// buff_select_times and no select_id. For example, stored times 2 sends 3. The reply is
        /// handled in OnEvent.
        /// </summary>
        private void SycInfo()
        {
            MsgShiLianLevelPlayerData shiLianLevelPlayerData = ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id);
            MsgActProtos msgActProtos = new MsgActProtos();
            msgActProtos.act_type = eActType.AT_SHI_LIAN;
            msgActProtos.shi_lian = new MsgShiLianClientProto();
            msgActProtos.shi_lian.level_id = mNonPersistenLogicMember.mLevelCfg.id;
            msgActProtos.shi_lian.shi_lian_buff = new MsgShiLianSelectBuff();
            msgActProtos.shi_lian.shi_lian_buff.times = shiLianLevelPlayerData.buff_select_times + 1;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msgActProtos, ENetSession.ENS_C2S);
        }

        private void RefreshItem()
        {
            for (int i = 1; i <= 3; ++i)
            {
                RefreshItem(i);
            }
        }

        /// <summary>
        /// Fills slot index (1 to 3) from buff_id_list[index - 1], so the list needs at least index
        /// entries. The slot button is bound again on every redraw. The Selected marker shows only
        /// on the slot whose config mID equals the stored buff_id.
        /// </summary>
        private void RefreshItem(int index)
        {
            MsgShiLianLevelPlayerData shiLianLevelPlayerData = ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id);
            ShiLianAddBuffCfg addBuffCfg = Singleton<ShiLianAddBuffCfgMgr>.GetSingleton().GetCfg(shiLianLevelPlayerData.buff_id_list[index - 1]);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mItemName, index)).text = addBuffCfg.mName;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mItemDes, index)).text = addBuffCfg.mDescribe;
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,
            CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mItemIcon, index)),
                addBuffCfg.mIconAtlas,
                addBuffCfg.mIconSprite);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mItem, index)), 0, new UIEventListener.VoidDelegate[] { ItemOnClick }, null, null, false);
            CommonUtils.GetGameObject(mUI2DBase, string.Format(mItemSelected, index)).SetActive(addBuffCfg.mID == shiLianLevelPlayerData.buff_id);
        }

        /// <summary>
        /// Does nothing once any slot shows its Selected marker, so a choice can't be changed in
        /// this window. Otherwise a two-button box asks the player to confirm before the pick is
        /// recorded.
        /// </summary>
        private void ItemOnClick(GameObject obj)
        {
            int selectFu = 0;
            for (int i = 1; i <= 3; ++i)
            {
                if (CommonUtils.GetGameObject(mUI2DBase, string.Format(mItemSelected, i)).activeSelf)
                {
                    selectFu = i;
                    break;
                }
            }

            if (selectFu > 0)
            {
                return;
            }

            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), StrTable.getStr(100992),
                "",
                StrTable.getStr(100096), StrTable.getStr(100176), (UI2DBase self) =>
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, (UI2DBase self) =>
                {
                    for (int i = 1; i <= 3; ++i)
                    {
                        CommonUtils.GetGameObject(mUI2DBase, string.Format(mItemSelected, i)).SetActive(false);
                    }

                    // obj is the clicked Fu slot root captured by the lambda, so this is the same
                    // Selected child that RefreshItem toggles. CloseOnClick then finds it and
                    // sends that slot's id.
                    CommonUtils.GetGameObject(obj, "Selected").SetActive(true);

                    Singleton<MsgBox>.GetSingleton().Hide(self);
                    CloseOnClick(null);
                }, (UI2DBase self) => { Singleton<MsgBox>.GetSingleton().Hide(self); });
        }

        /// <summary>
        /// The cost index is buff_select_times clamped into mQiFuCostZS. With three costs, times 0
        /// shows the first cost, and times 5 gives min(5, 2) = 2 and shows the last. Max keeps the
        /// index at 0 or above.
        /// </summary>
        private void RefreshRefreshBtn()
        {
            int qiFuCostIndex = Mathf.Min(ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id).buff_select_times, Singleton<ShiLianCfg>.GetSingleton().mQiFuCostZS.Count - 1);
            qiFuCostIndex = Mathf.Max(qiFuCostIndex, 0);
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mRefreshBtnCostValue).text = Singleton<ShiLianCfg>.GetSingleton().mQiFuCostZS[qiFuCostIndex].ToString();
        }

        /// <summary>
        /// Does nothing until a roll exists. The cost is parsed back from the label written by
        /// RefreshRefreshBtn, so that label must hold a plain integer.
        /// </summary>
        private void RefreshOnClick(GameObject obj)
        {
            if (ShiLianMainUI.GetLevelPlayerData(mNonPersistenLogicMember.mLevelCfg.id).buff_id_list.Count == 0)
            {
                return;
            }

            int needRMB = Convert.ToInt32(CommonUtils.GetComponent<UILabel>(mUI2DBase, mRefreshBtnCostValue).text);

            // When mCurRMB is short but GetAllRMB covers the cost, the request goes ahead. If
            // CurUsRDTips is on, a box first shows the cost and the shortfall; for example, cost
            // 50 with current 30 and total 80 shows 20.
            if (PlayState.mainPlayer.Attribute.mCurRMB < needRMB && PlayState.mainPlayer.Attribute.GetAllRMB() >= needRMB)
            {
                if (PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), needRMB, needRMB - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096), StrTable.getStr(100176),
                        (UI2DBase self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (UI2DBase self) =>
                        {
                            this.SycInfo();
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (UI2DBase self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, (UI2DBase self) =>
                        {
                            // The fourth callback flips CurUsRDTips, which decides whether this
                            // box appears on later refreshes.
                            PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                        }, true, null);
                }
                else
                {
                    this.SycInfo();
                }
            }
            else if (PlayState.mainPlayer.Attribute.GetAllRMB() < needRMB)
            {
                // When even the total is below the cost, only the shortage message is shown and no
                // request is sent.
                CommonUtils.RMBLackMsg(needRMB, UI2DBase.DepthLevel.Level_1900);
            }
            else
            {
                // The current balance covers the cost, so the request is sent without a prompt.
                this.SycInfo();
            }
        }
    }
}
