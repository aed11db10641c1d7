/*
 * Shows one formation job's portrait together with its three inlay slots. The constructor builds a
 * PyxInlaySiteNew for each child named "1" to "3" under the root and under the effect transform,
 * passing positions 1 to 3. It then calls Refresh, which refreshes every slot for mJob first and
 * then sets the portrait from the hero id stored for this job in the current formation.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class JobPyxConfigUI : SubBaseUI
    {
        public NetProto.eFormationJob mJob;
        /// <summary>
        /// Fixed at three entries, with index i holding slot position i + 1; every loop below
        /// assumes this length.
        /// </summary>
        public PyxInlaySiteNew[] mPyxInlaySite = new PyxInlaySiteNew[3];
        public JobPyxConfigUI(BaseUI baseUI, GameObject root, Transform pyxEffect, NetProto.eFormationJob job)
            : base(baseUI, root)
        {
            mJob = job;
            for (int i = 0; i < 3; i++)
            {
                // If the effect transform has no child with that name, null is passed and the slot
                // skips its effect-label updates.
                mPyxInlaySite[i] = new PyxInlaySiteNew(baseUI, root.transform.FindChild(Convert.ToString(i + 1)).gameObject, pyxEffect.FindChild((i + 1).ToString()), i + 1);
            }
            // Must come after the loop, since Refresh calls into every slot.
            Refresh();
        }

        public override void Destory()
        {
            for (int i = 0; i < 3; i++)
            {
                mPyxInlaySite[i].Destory();
                mPyxInlaySite[i] = null;
            }
            base.Destory();
        }

        public void ReleaseEffect()
        {
            for (int i = 0; i < 3; i++)
            {
                mPyxInlaySite[i].ReleaseEffect();
            }
        }

        public void Refresh()
        {
            for (int i = 0; i < 3; i++)
            {
                mPyxInlaySite[i].Refresh(mJob);
            }

            // Hero library id for this job, read from the formation chosen by
            // PlayState.CurZhenRong; 0 means no hero is placed there.
            int libId = PlayState.mainPlayer.mCompleteMember.
                EmBattles[(int)
                PlayState.mainPlayer.mCompleteMember.GetFormationType(PlayState.CurZhenRong)]
                .mEmWuJiang[(int)mJob];
            if (libId == 0)
            {
                //为未解锁的武将
                mRoot.transform.FindChild("TouXiang").gameObject.GetComponent<UISprite>().atlas = null;
                mRoot.transform.FindChild("None").gameObject.SetActive(true);
            }
            else
            {
                WuJiangPropertyCfg wujiangCfg = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)libId);
                CommonUtils.SetIcon(mRoot.transform.FindChild("TouXiang").gameObject.GetComponent<UISprite>(), wujiangCfg.uBigHeadAtalsName, wujiangCfg.uBigHeadSpriteName);
                mRoot.transform.FindChild("None").gameObject.SetActive(false);
            }

        }

        public void SetDiBanGrey(bool isGrey)
        {
            if (isGrey)
            {
                // A black tint darkens the texture; white leaves its own colors unchanged.
                mRoot.GetComponent<UITexture>().color = new Color(0, 0, 0);
            }
            else
            {
                mRoot.GetComponent<UITexture>().color = new Color(1, 1, 1);
            }
        }
    }
}
