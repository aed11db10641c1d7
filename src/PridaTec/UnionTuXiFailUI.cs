/*
 * Shows a panel that offers to buy a win in the ore war (BUY_WIN) or to leave. Open takes the
 * server's MsgWaKuangData, builds the 2D UI, binds the TuiChu and MaiTong buttons, and works out
 * the MaiTong cost from WarOfOreCfg and info.call_help_count. Init and UnInit create and clear the
 * event receiver once. Each Open creates a fresh NonPersistenLogicMember and Close discards it, so
 * the per-open state exists only while the panel is open. TuiChu sends BUY_WIN with value 0 and
 * closes this panel and UnionKDChangJingUI. MaiTong checks the remaining count and currency, then
 * sends BUY_WIN with value 1, asks for confirmation first, or offers the pay screen.
 */
using NetProto;
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Init must run before Open. Open and Close switch mState between open and close, and each one
    /// returns early when the state already matches, so a repeated call does nothing.
    /// </summary>
    public class UnionTuXiFailUI : BaseUI
    {
        // 两个成员结构体：非持久化成员(每次打开界面都需要创建)和持久化成员(永远存在)。

        //   每次打开界面需要做的工作都在一个需要创建的结构体内做，这样做有两个好处：
        //   1）检视可能变量定义和初始化工作都是写在一个地方；
        //   2）可以直接通过创建结构体和销毁结构体方式简易实现打开界面的工作。
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Set from Open's argument. MaiTongOnClick reads buy_win_count from it to decide
            /// whether any buys remain.
            /// </summary>
            public MsgWaKuangData mInfo;
            /// <summary>
            /// Holds the cost already truncated to an int value. MaiTongOnClick compares it with
            /// mCurRMB and GetAllRMB.
            /// </summary>
            public float mMaiTongXiaoHao;

            public void Destory()
            {
            }
        }
        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// Created in each Open and set to null in Close, so it is null whenever the panel is not
        /// open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its handler. The register methods are empty, so nothing
        /// subscribes it to events yet.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// Prefab name passed to Create2DUI. The path strings below name child transforms under
        /// that prefab's root.
        /// </summary>
        private string mUIName = "UnionTuXiFail";
        private string mTuiChu = "Center/TuiChu";
        private string mMaiTong = "Center/MaiTong";

        string mShengYuCount = "Center/MaiTong/ShengYuCiShu";
        string mMaiTongNumber = "Center/MaiTong/Number";
        

        #region Regist-·§-UnRegist

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        #endregion

        #region IWindow 实现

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

        public void Open(NetProto.MsgWaKuangData info)
        {
            // A second Open while open returns before rebuilding the UI, so the first info and
            // cost stay in place.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // The UI must exist before the bindings and labels below, because every transform
            // lookup starts from mUI2DBase.GameObject.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTuiChu).gameObject, UIEventType.Click, TuiChuOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMaiTong).gameObject, UIEventType.Click, MaiTongOnClick);
            mNonPersistenLogicMember.mInfo = info;

            // Cost = HuiLuJiChuZhi + PingJunShouWeiHuJiaoCiShu × the value looked up for
            // call_help_count. For example, base 50, step 10 and value 3 give 50 + 10 × 3 = 80.
            int hJZYbyCiShu = Singleton<WarOfOreCfg>.GetSingleton().GetHJZYbyCiShu((int)info.call_help_count);
            float maitongNumber = Singleton<WarOfOreCfg>.GetSingleton().HuiLuJiChuZhi + Singleton<WarOfOreCfg>.GetSingleton().PingJunShouWeiHuJiaoCiShu * hJZYbyCiShu;
            // Casting to int drops the fraction, for example 80.7 becomes 80. The label shows the
            // same truncated number, so the shown cost matches the cost that is checked.
            mNonPersistenLogicMember.mMaiTongXiaoHao = (int)maitongNumber;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMaiTongNumber).text = ((int)maitongNumber).ToString();
            mUI2DBase.Show();
            mState = UIModulesState.open;

            // Remaining buys = HuiLuMaxCout − buy_win_count. With max 3 and 1 used the label reads
            // "2/3" under the first color tag. With 3 used it reads "0/3" under the second tag.
            // The number shown can go negative if buy_win_count exceeds the max.
            if (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - info.buy_win_count > 0)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuCount).text = "[" + "00FF00" + "FF]" + (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - info.buy_win_count).ToString() + "/" + Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout.ToString();
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mShengYuCount).text = "[" + "FF0000" + "FF]" + (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout - info.buy_win_count).ToString() + "/" + Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout.ToString();
            }
            RegistNonPersistenEvent();

        }

        /// <summary>
        /// Tears down in reverse order of Open: events, then per-open data, then the UI object.
        /// Nothing happens unless the state is open.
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
        /// The switch has no cases, so every event falls through and the method returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {

            }
            return false;
        }

        public override void Update(float deltaTime)
        {
        }
        //回去
        private void TuiChuOnClick(GameObject obj)
        {
            // Sends the same BUY_WIN sub-proto that MaiTong sends, but with value 0 instead of 1,
            // then closes this panel and the UnionKDChangJingUI module.
            MsgActProtos req = new MsgActProtos();
            req.act_type = eActType.AT_WAR_OF_ORE;
            req.war_of_ore = new MsgWarOfOreProto();
            req.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.BUY_WIN;
            MsgInt mInt = new MsgInt();
            mInt.value = 0;
            req.war_of_ore.intv = mInt;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDChangJingUI>().Close();
        }
        //买通
        private void MaiTongOnClick(GameObject obj)
        {
            // Continues only while buys remain, meaning HuiLuMaxCout is greater than
            // buy_win_count. Otherwise it posts a short prompt using string 101106.
            if (Singleton<WarOfOreCfg>.GetSingleton().HuiLuMaxCout > mNonPersistenLogicMember.mInfo.buy_win_count)
            {
                // Checks the combined total from GetAllRMB first. If even that is short, the else
                // branch offers the pay screen instead.
                if (PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mMaiTongXiaoHao)
                {
                    //钱不够但是数量够.并且功能说明没被取消
                    if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mMaiTongXiaoHao && PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mMaiTongXiaoHao && PlayState.mainPlayer.mCompleteMember.CurUsRDTips == true)
                    {
                        // Runs when mCurRMB alone is below the cost, GetAllRMB covers it, and
                        // CurUsRDTips is set. The box shows the cost and the shortfall, for
                        // example 80 − 50 = 30. Only the second callback sends BUY_WIN, and the
                        // return stops the direct send below.
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), (int)mNonPersistenLogicMember.mMaiTongXiaoHao, (int)mNonPersistenLogicMember.mMaiTongXiaoHao - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096), StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {
                                MsgActProtos buyReq = new MsgActProtos();
                                buyReq.act_type = eActType.AT_WAR_OF_ORE;
                                buyReq.war_of_ore = new MsgWarOfOreProto();
                                buyReq.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.BUY_WIN;
                                MsgInt buyInt = new MsgInt();
                                buyInt.value = 1;
                                buyReq.war_of_ore.intv = buyInt;
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, buyReq, ENetSession.ENS_C2S);
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {//取消标签功能说明
                                // The fourth callback flips CurUsRDTips. Once the flag is false,
                                // later clicks skip this box and send the request directly.
                                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                            }, true, null, true);
                        return;
                    }
                    // Reached when mCurRMB covers the cost, or when the tip flag is off. Sends
                    // BUY_WIN with value 1 without confirmation.
                    MsgActProtos req = new MsgActProtos();
                    req.act_type = eActType.AT_WAR_OF_ORE;
                    req.war_of_ore = new MsgWarOfOreProto();
                    req.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.BUY_WIN;
                    MsgInt mInt = new MsgInt();
                    mInt.value = 1;
                    req.war_of_ore.intv = mInt;
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);
                }
                else
                {
                    // Shows string 101105 formatted with the cost. Only the confirm callback acts
                    // beyond hiding the box.
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101105), mNonPersistenLogicMember.mMaiTongXiaoHao), "", StrTable.getStr(100096), StrTable.getStr(100099),
                        delegate(UI2DBase self)
                        {
                            //点击取消
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            //点击确定
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                            // Asks the VIP UI to open on its PAY page through the event manager,
                            // not by a direct call.
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                            evt.AddParam("type", VIPUIType.PAY);
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                           {
                               // 关闭界面
                               Singleton<MsgBox>.GetSingleton().Hide(self);
                           }, null);
                }
            }
            else
            {
                // Out of buys: a short prompt is shown and no request is sent.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101106));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }
        #endregion
    }
}
