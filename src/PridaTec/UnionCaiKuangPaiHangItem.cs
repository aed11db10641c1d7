/*
 * One row of a ranking list. Refresh writes a MsgRankItem's rank, name, score and count into child
 * labels, showing a medal sprite with a formatted label for ranks up to 3 and a plain number
 * otherwise. The constructor subscribes to UNION_SUPPORT, but OnEvent only reads the event name
 * and returns false. Destory unsubscribes and destroys the row's root object at once.
 */
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    class UnionCaiKuangPaiHangItem : SubBaseUI
    {
        private MsgRankItem mInfo;

        string mRankIcon = "Rank/123";
        string mRankIconLabel = "Rank/123/Label";
        string mRanKLabel = "Rank/else";
        string mName = "Name";
        string mGongXian = "GongXian";        

        string mJiangLi = "JiangLi";        

        EventReceiver mEventReceiver;

        public UnionCaiKuangPaiHangItem(BaseUI baseUI, GameObject root) :base(baseUI,root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.UNION_SUPPORT);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_SUPPORT);
            // DestroyImmediate removes the row object now rather than at the end of the frame,
            // before base.Destory runs.
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            EEventName msg = evt.GetName();            
            return false;
        }

        public void Refresh(MsgRankItem info)
        {
            mInfo = info;
            int rank = info.rank;
            int gongxian = info.score;
            int jiangli = info.count;
            string name = info.name;

            // Both branches set the active state of both objects, so a row refreshed with a
            // different rank switches cleanly. Only ranks 1 to 3 pick a sprite; a rank of 0 or
            // less also takes this branch and keeps the current sprite.
            if (rank <= 3)
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mRankIcon).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mRanKLabel).gameObject.SetActive(false);
                // The label text is StrTable entry 101051 formatted with the rank.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mRankIconLabel).text = string.Format(StrTable.getStr(101051), rank);
                if (rank == 1)
                {
                    mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mRankIcon).SetIcon("JiChuTuBiao3", "ZBCJ_mingci01");
                }
                if (rank == 2)
                {
                    mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mRankIcon).SetIcon("JiChuTuBiao3", "ZBCJ_mingci02");
                }
                if (rank == 3)
                {
                    mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mRankIcon).SetIcon("JiChuTuBiao3", "ZBCJ_mingci03");
                }
            }
            else
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mRankIcon).gameObject.SetActive(false);
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mRanKLabel).gameObject.SetActive(true);
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mRanKLabel).text = rank.ToString();
            }
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = name;
            // The score goes into GongXian and the count into JiangLi, each as plain integer text.
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mGongXian).text = gongxian.ToString();
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJiangLi).text = jiangli.ToString();
        }

    }
}
