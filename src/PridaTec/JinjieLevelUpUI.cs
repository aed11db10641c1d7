/*
 * Shows an advancement result panel that compares old attribute bonuses, passed into Open, with
 * current ones read from JieyinUI for a slot index. Open creates the UI, fills the labels, starts
 * a tween whose end spawns arrow particles, and registers Update. Update counts unscaled time and
 * enables the OK button's collider after half a second. OK ends the guide step, closes the panel
 * and posts a red-point event.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    class JinjieLevelUpUI : BaseUI
    {
        //新加的正式UI ，可以声明服务器数据等
        class PersistenLogicMember
        {

        };

        //重进战斗需要重新初始化的UI，
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Slot index passed to JieyinUI.GetCurShuXing to read the current attributes; Open
            /// sets it from its third argument.
            /// </summary>
            public int mKengweiIndex = 0;
            /// <summary>
            /// Seconds of unscaled time since Open, added to in Update.
            /// </summary>
            public float detaltimes = 0;

            public void Destory()
            {

            }
            /// <summary>
            /// Old attribute values, indexed the same way as attValue; Open replaces this with the
            /// caller's list, so it needs at least five entries.
            /// </summary>
            public List<int> hShuXing = new List<int>();
            /// <summary>
            /// Stays true until the OK button is enabled, so the enabling in Update runs once.
            /// </summary>
            public bool isStart = true;//粒子爆炸开始播放
        };

        string mUIName = "JinjieLevelUpUI";

        /// <summary>
        /// Labels for the old values, filled from hShuXing at the same index.
        /// </summary>
        string[] attValue = new string[] 
        { 
            "AttriValue/attackValue" ,
            "AttriValue/spellValue" ,
            "AttriValue/armorValue" , 
            "AttriValue/spellresValue",
            "AttriValue/hpValue"
        };

        /// <summary>
        /// Labels for the new values, filled from GetCurShuXing at the same index i as attValue.
        /// </summary>
        string[] attValueNext = new string[] 
        {
            "AttriValueNext/attackValue",
            "AttriValueNext/armorValue",
            "AttriValueNext/spellValue",
            "AttriValueNext/spellresValue",
            "AttriValueNext/hpValue" 
        };
        string okbtn = "Btn_Ok";

        /// <summary>
        /// Arrow particle objects, one per attribute row, each created when the arrow tween
        /// finishes.
        /// </summary>
        string[] mParticlJianTou = new string[]
        {
            "AttriValueNext/attackValue/Particle",
            "AttriValueNext/armorValue/Particle" ,
            "AttriValueNext/spellValue/Particle" , 
            "AttriValueNext/spellresValue/Particle",
            "AttriValueNext/hpValue/Particle"
        };

        PersistenLogicMember mPersistenLogicMember = null;

        NonPersistenLogicMember mNonPersistenLogicMember = null;


        EventReceiver mEventReceiver = null;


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
            mEventReceiver = new EventReceiver(OnEvent);
            // Both events are registered in Init and removed in UnInit; OnEvent returns false for
            // each of them.
            mEventReceiver.RegisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver.UnregisterEvent(EEventName.EN_KengWei_AttriUpdate_FYUnlock);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Update is removed before mNonPersistenLogicMember is nulled, since Update reads
                // that object on every tick.
                UnRegistUpdate();//注销update
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost("");
            }
        }
        bool OnEvent(Event evt)
        {
            return false;
        }
        /// <summary>
        /// 打开升阶
        /// </summary>
        /// <param name="Level">当前阶数</param>
        /// <param name="shuxing">属性数值</param>
        public void Open(int Level,List<int> shuxing,int kengweiindex  = 1)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,
            UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            // The OK button is bound and then its collider is disabled, so it cannot be clicked
            // until Update enables it.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, okbtn).gameObject, 4, new UIEventListener.VoidDelegate[] { OKBtn }, null, null, false);
            CommonUtils.GetComponent<BoxCollider>(mUI2DBase, okbtn).enabled = false;
            mNonPersistenLogicMember.mKengweiIndex = kengweiindex;
            mNonPersistenLogicMember.hShuXing.Clear();
            // The Clear acts on the fresh default list, which is then replaced by a reference to
            // the caller's list.
            mNonPersistenLogicMember.hShuXing = shuxing;
            // When the arrow tween finishes, ShowParticle creates the particles on every attribute
            // row.
            CommonUtils.GetComponent<TweenPosition>(mUI2DBase, "JianTou/attarsprite1").AddOnFinished(ShowParticle);
            RefreshUI();

            //音效
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UI_StarUp", UISoundManager.UISoundType._force, 0f);

            //声明update
           RegistUpdate();
            OpenPost();
        }

        /// <summary>
        /// 粒子播放
        /// </summary>
        private void ShowParticle()
        {
            for (int i = 0; i < mParticlJianTou.Length; i++)
            {
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticlJianTou[i]).HandleCreate(null);
            }
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        private void RefreshUI()
        {
            for (int i = 0; i < attValue.Length; i++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attValueNext[i]).GetComponent<UILabel>().text = "+" + (int)JieyinUI.GetCurShuXing(mNonPersistenLogicMember.mKengweiIndex)[i];
            }
            for (int i = 0; i < attValue.Length; i++)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attValue[i]).GetComponent<UILabel>().text = "+" + mNonPersistenLogicMember.hShuXing[i];
            }
        }
        public override void Update(float deltaTime)
        {
            // Unscaled time keeps the delay running even when the game's time scale is zero. For
            // example, frames of 0.3 s and 0.25 s reach 0.55 s and enable OK.
            mNonPersistenLogicMember.detaltimes += Time.unscaledDeltaTime;
            if (mNonPersistenLogicMember.detaltimes >= 0.5 && mNonPersistenLogicMember.isStart)
            {
                ParticlShow();
            }
        }

        //延时结束后才可点击ok
        private void ParticlShow()
        {
            CommonUtils.GetComponent<BoxCollider>(mUI2DBase, okbtn).enabled = true;
            mNonPersistenLogicMember.isStart = false;
        }

        private void OKBtn(GameObject obj)
        {
            // The guide is told this button was used before the panel closes, and the red-point
            // event is posted afterwards.
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            Close();

            //给界面红点通知发送消息
             Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JIEYINREDPOINT));
        }

        /// <summary>
        /// Reads the unlock data for the given stage values and returns its five attributes in
        /// attValue order: attack, spell, armor, spell resistance, hp.
        /// </summary>
        private List<int> AddAttackValue(int jie,int curjie)
        {
            KengWeiUnlock unlockInfo = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockDictInfo(jie, curjie);
            int attack = 0;
            int spell = 0;
            int armor = 0;
            int spellRes = 0;
            int hp = 0;
            attack = (int)unlockInfo.attack;
            spell = (int)unlockInfo.spell;
            armor = (int)unlockInfo.armor;
            spellRes = (int)unlockInfo.spellRes;
            hp = (int)unlockInfo.hp;
            List<int> newList = new List<int>();
            newList.Add(attack);
            newList.Add(spell);
            newList.Add(armor);
            newList.Add(spellRes);
            newList.Add(hp);
            return newList;
        }
    }
}
