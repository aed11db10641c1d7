/*
 * Shows a popup for one opening condition, with its name, texture and an effect, and closes it
 * from a single Look button. The registered open event does not build the UI itself: it wraps the
 * id in a DelegateOpengGamePlayUI and hands it to DelegateOpenUIMgr. Open creates the 2D UI, fills
 * it through Refresh, shows it and marks the state open. Close reverses these steps and posts a
 * close event tagged ConditionPrompt. Handle scans all flagged conditions and requests a popup for
 * each newly reached one, marking it in a player variable. Init must run before any open event
 * arrives, and UnInit unregisters the same event name.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class OpenGamePlayUI : BaseUI
    {
        /// <summary>
        /// Child object names looked up under the created UI root; mUIName is the UI resource
        /// passed to Create2DUI.
        /// </summary>
        private string mUIName = "OpenGamePlayUI";
        private string mName = "Name";
        private string mIcon = "Icon";
        private string mEffect = "Effect";
        private string mLook = "LookBtn";
      
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Effect component found in Open; it is created there, and deleted and nulled in Close.
        /// </summary>
        private NGUIParticle mParticle;

        public PersistenLogicMember mPersistenLogicMember;

        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_OpenGamePlayUI);
            mPersistenLogicMember = new PersistenLogicMember();
        }

        public override void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_OpenGamePlayUI);
            mEventReceiver = null;
        }

        public void Open(int id)
        {
            // Guard against a second Open: while already open it returns at once, so the new id is
            // ignored and no second UI is created.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);

            // The lookup can return null; the popup is still shown, but Refresh is skipped and
            // only an error is logged.
            OpeningCondition mOpeningCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(id);


            // The Look button's only action is OnClickLook, which closes the popup.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mLook).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickLook }, null, null, false);
            
            mParticle = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();
            mParticle.HandleCreate();

            // Puts the effect's first child at the Effect node's origin after HandleCreate.
            mParticle.transform.GetChild(0).localPosition = Vector3.zero;
                
            if (mOpeningCondition != null)
            {
                Refresh(mOpeningCondition);
            }
            else
            {
                Debug.LogError("Opening Condition error Id = " + id);
            }
            mUI2DBase.Show("");
            // The state is set only after the UI exists, so Close acts once and a repeated Close
            // does nothing.
            mState = UIModulesState.open;
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_008", UISoundManager.UISoundType._force, 0f);

            OpenPost();
        }

        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                if (mParticle != null)
                {
                    mParticle.HandleDelete();
                    mParticle = null;
                }
                
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                // Listeners of EN_DELEGATE_UI_CLOSE receive ConditionPrompt as the type of the UI
                // that just closed.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);
                evt.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                ClosePost("");
            }
        }
        //---------------------------------------------event-----------------------------------

        public void OnClickLook(GameObject go)
        {
            this.Close();
        }

        public class PersistenLogicMember
        {
            public PersistenLogicMember()
            {

            }
        }
        //---------------------------------------------------------
        public void Refresh(OpeningCondition oc)
        {
            mUI2DBase.GameObject.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = oc.name;

            UITexture mIconTexture = mUI2DBase.GameObject.transform.FindChild(mIcon).gameObject.GetComponent<UITexture>();
            // The icon texture loads through the delay manager, and the callback resizes the
            // widget to the loaded texture's own width and height.
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mIconTexture, oc.logTex, null, 2, delegate(UITexture texture)
            {
                texture.height = texture.mainTexture.height;
                texture.width = texture.mainTexture.width;
            });
        }
   
        //------------------------------------------------------------------------------------------ 
   
        private bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();

            switch (evtName)
            {
                case EEventName.EN_OPEN_OpenGamePlayUI:
                    {
                        // The "ID" parameter is converted to int; Convert.ToInt32 throws if it is
                        // absent or cannot be converted.
                        Singleton<DelegateOpenUIMgr>.GetSingleton().Open(new DelegateOpengGamePlayUI(Convert.ToInt32(evt.GetParam("ID"))));
                        break;
                    }
            }
            // Always returns false, whatever the event.
            return false;
        }

        public void Handle()
        {
            PlayState.mainPlayer.SycDefaultEmBattle();
            foreach (var v in Singleton<OpeningConditionProperty>.GetSingleton().mOpeningCondition)
            {
                if (!v.Value.mHandleOpenUIWhitProgrammer)
                {
                    continue;
                }

                // The marker key is built from the dictionary key, so condition 7 uses the player
                // variable "QKK_7".
                string strKey = string.Format("QKK_{0}", v.Key);
                // A stored "1" means this condition was already prompted, so it is skipped; the
                // mark is set before the open request, so each reached condition prompts only
                // once.
                if (PlayState.mainPlayer.GetPlayerVaris(strKey).Equals("1"))
                {
                    continue;
                }

                if (CommonUtils.ReachCondition(v.Value, true))
                {
                    PlayState.TiShiOpenID(v.Value.id);
                    PlayState.mainPlayer.SetPlayerVaris(strKey, "1");
                    Singleton<DelegateOpenUIMgr>.GetSingleton().Open(new DelegateOpengGamePlayUI(v.Key));
                }
            }
        }
    }
}
