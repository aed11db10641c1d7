/*
 * Shows the arena emote panel and plays short emote animations for the local player and the
 * opponent. Open builds the UI, caches the self and enemy widgets and works out their slide-in
 * start and end positions. Picking an emote in the panel calls PlayMyseleTween, which sends the
 * emote to the server, posts a local event and plays the animation and sound. Emotes from other
 * players arrive through PlayTween, or through PlayDelay plus Update, which count down and play
 * the emote later. Close resets the send counter and the delay state, so each opening starts
 * fresh.
 */
using UnityEngine;
using System;
using NetProto;

namespace PridaTec
{
    public class ArenaBiaoqingUI : BaseUI
    {
        //不持久事件成员放入非持久类中
        public static NonPersistenLogicMember mNonPersistenLogicMember;

        private string mUIName = "JJcBiaoQingUI";
        private string mBtn = "Btn";
        private string mBiaoqing= "BiaoqingDiban";

        /// <summary>
        /// Sprite-animation prefixes indexed by emote index 0–5, parallel to SoundPath; for example
        /// index 0 selects prefix "dtbq_5_" with sound "Expression/Angry", so both arrays must keep
        /// the same order and length.
        /// </summary>
        private string[] BiaoqingIndex = { "dtbq_5_", "dtbq_4_", "dtbq_3_", "dtbq_2_", "dtbq_1_", "dtbq_6_" };

        private string mself = "MySelf";
        private string enemy = "Enemy";

        //表情音效
        private string[] SoundPath = new string[] {  "Expression/Angry", "Expression/Cry", "Expression/Laugh",
                                                     "Expression/Praise", "Expression/Sigh","Expression/Amazed" };

        /// <summary>
        /// Seconds left before a delayed emote plays; Update only counts down while it is above
        /// zero, so 0 means nothing is pending.
        /// </summary>
        public float delayTime = 0;
        /// <summary>
        /// Emote index for the pending delayed emote; -1 is the reset value set by Close.
        /// </summary>
        public int delayId = -1;
        /// <summary>
        /// Guid of the player whose emote is pending; Update compares it with the main player's
        /// guid to choose which side animates.
        /// </summary>
        public int delayPlayerId;
        private EventReceiver mEventReceiver;
        
        private GameObject Biaoqing;//表情盘
        private GameObject Myself;
        private GameObject Enemy;

        private Vector3 MyselfV3To = new Vector3(0, 0, 0);
        private Vector3 EnemyV3To = new Vector3(0, 0, 0);
        private Vector3 Myself3From = new Vector3(0, 0, 0);
        private Vector3 EnemyV3From = new Vector3(0, 0, 0);

        /// <summary>
        /// True while the emote panel is shown; ClickBtn and ClickBiaoqing flip it to track
        /// visibility.
        /// </summary>
        private bool IsClose;   //表情框是否打开
        /// <summary>
        /// Send counter starting at 1 and checked against BiaoqingMax in ClickBtn; with BiaoqingMax
        /// 4 the panel opens for Num 1, 2 and 3, so three emotes can be sent per opening.
        /// </summary>
        private int Num = 1;    //发送表情的次数

        //注册不持久UI事件
        private void RegistNonPersistenEvent()
        {
        }

        //反注册不持久UI事件
        private void UnRegistNonPersistenEvent()
        {
        }

        //初始化
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        //反初始化
        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //关闭
        public override void Close()
        {
            if(mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                delayId = -1;
                delayTime = 0;
                delayPlayerId = 0;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                // Resets the per-opening send limit so the next Open allows the full count again.
                Num = 1;
            }
        }
        //消息分发
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            return false;
        }

