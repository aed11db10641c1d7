/*
 * Shows two kill counters for an arena match, one for the player's side (My) and one for the
 * opponent's side (Match), each with a label, an icon scale tween and a particle effect. When
 * ChangeScore sees a new score, it takes a particle from ParticlePoolManager and starts it at the
 * screen point of a world position. It then tweens the particle from there, and the label only
 * takes the new score when that tween finishes, while the icon pulses at once. The owner must call
 * Update every frame so each running tween's start point keeps following the camera. Destory
 * returns any pooled particle that is still attached.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    public class ArenaBiFen : SubBaseUI
    {
        public UILabel mMyKill;
        public TweenScale myScale;
        public UILabel mMatchKill;
        public TweenScale matchScale;
        private static string myKill = "MyKill";
        private static string myIcon = "Icon1";
        private static string matchkill = "MatchKill";
        private static string matchIcon = "Icon2";
        private static string myEffName = "myEffect";
        private static string matchEffName = "matchEffect";

        public int realMyScore = 0;
        public int realMatchScore = 0;
        private NGUIParticle mMyEffect;
        private NGUIParticle mMatchEffect;

        public Vector3 mMyEffPos = Vector3.zero;
        public Vector3 mMatchEffPos = Vector3.zero;

        /// <summary>
        /// Each child name in the static fields must exist under root, or FindChild yields null and
        /// the lookup throws. Both labels start at "0" to match realMyScore and realMatchScore,
        /// which also start at 0.
        /// </summary>
        public ArenaBiFen(
            BaseUI baseUI,
            GameObject root 
            )
            : base(baseUI, root)
        {        
            mMyKill = root.transform.FindChild(myKill).gameObject.GetComponent<UILabel>();
            myScale = root.transform.FindChild(myIcon).gameObject.GetComponent<TweenScale>();

            mMatchKill = root.transform.FindChild(matchkill).gameObject.GetComponent<UILabel>();
            matchScale = root.transform.FindChild(matchIcon).gameObject.GetComponent<TweenScale>();

            mMyEffect = root.transform.FindChild(myEffName).gameObject.GetComponent<NGUIParticle>();
            mMatchEffect = root.transform.FindChild(matchEffName).gameObject.GetComponent<NGUIParticle>();

            mMyKill.text = Convert.ToString(0);
            mMatchKill.text = Convert.ToString(0);
            
        }

        /// <summary>
        /// Each pooled instance is handed back to the pool before it is detached, and each effect
        /// field is then nulled, so a second call skips both blocks.
        /// </summary>
        public override void Destory()
        {
            if(mMyEffect != null && mMyEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mMyEffect.mInstance);
                mMyEffect.UnHandleMatche();
                mMyEffect = null;
            }

            if (mMatchEffect != null && mMatchEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mMatchEffect.mInstance);
                mMatchEffect.UnHandleMatche();
                mMatchEffect = null;
            }
            
            base.Destory();
        }

		/// <summary>
		/// A side reacts only when its score differs from the last one recorded, so passing the
		/// same pair again does nothing. Both sides use the same pos, so if both scores change,
		/// both particles fly from one point.
		/// </summary>
		public void ChangeScore(int myScore,int matchScore, Vector3 pos)
        {

            if (mMyKill != null && realMyScore != myScore)
            {
                Vector3 screenPos = ToUIScreenPos(pos);

				// If a previous particle is still in flight, it goes back to the pool before a new
				// one is attached, so fast successive scores never hold two instances.
				if (mMyEffect.mInstance != null)
				{
					ParticlePoolManager.GetSingleton().RetrieveInstant(mMyEffect.mInstance);
					mMyEffect.UnHandleMatche();
				}

				mMyEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji").ParticleGO);
				TweenPosition tweenPos = mMyEffect.gameObject.GetComponent<TweenPosition>();
				// The centred UI position from ToUIScreenPos is shifted by the local offsets of
				// mRoot's parent and grandparent to give the tween's start point.
				tweenPos.from = screenPos - mRoot.transform.parent.parent.localPosition - mRoot.transform.parent.localPosition;
				tweenPos.ResetToBeginning();
				tweenPos.PlayForward();
				// The delegate reads realMyScore when it runs, not when it is created. If another
				// score arrives mid-flight, the label jumps straight to the newest value.
				tweenPos.SetOnFinished(delegate() { 
					mMyKill.text = Convert.ToString(realMyScore);

					if(mMyEffect.mInstance != null)
					{
						ParticlePoolManager.GetSingleton().RetrieveInstant(mMyEffect.mInstance);
						mMyEffect.UnHandleMatche();
					}
				});
				
				realMyScore = myScore;
                mMyEffPos = pos;
                myScale.ResetToBeginning();
                
                myScale.GetComponent<TweenScale>().PlayForward();
            }


            if (mMatchKill != null && realMatchScore != matchScore)
            {  
                // This side uses the same active-size scaling and centring as above.
                Vector3 screenPos = ToUIScreenPos(pos);

				if (mMatchEffect.mInstance != null)
				{
					ParticlePoolManager.GetSingleton().RetrieveInstant(mMatchEffect.mInstance);
					mMatchEffect.UnHandleMatche();
				}

				mMatchEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji_hong").ParticleGO);
				TweenPosition tweenPos = mMatchEffect.gameObject.GetComponent<TweenPosition>();
				tweenPos.from = screenPos - mRoot.transform.parent.parent.localPosition - mRoot.transform.parent.localPosition;
				tweenPos.ResetToBeginning();
				tweenPos.PlayForward();
				tweenPos.SetOnFinished(delegate() {
					mMatchKill.text = Convert.ToString(realMatchScore);

					if(mMatchEffect.mInstance != null)
					{
						ParticlePoolManager.GetSingleton().RetrieveInstant(mMatchEffect.mInstance);
						mMatchEffect.UnHandleMatche();
					}
				});
							   

                realMatchScore = matchScore;
                mMatchEffPos = pos;
                matchScale.ResetToBeginning();
                matchScale.GetComponent<TweenScale>().PlayForward();
            }
        }


        /// <summary>
        /// Scales the camera's pixel coordinates to the UI's active size, then moves the origin to
        /// the screen centre. With a 1920x1080 camera and a 1280x720 active size, the centre pixel
        /// (960,540) becomes (640,360) and then (0,0). z keeps the camera depth, because the
        /// subtracted vector has z 0.
        /// </summary>
        private Vector3 ToUIScreenPos(Vector3 worldPos)
        {
            Vector3 screenPos = CameraManager.GetSingleton().Camera.WorldToScreenPoint(worldPos);
            float ratioW = UIManager.GetSingleton().activeWidth / CameraManager.GetSingleton().Camera.pixelWidth;
            float ratioH = UIManager.GetSingleton().activeHeight / CameraManager.GetSingleton().Camera.pixelHeight;

            screenPos.x *= ratioW;
            screenPos.y *= ratioH;

            screenPos -= new Vector3(UIManager.GetSingleton().activeWidth / 2, UIManager.GetSingleton().activeHeight / 2);
            return screenPos;
        }

        /// <summary>
        /// While a particle's tween is enabled, its start point is recalculated from the stored
        /// world position, so a moving camera does not leave the start behind. Both effect fields
        /// are dereferenced without a check, so this must not run after Destory has nulled them.
        /// </summary>
        public void Update()
        {
            TweenPosition pos = mMyEffect.gameObject.GetComponent<TweenPosition>();
            if (pos.enabled)
            {
                Vector3 screenPos = ToUIScreenPos(mMyEffPos);
                pos.from = screenPos - mRoot.transform.parent.parent.localPosition - mRoot.transform.parent.localPosition;
            }

            pos = mMatchEffect.gameObject.GetComponent<TweenPosition>();
            if (pos.enabled)
            {
                Vector3 screenPos = ToUIScreenPos(mMatchEffPos);
                pos.from = screenPos - mRoot.transform.parent.parent.localPosition - mRoot.transform.parent.localPosition;
            }


        }
      
    }

}
