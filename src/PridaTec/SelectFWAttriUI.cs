/*
 * A BaseUI module whose Open creates a 2D UI at Level_1000 and then runs RefreshFWAttri with the
 * given wujiang id and fuwen index. Init creates the persistent member and event receiver. Each
 * Open creates a NonPersistenLogicMember that Close destroys with the UI. OnEvent always returns
 * false.
 */
using UnityEngine;
using System;
using NetProto;

namespace PridaTec
{
	class SelectFWAttriUI : BaseUI
	{
		class NonPersistenLogicMember
		{

			public void Destory()
			{
			}
		}

		class PersistenLogicMember
		{
		}
		string mUIName = "";
		NonPersistenLogicMember mNonPersistenLogicMember;
		PersistenLogicMember mPersistenLogicMember;
		EventReceiver mEventReceiver;
		void RegistNonPersistenEvent()
		{
		
		}
		void UnRegistNonPersistenEvent()
		{
		
		}
		
		void RegistPersistenEvent()
		{
		}
		void UnRegistPersistenEvent()
		{
		}

		public override void Init()
		{
			mPersistenLogicMember = new PersistenLogicMember();
			mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			RegistPersistenEvent();
			mState = UIModulesState.init;
		}
		
		
		public override void UnInit()
		{
			UnRegistUpdate();
			UnRegistPersistenEvent();
			mEventReceiver = null;
			mState = UIModulesState.unInit;
		}
		
		public override void Close()
		{
			if (mState == UIModulesState.open)
			{
				UnRegistNonPersistenEvent();
				mNonPersistenLogicMember.Destory();
				mNonPersistenLogicMember = null;
				mUI2DBase.Hide();
				Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
				mUI2DBase = null;
				mState = UIModulesState.close;
			}

		}
		
		bool OnEvent(Event evt)
		{
			return false;
		}
		
		public override void Update(float deltaTime)
		{
	
		}
		
		public void Open(int wujiangid, int fuwenindex)
		{
			if (mState == UIModulesState.open)
			{
				return;
			}
			// Created per open and discarded in Close, unlike mPersistenLogicMember, which lives
			// from Init on.
			mNonPersistenLogicMember = new NonPersistenLogicMember();

			mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

			mState = UIModulesState.open;
			RegistNonPersistenEvent();
			mUI2DBase.Show();
			RefreshFWAttri(wujiangid, fuwenindex);
		}

		void AttriClick(GameObject obj)
		{
			// Parses the text after the first underscore: a name such as Attr_3 gives 3. A name
			// with no underscore makes IndexOf return -1, so the whole name is parsed.
			int index = int.Parse(obj.name.Substring(obj.name.IndexOf("_")+1));
		}

		void RefreshFWAttri(int wujiangid, int fuwenindex)
		{
			WuJiangInfo wujiang = PlayState.mainPlayer.GetWuJiangDataByID(wujiangid);
			for(int i = 0; i < 6; i++)
			{

			}
			// Needs a wujiang found for wujiangid and a fuwenindex within WujiangFuwen; otherwise
			// this indexing throws.
			for(int i = 0; i < wujiang.WujiangFuwen[fuwenindex].Cfg.attri.Length; i++)
			{
			}
		}

		void SendChangeAttri(int _wujiangid, int _fuwenindex, int _fuwenAttri)
		{

		}
	}
}