        //帧更新
        public override void Update(float deltaTime)
        {
            // The delay only counts down while open; once delayTime drops to zero or below the
            // condition fails, so each PlayDelay fires at most once.
            if (mState == UIModulesState.open && delayTime > 0) //效果延迟，在对方做出技能效果后自己也展示特效
            {
                delayTime -= deltaTime;
                // Example: delayTime 0.5 with 0.2 s frames gives 0.3, 0.1, then -0.1, so the emote
                // plays on the third frame.
                if (delayTime <= 0)
                {
                    // A delayed emote for the main player goes through PlayMyseleTween, which also
                    // sends the network message; any other guid goes through PlayTween.
                    if (delayPlayerId == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        PlayMyseleTween(delayId);
                    }
                    else
                    {
                        PlayTween(delayPlayerId, delayId);
                    }
                }
            }
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.InValid);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");
            //表情按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBtn).gameObject,
                4, new UIEventListener.VoidDelegate[] { ClickBtn });

            Biaoqing = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBiaoqing).gameObject;
            Myself = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mself).gameObject;
            Enemy = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, enemy).gameObject;

            // The second TweenScale on each widget drives the end of the animation; when it
            // finishes, EndSelf or EndEnemy hides the widget again.
            Myself.GetComponents<TweenScale>()[1].onFinished.Add(new EventDelegate(EndSelf));
            Enemy.GetComponents<TweenScale>()[1].onFinished.Add(new EventDelegate(EndEnemy));

            // The positions set up in the prefab are the resting targets, and the slide-in start
            // points are offset from them horizontally.
            MyselfV3To = new Vector3(Myself.transform.localPosition.x, Myself.transform.localPosition.y, Myself.transform.localPosition.z);
            EnemyV3To = new Vector3(Enemy.transform.localPosition.x, Enemy.transform.localPosition.y, Enemy.transform.localPosition.z);
            // The self emote slides in from 162 units to the right, and the enemy emote slides in
            // from 170 units to the left.
            Myself3From = MyselfV3To + new Vector3(162, 0, 0);
            EnemyV3From = EnemyV3To - new Vector3(170, 0, 0);

            Myself.SetActive(false);
            Enemy.SetActive(false);

            RegistUpdate();
        }

        //打开表情盘
        private void ClickBtn(GameObject obj)
        {
            // Once Num reaches BiaoqingMax, a message box is shown instead of the panel.
            if (Num >= ChatSystem.mChatConfig.BiaoqingMax)
            {
                HunsiEnterUI.BoxMsg(StrTable.getStr(100253));
                return;
            }
            if (!IsClose)
            {
                Biaoqing.SetActive(true);
                //往表情盘上添加点击事件
                for (int i = 0; i < Biaoqing.transform.childCount; i++)
                {
                    if (Biaoqing.transform.GetChild(i).GetComponent<UIEventListener>() == null)
                    {
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, Biaoqing.transform.GetChild(i).gameObject, 4, new UIEventListener.VoidDelegate[] { ClickBiaoqing });
                    }
                }
                IsClose = true;
            }
            else
            {
                Biaoqing.SetActive(false);
                IsClose = false;
            }
        }

        //发送表情
        private void ClickBiaoqing(GameObject obj)
        {
            // Panel children can only be clicked while the panel is shown, when IsClose is true,
            // so this normally resets it to false and the next button press reopens the panel.
            if (!IsClose)
            {
                IsClose = true;
            }
            else
            {
                IsClose = false;
            }
            Biaoqing.SetActive(false);
            Myself.SetActive(false);
            // Child objects named "1" to "6" map to emote indices 0 to 5; any other name plays
            // nothing, but Num is still incremented.
            switch (obj.name)
            {
                case "1":
                    PlayMyseleTween(0);
                    break;
                case "2":
                    PlayMyseleTween(1);
                    break;
                case "3":
                    PlayMyseleTween(2);
                    break;
                case "4":
                    PlayMyseleTween(3);
                    break;
                case "5":
                    PlayMyseleTween(4);
                    break;
                case "6":
                    PlayMyseleTween(5);
                    break;
            }
            Num++;
        }

        /// <summary>
        /// Bqindex must be 0–5 because it indexes both BiaoqingIndex and SoundPath; it is sent to
        /// the server as an unsigned int before those lookups.
        /// </summary>
        private void PlayMyseleTween(int Bqindex)
        {
            //发送表情网络消息
            MsgBiaoQing biao_qing = new MsgBiaoQing();		//客户端表情包消息
            biao_qing.biao_qing = (uint)Bqindex;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgBiaoQing, biao_qing, ENetSession.ENS_C2S);

            //播放自己表情事件
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SEND_BIAOQING_SELF);
            evt.AddParam("id", PlayState.mainPlayer.Attribute.mGuid);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            //播放表情动效
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().mState != UIModulesState.open)
            {
                Myself.transform.GetComponent<TweenPosition>().from = Myself3From;
                Myself.transform.GetComponent<TweenPosition>().to = MyselfV3To;
            }
            else
            {
                Myself.transform.GetComponent<TweenPosition>().from = Myself3From + new Vector3(0, 175, 0);
                Myself.transform.GetComponent<TweenPosition>().to = MyselfV3To + new Vector3(0, 175, 0);
            }
            
            Myself.transform.GetComponent<TweenPosition>().ResetToBeginning();
            Myself.transform.GetComponent<TweenPosition>().PlayForward();
            Myself.SetActive(true);

            // The sprite name is cleared before a new prefix is assigned, so the previous emote's
            // frame does not stay visible.
            Myself.transform.GetChild(0).GetComponent<UISprite>().spriteName = "";
            Myself.transform.GetChild(0).GetComponent<UISpriteAnimation>().namePrefix = BiaoqingIndex[Bqindex];
            
            //自己表情动效(大的)
            Myself.GetComponents<TweenScale>()[1].ResetToBeginning();
            Myself.GetComponents<TweenScale>()[1].PlayForward();
            Myself.GetComponents<TweenScale>()[0].ResetToBeginning();
            Myself.GetComponents<TweenScale>()[0].PlayForward();

            Singleton<UISoundManager>.GetSingleton().PlayUISound(SoundPath[Bqindex], UISoundManager.UISoundType._force, 0.3f);
        }

        /// <summary>
        /// Posts EN_SEND_BIAOQING_SELF for any guid, but animates the enemy widget only when the
        /// guid is not the main player; unlike PlayMyseleTween, it sends nothing to the server.
        /// </summary>
        public void PlayTween(int guid, int Bqindex)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SEND_BIAOQING_SELF);
            evt.AddParam("id", guid);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            if (guid != PlayState.mainPlayer.Attribute.mGuid)
            {
                // While the PVPResult module is open, the enemy slide runs 185 units lower.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().mState != UIModulesState.open)
                {
                    Enemy.transform.GetComponent<TweenPosition>().from = EnemyV3From;
                    Enemy.transform.GetComponent<TweenPosition>().to = EnemyV3To;
                }
                else
                {
                    Enemy.transform.GetComponent<TweenPosition>().from = EnemyV3From + new Vector3(0, -185, 0);
                    Enemy.transform.GetComponent<TweenPosition>().to = EnemyV3To + new Vector3(0, -185, 0);
                }
                
                Enemy.transform.GetComponent<TweenPosition>().ResetToBeginning();
                Enemy.transform.GetComponent<TweenPosition>().PlayForward();
                Enemy.SetActive(true);

                Enemy.transform.GetChild(0).GetComponent<UISprite>().spriteName = "";
                Enemy.transform.GetChild(0).GetComponent<UISpriteAnimation>().namePrefix = BiaoqingIndex[Bqindex];

                Enemy.GetComponents<TweenScale>()[1].ResetToBeginning();
                Enemy.GetComponents<TweenScale>()[1].PlayForward();
                Enemy.GetComponents<TweenScale>()[0].ResetToBeginning();
                Enemy.GetComponents<TweenScale>()[0].PlayForward();
                Singleton<UISoundManager>.GetSingleton().PlayUISound(SoundPath[Bqindex], UISoundManager.UISoundType._force, 0.3f);
            }
        }

        /// <summary>
        /// The delay is stored only when the UI is open and CommonUtils.IsVisableByRot accepts its
        /// root; a new call replaces any pending delayed emote.
        /// </summary>
        public void PlayDelay(int playerGuid,int index,float delayTime)
        {
            if (mState == UIModulesState.open && CommonUtils.IsVisableByRot(mUI2DBase.GameObject))
            {
                delayPlayerId = playerGuid;
                delayId = index;
                this.delayTime = delayTime;
            }
        }

        //动画结束关闭特效
        private void EndSelf()
        {
            Myself.SetActive(false);
        }

        private void EndEnemy()
        {
            Enemy.SetActive(false);
        }

        public class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
        }
    }
}
