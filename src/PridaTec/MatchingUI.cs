/*
 * Runs a matchmaking wait panel. The constructor shows an estimated wait from the given seconds,
 * starts a searching effect and binds the cancel button. Update must be called each frame with the
 * elapsed time to advance the counting-up timer. A cancel click sends a cancel-match request for
 * the stored activity type and closes the owning UI, and Destory stops the effect.
 */
using ProtoBuf;
using ResourceControl;
using UnityEngine;

namespace PridaTec {
    public class MatchingUI : SubBaseUI {
        string mLostTime = "LostTime";
        string mCalculateTime = "YuJiTime";
        string mCancelBtn = "CancelBtn";
        string mFindingEffect = "FindingEffect";
        UILabel lostTime;
        float mCurLostTime = 0;
        NGUIParticle mFindingParticle = null;
        NetProto.eActType mActType;

        public MatchingUI(BaseUI baseUI, GameObject root, int calTime, NetProto.eActType actType) : base(baseUI, root) {
            this.mActType = actType;
            this.lostTime = baseUI.mUI2DBase.GetComponent<UILabel>(root.transform, this.mLostTime);
            this.lostTime.text = string.Format("{0:D2}:{1:D2}", 0, 0);
            // The estimate is split into minutes and seconds for the table format string; for
            // example, 125 seconds becomes 2 and 5.
            baseUI.mUI2DBase.GetComponent<UILabel>(root.transform, this.mCalculateTime).text = string.Format(StrTable.getStr(100091, "Code.txt"), calTime / 60, calTime % 60);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(baseUI, baseUI.mUI2DBase.GetTransform(root.transform, this.mCancelBtn).gameObject, UIButtonDelayMgr.EventType.MouseUp, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.OnClickCancel) }, null, null, false);
            this.mFindingParticle = root.transform.FindChild(this.mFindingEffect).gameObject.GetComponent<NGUIParticle>();
            this.mFindingParticle.HandleCreate((string)null);
        }

        public override void Destory() {
            this.mCurLostTime = 0;
            this.lostTime = null;
            if (this.mFindingParticle != null) {
                this.mFindingParticle.HandleDelete();
                this.mFindingParticle = null;
            }
            base.Destory();
        }

        void OnClickCancel(GameObject go) {
            NetProto.MsgActProtos MsgActs = new NetProto.MsgActProtos();
            MsgActs.act_type = this.mActType;
            MsgActs.arena = new NetProto.MsgArenaProto();
            // The cancel request is wrapped in the generic activity message, and the arena
            // sub-protocol field selects the cancel.
            MsgActs.arena.sub_proto = NetProto.MsgArenaProto.eSubProtoID.CANCLE_MATCH;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, (IExtensible)MsgActs, ENetSession.ENS_C2S);
            mBaseUI.Close();

        }

        public void Update(float fDeltaTime) {
            this.mCurLostTime += fDeltaTime;
            // Accumulated seconds are shown as two-digit minutes and seconds, so 75.4 seconds
            // reads 01:15.
            this.lostTime.text = string.Format("{0:D2}:{1:D2}", (int)(this.mCurLostTime / 60), (int)(this.mCurLostTime % 60));
        }
    }
}
