/*
 * Plays a story region. Enter starts the region and waits for the loading screen's continue click.
 * On that click, the region's CoroutineData list is queued and run; when that queue reports
 * finished, or at once if the list is empty, Finish updates a player counter, opens the top UI and
 * the first normal stage, and plays the main-city music.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using NetProto;


namespace PridaTec
{
    /// <summary>
    /// 剧情驱动
    /// </summary>
    public class MovieController : BaseController
    {
        public MovieController(Region region)
            : base(region)
        {
            // The region's list is held by reference, so the Clear in Exit empties the region's
            // list as well.
            mEnterLuaFunName = region.mEnterLuaFunName;
        }

        public override BattleType GetType()
        {
            return BattleType.BTTYPE_Movie;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        List<CoroutineData> mEnterLuaFunName = null;
        CoroutineQueue mEnterLuaQueue;
        public void Enter()
        {
            un.enter();
            eventReceiver.RegisterEvent(EEventName.EN_LOADING_UI_CONTINUE_ONCLICK);

            NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().PregressFinish();
            Singleton<ConnectDetectSystem>.GetSingleton().SetupCareNet();
        }

        public override void Exit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_LOADING_UI_CONTINUE_ONCLICK);
            mEnterLuaFunName.Clear();
            mEnterLuaQueue = null;
            base.Exit();
        }

        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_LOADING_UI_CONTINUE_ONCLICK:
                    // An empty list skips the queue and finishes at once.
                    if (mEnterLuaFunName.Count > 0)
                    {
                        mEnterLuaQueue = new CoroutineQueue(eventReceiver);
                        Queue<CoroutineData> cr = new Queue<CoroutineData>();
                        for (int i = 0; i < mEnterLuaFunName.Count; i++)
                        {
                            cr.Enqueue(mEnterLuaFunName[i]);
                        }
                        mEnterLuaQueue.Push(cr);
                        mEnterLuaQueue.Go();
                    }
                    else
                    {
                        Finish();
                    }
                    break;
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    {
                      
                        // The InstanceID is compared so that finish events from other queues are
                        // ignored.
                        if (System.Convert.ToInt32(evt.GetParam("InstanceID")) == mEnterLuaQueue.InstanceID)
                        {
                            Finish();
                        }
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        void Finish()
        {
            Singleton<ConnectDetectSystem>.GetSingleton().CareNet();
            int m = 0;
            // An empty value counts as 0, and the stored value goes up by one. For example, "2"
            // becomes "3".
            string s = PlayState.mainPlayer.GetPlayerVaris("ZJKSJQ");
            if (!s.Equals(""))
            {
                m = System.Convert.ToInt32(s);
            }
            PlayState.mainPlayer.SetPlayerVaris("ZJKSJQ", (m + 1).ToString());

            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().Open();
            // Opens chapter 1, stage 1 at normal difficulty.
            ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);
            Singleton<RegionBackGroundMusic>.GetSingleton().PlayMainCityMusic();
        }
    }
}
