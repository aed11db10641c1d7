/*
 * Queues arena kill notices and plays them one at a time on a shared banner. ShowKillInfo appends
 * a normal entry for each kill and, when the local player's kills fall close enough together, a
 * marker entry carrying the streak count. Update, called every frame, plays the entry at
 * mPlayIndex only while nothing is playing. Starting a notice sets mIsPlay, and whichever root
 * tween finishes calls AniFinish, which clears the flag and hides the root so the next entry can
 * start.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
	public class ArenaKillUI:SubBaseUI
	{
		/// <summary>
		/// One queued notice: either a kill with both units' server ids, owners and portrait
		/// indices, or, when mLianSha is above 1, a streak marker built with every id set to zero.
		/// </summary>
		private class KillInfo
		{
			public int mAttacker;
			public int mTarget;
			public int mAttackPlayerId;
			public int mTargetPlayerId;
			public int mAttackerIndex;
			public int mTargetIndex;
			public float mKillTime;
			public int mLianSha=1;

			public KillInfo(int attackPlayerId,int targetPlayerId,int attacker,int target)
			{
				mAttackPlayerId=attackPlayerId;
				mTargetPlayerId= targetPlayerId;
				mAttacker=attacker;
				mTarget=target;
				mKillTime=Time.time;
			}
		}

		private bool mIsPlay;
		private int mPlayIndex;
		private UILabel mLabel;
		private UISprite mBeiJing;
		/// <summary>
		/// Indexed by streak count minus one: a normal kill (mLianSha 1) shows entry 0, and the
		/// streak texts cover counts 2 to 5.
		/// </summary>
		private string[] lianShaText=new string[]{StrTable.getStr(101139),StrTable.getStr(101242),StrTable.getStr(101243),StrTable.getStr(101244),StrTable.getStr(101245)};
		
		private List<KillInfo> mListKill=new List<KillInfo>();
		/// <summary>
		/// Frame times of kills the local player made on units owned by someone else, oldest first;
		/// read backwards to count the current streak.
		/// </summary>
		private List<float> mSelfTime=new List<float>();
		
		public ArenaKillUI(BaseUI baseUI, GameObject root):base(baseUI, root)
		{
			mIsPlay=false;
			mPlayIndex=0;
			
			mLabel=root.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
			mBeiJing=root.transform.FindChild("BeiJing").gameObject.GetComponent<UISprite>();

			root.GetComponent<TweenScale>().SetOnFinished(AniFinish);
			root.GetComponent<TweenAlpha>().SetOnFinished(AniFinish);
		}
		
		public override void Destory()
		{
			mPlayIndex=0;
			mIsPlay=false;
			mListKill.Clear();
			mSelfTime.Clear();
			
			Object.Destroy(mRoot);
			
			base.Destory();
		}
		
		#region Add Function
		public void ShowKillInfo(WuJiang attack,WuJiang target)
		{
			// A target whose server id is already anywhere in the queue is ignored, including
			// kills that have already played, because entries are never removed before Destory.
			if(mListKill.Find(xxx=>xxx.mTarget==target.GuidFromServer)!=null)
				return;
			
			//加入击杀列表
		    KillInfo info= new KillInfo(attack.ParentPlayerGUID,target.ParentPlayerGUID,attack.GuidFromServer,target.GuidFromServer);
			info.mAttackerIndex=attack.WuJiangInfo.Index;
			info.mTargetIndex=target.WuJiangInfo.Index;
			mListKill.Add(info);

			if(attack.ParentPlayerGUID==PlayState.mainPlayer.Attribute.mGuid&&target.ParentPlayerGUID!=PlayState.mainPlayer.Attribute.mGuid)
				mSelfTime.Add(info.mKillTime);
				
				//计算连杀数
				int lianShaCount=1;
			if(attack.ParentPlayerGUID==PlayState.mainPlayer.Attribute.mGuid&&target.ParentPlayerGUID!=PlayState.mainPlayer.Attribute.mGuid)
			{
				// Counts back from the newest time while each gap is at most mMultTimeDelta. With
				// times 10, 12, 13 and a delta of 3, the gaps 1 and 2 both pass, giving 3; with
				// 10, 20, 21 the gap of 10 stops the walk at 2.
				for(int i=mSelfTime.Count-1;i>0;i--)
				{
					if(mSelfTime[i]-mSelfTime[i-1]>Singleton<FightCfg>.GetSingleton().mMultTimeDelta)
						break;
					lianShaCount++;
				}
			}
			
			if(lianShaCount>1)
			{
				// The marker goes in right after the kill that made the streak, so Update shows
				// the kill first and the streak text next; sounds are played only for counts 2 to
				// 5.
				KillInfo k=new KillInfo(0,0,0,0);
				k.mLianSha=lianShaCount;
				mListKill.Add(k);
				
				//播放连杀音效
				if(lianShaCount<=5)
					Singleton<SoundManager>.GetSingleton().PlayMusic(string.Format("Other/MultiKill_{0}", lianShaCount), 1f, false, 0.5f);
			}
		}
		#endregion
		
		#region private function
		private void AniFinish()
		{
			mIsPlay=false;
			mRoot.SetActive(false);
		}
		#endregion
		
		public void Update()
		{
			// A normal kill plays only when nothing is playing and the current entry is not a
			// marker; the scale tween's delay is 1 second when more entries wait behind it and 1.5
			// seconds when it is the last.
			if(!mIsPlay&&mPlayIndex<mListKill.Count&&mListKill[mPlayIndex].mLianSha==1)
			{
				mRoot.SetActive(true);
				
				//没有播放
				mIsPlay=true;
				
				//播放普通击杀
				KillInfo info= mListKill[mPlayIndex++];
				UITweener tweenAlpha;
				
				mRoot.GetComponent<UIWidget>().alpha=1;

				mRoot.GetComponent<TweenScale>().ResetToBeginning();
				mRoot.GetComponent<TweenScale>().PlayForward();
				
				//播放击杀时间
				if(mPlayIndex<mListKill.Count)
					mRoot.GetComponent<TweenScale>().delay = 1f;
				else
					mRoot.GetComponent<TweenScale>().delay = 1.5f;
				
				//播放背景
				mBeiJing.alpha=0;
				tweenAlpha=mBeiJing.gameObject.GetComponent<TweenAlpha>();
				tweenAlpha.ResetToBeginning();
				
				tweenAlpha.PlayForward();
				
				//播杀头像
				mLabel.text=lianShaText[info.mLianSha-1];
				
				Transform rootLink=mRoot.transform.FindChild("Left");
				rootLink.gameObject.SetActive(true);
				tweenAlpha=rootLink.gameObject.GetComponent<TweenPosition>();
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
				
				// JS_di1 frames the side that belongs to the local player, JS_di2 any other owner.
				if(info.mAttackPlayerId==PlayState.mainPlayer.Attribute.mGuid)
				{
					CommonUtils.SetIcon(rootLink.FindChild("DiKuang").gameObject.GetComponent<UISprite>(),"JS_di1");
				}
				else
				{
					CommonUtils.SetIcon(rootLink.FindChild("DiKuang").gameObject.GetComponent<UISprite>(),"JS_di2");
				}
				
				// The heroes were taken when the kill was queued, so a unit removed since still shows.
				PlayerHeadImg head=Player.GetSmallHeadImg((uint)info.mAttackerIndex);
				CommonUtils.SetIcon(rootLink.FindChild("TouXiang").gameObject.GetComponent<UISprite>(),head.headImgAltas,head.headImg);
				
				rootLink=mRoot.transform.FindChild("Right");
				rootLink.gameObject.SetActive(true);
				tweenAlpha=rootLink.gameObject.GetComponent<TweenPosition>();
				tweenAlpha.ResetToBeginning();
				tweenAlpha.PlayForward();
				
				if(info.mTargetPlayerId==PlayState.mainPlayer.Attribute.mGuid)
				{
					CommonUtils.SetIcon(rootLink.FindChild("DiKuang").gameObject.GetComponent<UISprite>(),"JS_di1");
				}
				else
				{
					CommonUtils.SetIcon(rootLink.FindChild("DiKuang").gameObject.GetComponent<UISprite>(),"JS_di2");
				}
				
				head=Player.GetSmallHeadImg((uint)info.mTargetIndex);
				CommonUtils.SetIcon(rootLink.FindChild("TouXiang").gameObject.GetComponent<UISprite>(),head.headImgAltas,head.headImg);
			}
			else if(!mIsPlay&&mPlayIndex<mListKill.Count&&mListKill[mPlayIndex].mLianSha!=1)
			{
				// A streak marker is dropped when any later marker is queued. With markers at 3
				// and 5 and a kill at 4, index 3 is skipped, the kill at 4 plays, then the marker
				// at 5 shows the larger count.
				for(int i=mPlayIndex+1;i<mListKill.Count;i++)
					if(mListKill[i].mLianSha!=1)
				{
					mPlayIndex++;
					
					return ;
				}
				
				//播放背景
				mRoot.SetActive(true);
				
				mIsPlay=true;
				
				//播放连杀
				KillInfo info= mListKill[mPlayIndex++];
				
				// Counts above five clamp to the last text, so a streak of 7 shows entry 4.
				mLabel.text=lianShaText[Mathf.Min(info.mLianSha,lianShaText.Length)-1];

				mRoot.GetComponent<TweenAlpha>().ResetToBeginning();
				mRoot.GetComponent<TweenAlpha>().PlayForward();
				
				mRoot.transform.FindChild("Left").gameObject.SetActive(false);
				mRoot.transform.FindChild("Right").gameObject.SetActive(false);

				//播放背景
				TweenAlpha tweenAlpha;
				mBeiJing.alpha=0;
				tweenAlpha=mBeiJing.gameObject.GetComponent<TweenAlpha>();
				tweenAlpha.ResetToBeginning();

				tweenAlpha.PlayForward();
			}
		}
	}
}
