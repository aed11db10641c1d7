/*
 * Shows a banner for a WuJiang's skill cast, sliding it in, holding it, then sliding it out,
 * across up to four lanes. MingJiangXiaoGuoUI keeps a pool of three prefab instances built by
 * PreLoadUI. PlayMingJiangUIEffect takes a banner from the front of the pool and puts it back at
 * the end, opens the window if needed, fills the banner's textures and label, and hands it to a
 * TransRule. Each TransRule drives one TweenTransform at a time and chains entry, exit and removal
 * through finish callbacks. Open creates the four lanes and the anchor transforms they share, and
 * Close discards them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// One animation lane: entry tweens from mStartPos to mShowPos, its finish starts exit from
    /// mShowPos to mEndPos, and that finish hides the banner and frees the lane; all three
    /// positions must be set before Excute.
    /// </summary>
    public class TransRule
    {
        public Transform mStartPos;
        public Transform mShowPos;
        public Transform mEndPos;
        public TweenTransform tweenTrans;

        public TransRule()
        {
            mStartPos = null;
            mShowPos = null;
            mEndPos = null;
            tweenTrans = null;
        }

        /// <summary>
        /// A lane counts as busy from Excute until remove clears tweenTrans.
        /// </summary>
        public bool IsInUse()
        {
            return tweenTrans != null;
        }

        /// <summary>
        /// go must carry a TweenTransform; ResetToBeginning before PlayForward restarts from
        /// mStartPos even if the tweener was mid-play, and oneShot keeps the entry callback from
        /// firing again when playExit reuses the same tweener.
        /// </summary>
        public void Excute(GameObject go)
        {
            tweenTrans = go.GetComponent<TweenTransform>();
            tweenTrans.from = mStartPos;
            tweenTrans.to = mShowPos;
            tweenTrans.ResetToBeginning();
            EventDelegate onEntryFinished = new EventDelegate(playExit);
            onEntryFinished.oneShot = true;
            tweenTrans.SetOnFinished(onEntryFinished);
            tweenTrans.PlayForward();
        }

        /// <summary>
        /// Also called directly to cut an entry short; SetOnFinished swaps the pending entry
        /// callback for remove, and the tween restarts from mShowPos rather than from where the
        /// banner stood.
        /// </summary>
        public void playExit()
        {
            tweenTrans.from = mShowPos;
            tweenTrans.to = mEndPos;
            tweenTrans.ResetToBeginning();
            tweenTrans.SetOnFinished(remove);
            tweenTrans.PlayForward();
        }

        /// <summary>
        /// Deactivating rather than destroying keeps the banner alive in the pool for reuse.
        /// </summary>
        public void remove()
        {
            tweenTrans.gameObject.SetActive(false);
            tweenTrans = null;
        }
    }

    public class MingJiangXiaoGuoUI : BaseUI
    {
        private UIModulesState mState;
        private EventReceiver mEventHandle;
        private UI2DBase mMingJiangXiaoGuoWindow;
        private string mMingJiangXiaoGuoUIName = "MingJiangXiaoGuo";
        private string mPrefabName = "MJ_13";
        /// <summary>
        /// Four lanes, created by Open and cleared by Close, so their anchors come from the window
        /// that is currently open.
        /// </summary>
        private List<TransRule> mTransRules;
        /// <summary>
        /// Rotating pool: each play dequeues from the front and re-enqueues at the back, so three
        /// successive plays use three different instances before one repeats.
        /// </summary>
        private Queue<GameObject> mPreLoadUI = new Queue<GameObject>();

        /// <summary>
        /// Anchor paths under the window root; Open resolves these once and shares the transforms
        /// with all four lanes.
        /// </summary>
        private string mStartPos_2 = "XianShi_3_20/DingWei/2_StartPos";

        private string mShowPos_2 = "XianShi_3_20/DingWei/2_ShowPos";

        private string mEndPos_2 = "XianShi_3_20/DingWei/2_EndPos";

        public MingJiangXiaoGuoUI()
        {
            mTransRules = new List<TransRule>();
        }

        /// <summary>
        /// The pool is built here, before any Open, so the first play can dequeue without waiting
        /// for a window.
        /// </summary>
        public override void Init()
        {
            mEventHandle = new EventReceiver(onEvent);
            mMingJiangXiaoGuoWindow = null;
            PreLoadUI();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Destroys any existing pool first, so calling this again rebuilds the pool instead of
        /// growing it; each instance starts inactive and stays hidden until used.
        /// </summary>
        public void PreLoadUI()
        {
            foreach (GameObject item in mPreLoadUI)
            {
                UnityEngine.Object.DestroyImmediate(item);
            }
            mPreLoadUI.Clear();
            for (int i = 0; i < 3; i++)
            {
                GameObject banner = UnityEngine.Object.Instantiate(ResourceManager.LoadPrefabCareLocal(mPrefabName));
                banner.SetActive(value: false);
                mPreLoadUI.Enqueue(banner);
            }
        }

        /// <summary>
        /// Destroys only the pooled banners; the window and lanes are released by Close.
        /// </summary>
        public override void UnInit()
        {
            foreach (GameObject item in mPreLoadUI)
            {
                UnityEngine.Object.DestroyImmediate(item);
            }
            mPreLoadUI.Clear();
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Guarded by mState, so repeated calls neither create a second window nor append more
        /// lanes.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open != mState)
            {
                mMingJiangXiaoGuoWindow = Singleton<UIManager>.GetSingleton().Create2DUI(mMingJiangXiaoGuoUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
                mMingJiangXiaoGuoWindow.Show("");
                mTransRules.Add(new TransRule());
                mTransRules.Add(new TransRule());
                mTransRules.Add(new TransRule());
                mTransRules.Add(new TransRule());
                mTransRules[1].mStartPos = mMingJiangXiaoGuoWindow.GameObject.transform.Find(mStartPos_2).transform;
                mTransRules[1].mShowPos = mMingJiangXiaoGuoWindow.GameObject.transform.Find(mShowPos_2).transform;
                mTransRules[1].mEndPos = mMingJiangXiaoGuoWindow.GameObject.transform.Find(mEndPos_2).transform;
                // Chained assignments copy lane 1's three anchors to lanes 0, 2 and 3.
                mTransRules[0].mStartPos = (mTransRules[3].mStartPos = (mTransRules[2].mStartPos = mTransRules[1].mStartPos));
                mTransRules[0].mShowPos = (mTransRules[3].mShowPos = (mTransRules[2].mShowPos = mTransRules[1].mShowPos));
                mTransRules[0].mEndPos = (mTransRules[3].mEndPos = (mTransRules[2].mEndPos = mTransRules[1].mEndPos));
                mState = UIModulesState.open;
            }
        }

        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Clearing the lanes lets the next Open build four fresh ones against the new
                // window's anchors.
                mTransRules.Clear();
                mMingJiangXiaoGuoWindow.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mMingJiangXiaoGuoWindow);
                mMingJiangXiaoGuoWindow = null;
                mState = UIModulesState.close;
            }
        }

        public void PlayMingJiangUIEffect(WuJiang wuJiang, SkillPropertyCfg spc)
        {
            if (wuJiang == null || spc == null || GameManager.GetSingleton().isIOSFake)
            {
                return;
            }
            // The banner is requeued at once, so the queue keeps its three items; a pooled
            // instance Unity has destroyed compares equal to null, and the pool is then rebuilt.
            GameObject banner = mPreLoadUI.Dequeue();
            if (banner == null)
            {
                PreLoadUI();
                banner = mPreLoadUI.Dequeue();
            }
            banner.transform.localScale = Vector3.one;
            banner.transform.position = Vector3.zero;
            mPreLoadUI.Enqueue(banner);
            // Open must run before parenting, because the window root exists only while open.
            if (mState != UIModulesState.open)
            {
                Open();
            }
            banner.transform.parent = mMingJiangXiaoGuoWindow.GameObject.transform.FindChild("XianShi_3_20");
            mMingJiangXiaoGuoWindow.GameObject.transform.FindChild("XianShi_3_20").localScale = new Vector3(1f, 1f, 1f);
            // Portrait width and height used by the callback when the size string is "0".
            List<int> wujiangTexture = new List<int>
            {
                1,
                1
            };
            // A size of "256_512" gives width 256 and height 512; a string without '_' returns
            // here, after the banner was reparented and requeued but before it is shown.
            if (wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangTextureSize != "0")
            {
                if (!wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangTextureSize.Contains("_"))
                {
                    return;
                }
                string[] textureSize = wuJiang.Attribute.mWuJiangPropertyCfg.mWuJiangTextureSize.Split('_');
                wujiangTexture[0] = Convert.ToInt32(textureSize[0]);
                wujiangTexture[1] = Convert.ToInt32(textureSize[1]);
            }
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, banner.GetComponent<UITexture>(), wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangLineTex, null, 2, null);
            // The callback runs once the texture is applied and overrides the portrait size, with
            // wujiangTexture[0] as width and [1] as height.
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, banner.transform.FindChild("RoleIcon").gameObject.GetComponent<UITexture>(), wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangTex, null, 2, delegate (UITexture texture)
            {
                texture.height = wujiangTexture[1];
                texture.width = wujiangTexture[0];
            });
            UILabel skillLabel = banner.transform.FindChild("Label").GetComponent<UILabel>();
            skillLabel.text = spc.strSkillName + "!";
            banner.SetActive(value: true);
            // Only exact name matches change the colour; for any other name gradientBottom keeps
            // the value the reused banner had from its last play.
            if (wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangLineTex.Equals("MJ_beijing_hong"))
            {
                skillLabel.gradientBottom = new Color(0.738f, 0.074f, 0.0156f);
            }
            else if (wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangLineTex.Equals("MJ_beijing_lan"))
            {
                skillLabel.gradientBottom = new Color(0.015625f, 0.4375f, 0.871f);
            }
            else if (wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangLineTex.Equals("MJ_beijing_lv"))
            {
                skillLabel.gradientBottom = new Color(0.109f, 0.957f, 0.023f);
            }
            else if (wuJiang.Attribute.mWuJiangPropertyCfg.mMingJiangLineTex.Equals("MJ_beijing_zi"))
            {
                skillLabel.gradientBottom = new Color(0.6054f, 0.1484f, 0.832f);
            }
            // Every busy slot starts exiting so the new banner takes focus. slot ends as the
            // highest free index. If all four slots are busy it falls back to slot 0, which is
            // freed before reuse.
            int slot = 4;
            for (int i = 0; i < 4; i++)
            {
                if (!mTransRules[i].IsInUse())
                {
                    slot = i;
                }
                else
                {
                    mTransRules[i].playExit();
                }
            }
            if (slot == 4)
            {
                slot = 0;
            }
            if (mTransRules[slot].IsInUse())
            {
                mTransRules[slot].remove();
            }
            mTransRules[slot].Excute(banner);
        }

        private bool onEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// Loads four textures for each config: the line and portrait textures and their _Alpha
        /// companions; an empty list loads nothing.
        /// </summary>
        public static void PreLoadCurFightAsset(List<WuJiangPropertyCfg> allWJ)
        {
            for (int i = 0; i < allWJ.Count; i++)
            {
                CommonUtils.LoadUITexture(allWJ[i].mMingJiangLineTex);
                CommonUtils.LoadUITexture(allWJ[i].mMingJiangLineTex + "_Alpha");
                CommonUtils.LoadUITexture(allWJ[i].mMingJiangTex);
                CommonUtils.LoadUITexture(allWJ[i].mMingJiangTex + "_Alpha");
            }
        }
    }
}
