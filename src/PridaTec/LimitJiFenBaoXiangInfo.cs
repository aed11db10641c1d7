/*
 * Builds and drives one reward box entry in a UITable from a MsgXSSJPrize. The constructor
 * instantiates the box prefab, shows the required points, hooks a click handler on the CanGet
 * child, sets its initial look and adds it to the parent table. RefreshBaoXiangState picks one of
 * three states by comparing needjifen with the claimed list and current points from
 * LimitShenJiangActivityUI; SetBaoXiangState then applies the look. That look is a particle plus
 * looping tweens on CanGet, no effects, or CanGet swapped for Getted. A click opens
 * LimitShenJiangRewardUI for this prize, and OnDestroy removes the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using System.Collections.Specialized;    //字符串集合包

namespace PridaTec
{
    public class LimitJiFenBaoXiangInfo
    {
        private GameObject mLimitBaoXiang = null;

        private string mUIName = "LimitJifenBaoXiang";
        private string mCanGet = "CanGet";
        private string mGetted = "Getted";
        private string mJiFen = "JiFen";
        private string mPartice = "CanGet/Partice";

        /// <summary>
        /// The constructor overwrites this initial empty message with the prize passed in.
        /// </summary>
        public NetProto.MsgXSSJPrize msgNowPrize = new NetProto.MsgXSSJPrize();

        public LimitJiFenBaoXiangInfo(UITable parent, NetProto.MsgXSSJPrize prize)
        {
            msgNowPrize = prize;

            // The loaded prefab is only a template; Instantiate makes the copy this entry owns and
            // later destroys.
            GameObject preLimitBaoXiang = ResourceManager.loadImmediateCareLocal(mUIName, typeof(GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
            mLimitBaoXiang = UnityEngine.Object.Instantiate(preLimitBaoXiang) as GameObject;
            UIEventListener.Get(mLimitBaoXiang.gameObject.transform.FindChild(mCanGet).gameObject).onClick += JiFenBaoXiangOnClick;
            mLimitBaoXiang.gameObject.transform.FindChild(mJiFen).GetComponent<UILabel>().text = prize.needjifen.ToString();
            // CanGet starts shown and Getted hidden; RefreshBaoXiangState swaps them if the prize
            // is already taken.
            mLimitBaoXiang.gameObject.transform.FindChild(mCanGet).gameObject.SetActive(true);
            mLimitBaoXiang.gameObject.transform.FindChild(mGetted).gameObject.SetActive(false);
            RefreshBaoXiangState();

            // The entry is parented under the table, and repositionNow asks the table to lay out
            // its children again on its next update.
            CommonUtils.AddChild(parent.gameObject, mLimitBaoXiang);

            parent.repositionNow = true;
        }

        /// <summary>
        /// DestroyImmediate removes the instance, and with it the click listener on its child, at
        /// once; the field is nulled so a second call does nothing.
        /// </summary>
        public void OnDestroy()
        {
            if (mLimitBaoXiang != null)
            {
                UnityEngine.Object.DestroyImmediate(mLimitBaoXiang);
                mLimitBaoXiang = null;
            }
        }

        /// <summary>
        /// A prize counts as taken when any value in the claimed list equals its needjifen, so
        /// prizes are matched by their point threshold. Otherwise, with needjifen 100, 120 points
        /// gives can_get and 80 gives can_not_get. It can be called again after points or claims
        /// change.
        /// </summary>
        public void RefreshBaoXiangState()
        {
            LimitBaoXiangState limitBaoXiangState = LimitBaoXiangState.can_not_get;
            List<int> serverPrize = NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetNowMyselfGetPrize();
            for (int i = 0; i < serverPrize.Count; i++)
            {
                if (msgNowPrize.needjifen == serverPrize[i])
                {
                    limitBaoXiangState = LimitBaoXiangState.getted;
                    break;
                }
            }

            if (limitBaoXiangState != LimitBaoXiangState.getted)
            {
                if (msgNowPrize.needjifen <= NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetNowMyselfJiFen())
                {
                    limitBaoXiangState = LimitBaoXiangState.can_get;
                }
                else
                {
                    limitBaoXiangState = LimitBaoXiangState.can_not_get;
                }
            }

            SetBaoXiangState(limitBaoXiangState);
        }

        private void SetBaoXiangState(LimitBaoXiangState state)
        {
            // The particle sits at "CanGet/Partice", so its parent is the CanGet object, and the
            // tweens are added to and removed from that object.
            NGUIParticle tempParticle = mLimitBaoXiang.gameObject.transform.FindChild(mPartice).GetComponent<NGUIParticle>();

            switch (state)
            {
                case LimitBaoXiangState.can_get:
                    tempParticle.HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.TypeDelayInChild, "eff_ui_hx_guanka_baoxiang", Vector3.zero, Vector3.zero, Vector3.one);
                    AddBaoXiangCanGetTween(tempParticle.transform.parent.gameObject);
                    break;
                case LimitBaoXiangState.can_not_get:
                    tempParticle.HandleDelete();
                    DeleteBaoXiangCanGetTween(tempParticle.transform.parent.gameObject);
                    break;
                case LimitBaoXiangState.getted:
                    // Hiding CanGet also hides the particle and any tween target beneath it, so
                    // this case needs no separate cleanup.
                    mLimitBaoXiang.gameObject.transform.FindChild(mCanGet).gameObject.SetActive(false);
                    mLimitBaoXiang.gameObject.transform.FindChild(mGetted).gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// isHide is true when current points reach needjifen, the same threshold
        /// RefreshBaoXiangState uses for can_get; with needjifen 100, both 100 and 150 points give
        /// true.
        /// </summary>
        void JiFenBaoXiangOnClick(GameObject go)
        {
            bool isHide = false;
            if (msgNowPrize.needjifen > NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().GetNowMyselfJiFen())
            {
                isHide = false;
            }
            else
            {
                isHide = true;
            }

            NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangRewardUI>().Open(msgNowPrize, isHide);
        }

#region BaoXiangTweenTool

        /// <summary>
        /// Old tweens are removed first, so repeated refreshes in the can_get state do not stack
        /// components. Both tweens loop over 3 seconds: rotation runs between -30 and 30 degrees on
        /// z, scale runs between 1 and 0.8, and the curves shape each motion.
        /// </summary>
        private void AddBaoXiangCanGetTween(GameObject obj)
        {
            DeleteBaoXiangCanGetTween(obj);
            TweenRotation rotation2D = obj.AddComponent<TweenRotation>();
            rotation2D.from = new Vector3(0, 0, -30);
            rotation2D.to = new Vector3(0, 0, 30);
            rotation2D.style = UITweener.Style.Loop;
            rotation2D.duration = 3;
            rotation2D.animationCurve = new AnimationCurve(new Keyframe[8]{
                new Keyframe(0.0999422264289856f, 0.500678837299347f, 0, 0), 
                new Keyframe(0.136694818735123f, 0.811673879623413f, 0, 0), 
                new Keyframe(0.181283384561539f, 0.278892338275909f, -0.0160932503640652f, -0.0160932503640652f), 
                new Keyframe(0.23082971572876f, 0.705005884170532f, 0.00357627938501537f, 0.00357627938501537f), 
                new Keyframe(0.256524145603180f, 0.329331040382385f, -0.00417232513427734f, -0.00417232513427734f), 
                new Keyframe(0.285350114107132f, 0.609432816505432f, 0.00923871994018555f, 0.00923871994018555f), 
                new Keyframe(0.306185215711594f, 0.376911729574203f, 0.00238418579101563f, 0.00238418579101563f), 
                new Keyframe(0.326322914659977f, 0.503614664077759f, 0.00774860382080078f, 0.00774860382080078f)});


            TweenScale scale2D = obj.AddComponent<TweenScale>();
            scale2D.from = Vector3.one;
            scale2D.to = new Vector3(0.8f, 0.8f, 0.8f);
            scale2D.style = UITweener.Style.Loop;
            scale2D.duration = 3;
            scale2D.animationCurve = new AnimationCurve(new Keyframe[7]{
                new Keyframe(0, 0.199983328580856f, -0.00279005271010101f, -0.00279005271010101f), 
                new Keyframe(0.0999722555279732f, 0.200032770633698f, -0.00744245620444417f, -0.00744245620444417f), 
                new Keyframe(0.150219231843948f, 1.00093591213226f, 0, 0), 
                new Keyframe(0.200134456157684f, 0.00170420715026557f, -0.000688753568660468f, -0.000688753568660468f), 
                new Keyframe(0.400743693113327f, -0.000418664670200646f, 0.0247842115163803f, 0.0247842115163803f), 
                new Keyframe(0.450180321931839f, 0.200011669099331f, -0.0190216414630413f, -0.0190216414630413f), 
                new Keyframe(0.999962925910950f, 0.200123497843742f, 0.0185153763741255f, 0.0185153763741255f)});
        }

        /// <summary>
        /// Either tween may be missing; the null checks allow a call on an object with none.
        /// Rotation and scale are reset afterwards so an object stopped mid-tween returns to its
        /// rest pose.
        /// </summary>
        private void DeleteBaoXiangCanGetTween(GameObject obj)
        {
            TweenRotation rotation2D = obj.GetComponent<TweenRotation>();
            if (null != rotation2D)
            {
                UnityEngine.Object.DestroyImmediate(rotation2D);
            }

            TweenScale scale2D = obj.GetComponent<TweenScale>();
            if (null != scale2D)
            {
                UnityEngine.Object.DestroyImmediate(scale2D);
            }

            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
        }
#endregion
    }
}
