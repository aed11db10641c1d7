/*
 * A popup that shows an icon, a title and a value line, in one of two looks picked by the type
 * passed to Open. Type 1 uses the mJuQing texture pair and its title string, and every other type
 * uses the mRenWu pair. The strings in the list are formatted into the TitleValue label according
 * to how many there are. Init must run before Open, because Init creates the event receiver. Close
 * destroys the 2D UI and then posts EN_DELEGATE_UI_CLOSE with the ConditionPrompt type.
 */
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{

    public class NewTiShiForJQandRWUI : BaseUI
    {
        /// <summary>
        /// These paths are looked up relative to the created 2D UI; mParticle is nested under the
        /// Icon node.
        /// </summary>
        private string mUIName = "NewTiShiForJQandRWUI";
        private string mCloseBtn = "Btm";
        private string mTitle = "Title";
        private string mTitleValue = "TitleValue";
        private string mIcon = "Icon";
        private string mParticle = "Icon/Particle";

        /// <summary>
        /// Each look sets a main texture and a matching alpha texture on the same UITexture.
        /// </summary>
        private string mJuQingTexture = "XTTS_juqing";
        private string mJuQingAlpha = "XTTS_juqing_Alpha";

        private string mRenWuTexture = "XTTS_richangrenwu";
        private string mRenWuAlpha = "XTTS_richangrenwu_Alpha";

        /// <summary>
        /// Lives only between Open and Close; Open creates a new one each time and Close drops it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public List<string> mValue = new List<string>();
            public void Destory()
            {
            }
        }

        /// <summary>
        /// Created once in Init and kept across every open and close cycle.
        /// </summary>
        class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;

        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {

        }
        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// The receiver must exist before any Regist call, since those calls register through it.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(int type, List<string> Value)
        {
            // A second Open while the popup is showing returns here, so the new type and values
            // are not applied.
            if (mState == UIModulesState.open)
            {
                return;
            }

          
            mNonPersistenLogicMember = new NonPersistenLogicMember();

    


            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000);
            mUI2DBase.Show("");
            mState = UIModulesState.open; 

            UITexture Icon = CommonUtils.GetComponent<UITexture>(mUI2DBase, mIcon);

            // Only the exact value 1 picks the first look; for example, 0 or 2 both get the mRenWu
            // textures and title.
            if (type == 1)
            {
                CommonUtils.SetUIMainTexture(Icon, mJuQingTexture);
                CommonUtils.SetUIAlphaTexture(Icon, mJuQingAlpha);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle).text = StrTable.getStr(100838u);
            }
            else
            {
                CommonUtils.SetUIMainTexture(Icon, mRenWuTexture);
                CommonUtils.SetUIAlphaTexture(Icon, mRenWuAlpha);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitle).text = StrTable.getStr(100839u);
            }

            // With three or more strings only the first three are used. With none, the label keeps
            // its prefab text. A null list throws here.
            if (Value.Count > 2)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitleValue).text = string.Format(StrTable.getStr(100840u), Value[0], Value[1], Value[2]);
            }
            else if (Value.Count == 2)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitleValue).text = string.Format(StrTable.getStr(100841u), Value[0], Value[1]);
            }
            else if (Value.Count == 1)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mTitleValue).text = string.Format("{0}", Value[0]);
            }


            NGUIParticle ngui = CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, mParticle);

            // HandleCreate must run first, because mInstance is read on the next line to scale the
            // effect.
            ngui.HandleCreate(null);

            ngui.mInstance.transform.localScale = new Vector3(250f, 250f, 250f);

           

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseBtn).gameObject, 9, mBtn_OkOnClick);


            RegistNonPersistenEvent();

        }

        private void mBtn_OkOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Does anything only while open. It unregisters events before it drops the logic member
        /// and destroys the UI, and the close event is posted only after the state is set.
        /// </summary>
        public override void Close()
        {

            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_DELEGATE_UI_CLOSE);

                e.AddParam("Type", DelegateOpenUIMgr.DelegateOpenUIType.ConditionPrompt);
                EventManager.GetSingleton().PostEvent(e);

              

            }
        }



        private bool OnEvent(Event evt)
        {
            // Returns false for every event.
            return false;
        }

        public override void Update(float deltaTime)
        {

        }
    }
}
