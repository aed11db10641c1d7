/*
 * Draws one arena tutorial stage entry, keyed by the stage id given to Refresh. Refresh reads the
 * stage config and the main player's prize record to pick a state, then draws the picture, name,
 * pass mark and chest to match that state. Clicking the entry asks the server to enter the stage.
 * Clicking the chest either opens a reward preview or requests the prize, depending on the state.
 * The chest particle effect is taken from a shared pool and handed back to it.
 */
using UnityEngine;
using System;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
	public class JJCJiaoXueItem : SubBaseUI
	{
	    static private string mTitle = "Index/Label";
	    static private string mPass = "YiTongGuo";
	    
		/// <summary>
		/// Taken from the prize record, or 1 when the stage has no record. Refresh and OnClickAward
		/// branch on the values 0 to 3.
		/// </summary>
		private int mState;
		private int guankaId;
		private NGUIParticle mEffect;

		/// <summary>
		/// Set to true by each entry click; nothing here resets it.
		/// </summary>
		public bool mIsOnclick;
		
		public JJCJiaoXueItem(BaseUI baseUI, GameObject root) : base(baseUI, root)
		{
			UIEventListener.Get(mRoot).onClick = OnClick;
			UIEventListener.Get(mRoot.transform.FindChild("BaoXiang").gameObject).onClick = OnClickAward;

			mEffect = mRoot.transform.FindChild("BaoXiang").FindChild("Effect").gameObject.GetComponent<NGUIParticle>();
		}
		
		public override void Destory()
		{
			// Returns the pooled effect instance, if there is one, before destroying the root that
			// contains it.
			if (mEffect.mInstance != null)
			{
				Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
				mEffect.UnHandleMatche();
			}

			mRoot.transform.parent = null;
			UnityEngine.GameObject.Destroy(mRoot);
			mRoot = null;
			mBaseUI = null;
		}
		
		private void OnClick(GameObject go)
		{
			// Asks the server to enter the arena activity with the stage id that Refresh last set,
			// which is 0 before any Refresh.
			MsgReqEnterAct msg = new MsgReqEnterAct();
			msg.act_type = eActType.AT_ARENA;
			msg.param = guankaId;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2RMsgReqEnterAct, msg, ENetSession.ENS_C2S);
			mIsOnclick = true;
		}

		private void OnClickAward(GameObject go)
		{
            // If the stage has no config, the click is ignored.
            ArenaGuideProperty prop = Singleton<ArenaGuidePropertyMgr>.GetSingleton().GetPropertyByGuanKaId(guankaId);

            if (prop == null)
            {
                return;
            }

			// State 1 opens a preview of prop.awardId, and state 2 sends a GUIDE_PRIZE request for
			// the stage. Other states do nothing.
			if (mState == 1)
			{
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoXiangAwardUI>().Open(prop.awardId);
				return;
			}
			else if (mState == 2)
			{
				MsgActProtos msg = new MsgActProtos();
				msg.act_type = eActType.AT_ARENA;
				msg.arena = new MsgArenaProto();
				msg.arena.sub_proto = MsgArenaProto.eSubProtoID.GUIDE_PRIZE;
				msg.arena.prize_req = prop.guankaId;
				Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, msg, ENetSession.ENS_C2S);
			}
		}

		public void Refresh(int guankaId)
		{
			this.guankaId = guankaId;
			ArenaGuideProperty prop = Singleton<ArenaGuidePropertyMgr>.GetSingleton().GetPropertyByGuanKaId(guankaId);

            if (prop == null)
            {
                Debug.LogError("ArenaGuidProperty not found!");
                return;
            }

			// A stage missing from mJXPrizeInfo counts as state 1; otherwise the stored value is
			// cast to int.
			if (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(guankaId))
			{
				mState = 1;
			}
			else
			{
				mState = (int)PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[guankaId];
			}

			Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(mBaseUI, mRoot.transform.FindChild("Icon").gameObject.GetComponent<UITexture>(),
                prop.backgroundTex, null, 2, delegate(UITexture texture)
				{
					// In state 0 the picture is tinted black, and in other states it is shown
					// untinted. The existing alpha is kept in both cases.
					if (mState == 0)
					{
                        texture.color = new Color(0, 0, 0, texture.color.a);
					}
					else
					{
                        texture.color = new Color(1, 1, 1, texture.color.a);
					}
					CommonUtils.SetUIAlphaTexture(texture, "KP_TY_Alpha");
				});

            mRoot.transform.FindChild(mTitle).gameObject.GetComponent<UILabel>().text = prop.guankaName;

			// State 3 shows the pass mark and hides the chest; every other state hides the pass
			// mark.
			if (mState == 3)
			{
				mRoot.transform.FindChild(mPass).gameObject.SetActive(true);
				CommonUtils.VisableIconByAlpha(mRoot.transform.FindChild(mPass).gameObject.GetComponent<UISprite>(), true);
				mRoot.transform.FindChild("BaoXiang").gameObject.SetActive(false);
			}
			else
			{
				mRoot.transform.FindChild(mPass).gameObject.SetActive(false);
			}
			
			if (mState == 1)
			{
				Transform trans = mRoot.transform.FindChild("BaoXiang");
				trans.gameObject.SetActive(true);
				trans.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100655);
				CommonUtils.SetIcon(trans.gameObject.GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang1");

				// Any running effect goes back to the pool, so state 1 shows the chest without an
				// effect.
				if (mEffect.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
					mEffect.UnHandleMatche();
				}
			}
			else if (mState == 2)
			{
				Transform trans = mRoot.transform.FindChild("BaoXiang");
				trans.gameObject.SetActive(true);
                trans.gameObject.GetComponent<BoxCollider>().enabled = true;
				trans.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100656);
				CommonUtils.SetIcon(trans.gameObject.GetComponent<UISprite>(), "JiChuTuBiao3", "JJC_baoxiang2");

				// The old instance is returned before a new one is attached, so the chest never
				// holds two effects.
				if (mEffect.mInstance != null)
				{
					Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEffect.mInstance);
					mEffect.UnHandleMatche();
				}

				mEffect.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_guanka_baoxiang").ParticleGO, false);
			}
		}
	}
}
