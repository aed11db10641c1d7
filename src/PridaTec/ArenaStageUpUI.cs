/*
 * Announces a move from one arena stage to another by showing both stage icons and coloured names,
 * playing a sound and hiding other UIs through UIManager.HideAll. A particle effect picked from
 * the new stage starts 1.3 seconds after opening. Open registers for per-frame Update, which times
 * the effect. The OK button ends a guide step, runs the optional callback and closes. Close
 * releases the effect, destroys the UI, restores the hidden UIs and posts EN_DELEGATE_UI_CLOSE
 * with the ConditionPrompt type.
 */
using System;

using UnityEngine;
using NetProto;

namespace PridaTec
{
    class ArenaStageUpUI : BaseUI
    {
        private string mUIName = "ArenaStageUpUI";
        private string preStage = "XianShi/PreStage";
        private string curStage = "XianShi/CurStage";
        private string mOk = "XianShi/OK";
        private string mEffect = "XianShi/Effect";
        /// <summary>
        /// Indexed by the new stage divided by 5: stages 0 to 4 use entry 0, stages 5 to 9 use
        /// entry 1, and stages 40 to 44 use the last entry, so the new stage must stay below 45.
        /// </summary>
        string[] mEffectName = new string[] {
            "eff_ui_lw_ht",
            "eff_ui_lw_qt",
            "eff_ui_lw_by",
            "eff_ui_lw_hj",
            "eff_ui_hx_duanwei_bj_01",
            "eff_ui_lw_zs",
            "eff_ui_hx_duanwei_ds_01",
            "eff_ui_hx_duanwei_wz_01",
            "eff_ui_hx_duanwei_cq_01"
        };

        private NGUIParticle mParticle;

        private int mCur;

        /// <summary>
        /// Limits the effect to a single start per open.
        /// </summary>
        private bool IsPlayedEffect;

        /// <summary>
        /// Seconds since Open, summed from Update's deltaTime.
        /// </summary>
        private float mOpenTime;

        private UIEventListener.VoidDelegate mCallBack;

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open(int pre, int cur, UIEventListener.VoidDelegate callBack = null)
        {
            if (mState == UIModulesState.open)
                return;

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOk).gameObject).onClick = OnClickClose;

            Transform item = mUI2DBase.GameObject.transform.FindChild(preStage);
            ArenaStageProperty property = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(pre);
            // The icon alpha and name colour tables are indexed by mBigTeamID - 1, so big team ids
            // start at 1; for example, id 3 reads index 2.
            UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, item.gameObject.GetComponent<UITexture>(), property.mTeamTex, ArenaInfo.ArenaStageIconAlpha[property.mBigTeamID - 1]);
            item.FindChild("Name").gameObject.GetComponent<UILabel>().text = property.mName;
            ArenaInfo.ArenaStageColor[property.mBigTeamID - 1].ApplyColor(item.FindChild("Name").gameObject.GetComponent<UILabel>());

            item = mUI2DBase.GameObject.transform.FindChild(curStage);
            property = ArenaStagePropertyMgr.GetSingleton().GetArenaStageById(cur);
            UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, item.gameObject.GetComponent<UITexture>(), property.mTeamTex, ArenaInfo.ArenaStageIconAlpha[property.mBigTeamID - 1]);
            item.FindChild("Name").gameObject.GetComponent<UILabel>().text = property.mName;
            ArenaInfo.ArenaStageColor[property.mBigTeamID - 1].ApplyColor(item.FindChild("Name").gameObject.GetComponent<UILabel>());

            mParticle = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();
            mCur = cur;
            // These fields outlive Close, so each Open resets the timer and the played flag.
            IsPlayedEffect = false;
            mOpenTime = 0;
            mCallBack = callBack;

            mUI2DBase.Show(string.Empty);
            mState = UIModulesState.open;

            RegistUpdate();

            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_016", UISoundManager.UISoundType._force, 1.0f);

			OpenPost();

			//备份原有其他UI
			UIManager.GetSingleton().HideAll(mUI2DBase);
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                if (mParticle.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mParticle.mInstance);
                    mParticle.UnHandleMatche();
                }

                mParticle = null;

                UnRegistUpdate();
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);

				// Undoes the HideAll done in Open, after this UI has been destroyed.
				UIManager.GetSingleton().RestoreHideAll();

				mUI2DBase = null;
                mState = UIModulesState.close;

                // Tells listeners that a ConditionPrompt-type UI has closed.
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                evt.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                EventManager.GetSingleton().PostEvent(evt);
                ClosePost(string.Empty);
            }
        }

        private void OnClickClose(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());

            // The callback runs before Close, while the dialog is still open.
            if (mCallBack != null)
                mCallBack(obj);

            Close();
        }

        public override void Update(float deltaTime)
        {
            mOpenTime += deltaTime;

            // At about 0.016 seconds per frame, the threshold is reached on the 82nd frame; the
            // flag stops later frames from restarting the effect.
            if (mOpenTime >= 1.3f && !IsPlayedEffect)
            {
                IsPlayedEffect = true;

                // Any attached instance goes back to the pool first, so only one effect is
                // attached at a time.
                if (mParticle.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mParticle.mInstance);
                    mParticle.UnHandleMatche();
                }

                mParticle.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant(mEffectName[mCur / 5]).ParticleGO);
            }
        }
    }
}
