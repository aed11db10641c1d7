/*
 * Fills one row of a ranking list from a MsgRankItem and handles clicks on it. Refresh sets the
 * head icon, frame, level, name, count, score and rank display, and gives the player's own row a
 * different background. Clicking another player's row sends a friend-info request keyed by that
 * player's guid.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    internal class UnionChengYuanItem11 : SubBaseUI
    {
        NetProto.MsgRankItem mInfo;
        EventReceiver mEventReceiver;

        string mIcon = "Icon";
        string mLevel = "Level/Label";
        string mName = "Name";
        string mZhanLi = "ZhanLi";
        string mJiFen = "JiFen";
        string mPaiMing123 = "PaiMing123";
        string mPaiMing = "PaiMing";

        /// <summary>
        /// Registers EN_RANKLIST_UPDATE on construction; Destory must run to unregister it.
        /// </summary>
        public UnionChengYuanItem11(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(this.OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_RANKLIST_UPDATE);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_RANKLIST_UPDATE);
            // Destroys the row's root object immediately, before the base class cleans up.
            GameObject.DestroyImmediate(mRoot);
            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            return false;
        }

        public void Refresh(NetProto.MsgRankItem info)
        {
            mInfo = info;
            PlayerHeadImg hi = Player.GetHeadImg((uint)mInfo.res_id);

            CommonUtils.SetIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mIcon), hi.headImgAltas, hi.headImg);
            ArenaRankListItem.RefreshTouXiangKuang(mRoot, info.tou_xiang_kuang);
            // The player's own row gets the PHB_liebiao02 background and every other row gets
            // PHB_liebiao01.
            if ((long)mInfo.guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao02");
            }
            else
            {
                CommonUtils.SetIcon(mRoot.GetComponent<UISprite>(), "JiChuTuBiao", "PHB_liebiao01");
            }



            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mLevel).text = info.level.ToString();
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = info.name;

            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhanLi).text = info.count.ToString();
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mJiFen).text = info.score.ToString();

            // Ranks up to 3 show an icon sprite named by config; all other ranks are drawn as
            // digit images.
            if (mInfo.rank <= 3)
            {
                mRoot.transform.FindChild(mPaiMing).gameObject.SetActive(false);
                mRoot.transform.FindChild(mPaiMing123).gameObject.SetActive(true);
                string[] iconInfo = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(mInfo.rank);

                CommonUtils.SetIcon(mRoot.transform.FindChild(mPaiMing123).gameObject.GetComponent<UISprite>(), iconInfo[0], iconInfo[1]);
            }
            else
            {
                // Moves the digit group to match the digit count: one digit gives x = -320, two
                // give -310, three give -290 and four give -278. Ranks of 10000 and above keep
                // their current position.
                if (mInfo.rank < 10)
                {
                    mRoot.transform.FindChild(mPaiMing).localPosition = new Vector3(-320, 0, 0);
                }
                if (mInfo.rank >= 10 && mInfo.rank < 100)
                {
                    mRoot.transform.FindChild(mPaiMing).localPosition = new Vector3(-310, 0, 0);
                }
                if (mInfo.rank >= 100 && mInfo.rank < 1000)
                {
                    mRoot.transform.FindChild(mPaiMing).localPosition = new Vector3(-290, 0, 0);
                }

                if (mInfo.rank >= 1000 && mInfo.rank < 10000)
                {
                    mRoot.transform.FindChild(mPaiMing).localPosition = new Vector3(-278, 0, 0);
                }
                
                mRoot.transform.FindChild(mPaiMing).gameObject.SetActive(true);
                mRoot.transform.FindChild(mPaiMing123).gameObject.SetActive(false);
                // Writes the rank's digits into the children named 4, 3, 2 and 1 under the PaiMing
                // object.
                CommonUtils.SetTextureNumberNew(mBaseUI, mInfo.rank,
                    mRoot.transform.FindChild(mPaiMing+"/4").gameObject, mRoot.transform.FindChild(mPaiMing + "/3").gameObject,
                    mRoot.transform.FindChild(mPaiMing + "/2").gameObject, mRoot.transform.FindChild(mPaiMing + "/1").gameObject);
            }
            // Removing before adding means repeated Refresh calls on a reused row leave exactly
            // one click handler.
            UIEventListener.Get(mRoot).onClick -= OnClick;
            UIEventListener.Get(mRoot).onClick += OnClick;
        }

        public void OnClick(GameObject obj)
        {
            // Clicking the player's own row does nothing.
            if ((long)mInfo.guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                
                return;
            }
            else
            {
                MsgKeyValue msg = new MsgKeyValue();
                // The guid is narrowed to int to fill the request key.
                msg.key = (int)mInfo.guid;
                msg.value = 15;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgGetFriendInfo, msg, ENetSession.ENS_C2S);
            }
        }
    }
}
