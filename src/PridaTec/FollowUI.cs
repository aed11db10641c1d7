/*
 * Shows a follow button for the main player, backed by the battle controller's FollowMeComponent.
 * Clicking sends a follow request and shows a prompt when it is refused. While the player's guid
 * is in mIsFollow, the button is disabled, tinted black and shows a countdown; Update restores it
 * once the guid leaves the set.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class FollowUI : SubBaseUI
    {
        FollowMeComponent mFollowMeComponent;
        UILabel mCD;
        bool mIsCD;

        public FollowUI(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            UIEventListener.Get(mRoot).onClick = OnClick;

            // FollowMeComponent is found only when the current state is a PlayState with a battle
            // controller.
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (playState != null && playState.BattleController != null)
            {
                mFollowMeComponent = playState.BattleController.GetComponent<FollowMeComponent>();
            }
            mCD = mRoot.transform.FindChild("CD").gameObject.GetComponent<UILabel>();
            mIsCD = false;

            // If the player is already following when the button is built, the cooldown look
            // starts at once.
            if (mFollowMeComponent.mIsFollow.Contains(PlayState.mainPlayer.Attribute.mGuid))
            {
                BeginCD();
            }
            else
            {
                mCD.text = "";
                mRoot.GetComponent<BoxCollider>().enabled = true;
                mRoot.GetComponent<UISprite>().color = Color.white;
                mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().color = Color.white;
            }
        }

        void OnClick(GameObject go)
        {
            // Result codes other than the two refusals show nothing.
            int ret = mFollowMeComponent.Request(PlayState.mainPlayer.Attribute.mGuid);
            if (ret == (int)ST.ST_CANNOT_FOLLOW)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt( StrTable.getStr(101256u, "Code.txt") );
            }
            else if (ret == (int)ST.ST_PARTNER_CANNOT_FOLLOW)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt( StrTable.getStr(101257u, "Code.txt") );
            }
        }

        public void BeginCD()
        {
            mIsCD = true;
            mRoot.GetComponent<BoxCollider>().enabled = false;
            mRoot.GetComponent<UISprite>().color = Color.black;
            mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().color = Color.black;
        }

        public void Update(float fDeltTime)
        {
            if (mIsCD && mFollowMeComponent.mIsFollow.Contains(PlayState.mainPlayer.Attribute.mGuid))
            {
                // Adds 0.9 before truncating, so 3.2 seconds left shows 4 and 3.05 shows 3.
                float restTime = Singleton<FightCfg>.GetSingleton().mFollowTimeLong - mFollowMeComponent.mFollowTime[PlayState.mainPlayer.Attribute.mGuid];
                mCD.text = Convert.ToString((int)(restTime + 0.9f));
            }
            else if(mIsCD)
            {
                mIsCD = false;
                mCD.text = "";
                mRoot.GetComponent<BoxCollider>().enabled = true;
                mRoot.GetComponent<UISprite>().color = Color.white;
                mRoot.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().color = Color.white;
            }
        }
    }
}
