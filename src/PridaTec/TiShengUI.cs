/*
 * Builds a screen of four feature sections under ScrollView/Table (ShengQi, TianFu, FuWen,
 * JinJie). Each section has a button that opens another UI module once that section's opening
 * condition is reached. Init and UnInit handle the parts that outlive one opening. Open creates
 * the 2D UI, hides the UIs beneath it, hooks the TopUI back button, binds the four buttons, marks
 * locked sections and registers red points. Close undoes those steps. mState moves init → open →
 * close → unInit, and Open and Close both test it, so a repeated call does nothing.
 */
using UnityEngine;

namespace PridaTec
{
    public class TiShengUI : BaseUI
    {
        //UI名称
        string mUIName = "TiShengUI";
        //部件地址
        string mShengQi = "ScrollView/Table/ShengQi";
        string mTianFu = "ScrollView/Table/TianFu";
        string mFuWen = "ScrollView/Table/FuWen";
        string mJinJie = "ScrollView/Table/JinJie";
        /// <summary>
        /// The AnNiu children are the clickable objects that Open binds to the four click handlers.
        /// </summary>
        string mShengQiANNIU = "ScrollView/Table/ShengQi/AnNiu";
        string mTianFuANNIU = "ScrollView/Table/TianFu/AnNiu";
        string mFuWenANNIU = "ScrollView/Table/FuWen/AnNiu";
        string mJinJieANNIU = "ScrollView/Table/JinJie/AnNiu";
        /// <summary>
        /// TiShi children are red-point targets; Open registers the ShengQi, FuWen and JinJie ones.
        /// </summary>
        string mSQtishi = "ScrollView/Table/ShengQi/TiShi";
        string mTFtishi = "ScrollView/Table/TianFu/TiShi";
        string mFWtishi = "ScrollView/Table/FuWen/TiShi";
        string mJJtishi = "ScrollView/Table/JinJie/TiShi";
        /// <summary>
        /// These labels sit under each section's KaiQi object, which Open activates only when that
        /// section's condition is not reached.
        /// </summary>
        string mSQkaiqi = "ScrollView/Table/ShengQi/KaiQi/Label";       //未开启提示
        string mTFkaiqi = "ScrollView/Table/TianFu/KaiQi/Label";        //未开启提示
        string mFWkaiqi = "ScrollView/Table/FuWen/KaiQi/Label";        //未开启提示
        string mJJkaiqi = "ScrollView/Table/JinJie/KaiQi/Label";        //未开启提示
        string mScrollView = "ScrollView";


        //组件池
        //订阅事件池
        //组建对象池
        //逻辑状态池
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Fetched from the ScrollView object in Open; its Table child is the object moved when
            /// TianFuGuid is set.
            /// </summary>
            public UIScrollView scrollView;

            public void Destory()
            {
            }
        }

        //天赋预跳转
        public static bool TianFuGuid = false;

        /// <summary>
        /// Created fresh in every Open and destroyed and set to null in Close, so it holds values
        /// only while mState is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        //持久逻辑成员
        
        //订阅事件池
        //组建对象池
        //逻辑状态池
        class PersistenLogicMember
        {
        }

        /// <summary>
        /// Created in Init and kept across openings; the class declares no members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;

        //事件接收器
        private EventReceiver mEventReceiver;

        ////////////////////////////////////////////////////////////////////////////////////////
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
        /// Sets up what survives between openings: the persistent holder and an EventReceiver wired
        /// to OnEvent, which answers false to every event. It ends with mState set to init.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Undoes Init only; it does not call Close, so it leaves mUI2DBase and the open-time
        /// registrations as they are.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open(int type = 0)
        {
            // Returning here keeps a second Open from creating another 2D UI and binding the
            // buttons and red points a second time.
            if (mState == UIModulesState.open)
            {
                return;
            }

            //创建对象池
            mNonPersistenLogicMember = new NonPersistenLogicMember();


            //创建对象
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000,
                UI2DBase.IntractiveWhitSceneType.Default);

            //显示对象
            mUI2DBase.Show();

            //隐藏下面的UI
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            //UI状态打开
            mState = UIModulesState.open;

            //Topui注册返回监听
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(101048), null);

           //注册本地监听事件
            RegistNonPersistenEvent();

            //监听按钮事件  防止连点
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengQiANNIU).gameObject, UIButtonDelayMgr.eBIND.Delay_1,
                new UIEventListener.VoidDelegate[] { OnShengQiClick });
            // All four bindings use Delay_1 and a single handler each. The handlers test the
            // opening condition again themselves, so binding a locked section's button is
            // harmless.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTianFuANNIU).gameObject, UIButtonDelayMgr.eBIND.Delay_1,
                new UIEventListener.VoidDelegate[] { OnTianFuClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFuWenANNIU).gameObject, UIButtonDelayMgr.eBIND.Delay_1,
                new UIEventListener.VoidDelegate[] { OnFuWenClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinJieANNIU).gameObject, UIButtonDelayMgr.eBIND.Delay_1,
                new UIEventListener.VoidDelegate[] { OnJinJieClick });

            //获得物体
            mNonPersistenLogicMember.scrollView = mUI2DBase.GetComponent<UIScrollView>(mUI2DBase.GameObject.transform, mScrollView);
            //天赋预调转，更改表的位置
            if (TianFuGuid)
            {
                // Moving Table to a fixed local position scrolls the list to the TianFu section.
                // Clearing the static flag right after means it affects only the first Open after
                // something sets it.
                mNonPersistenLogicMember.scrollView.gameObject.transform.FindChild("Table").transform.localPosition = new Vector3(-600, -239.71f, 0);
                TianFuGuid = false;
            }
            // The four checks use condition ids 9, 19, 10 and 1 for ShengQi, TianFu, FuWen and
            // JinJie, the same ids the click handlers use. A section whose condition is reached is
            // left as the prefab has it; Open never deactivates KaiQi.
            if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9), true))
            {
				// Activates the section's KaiQi overlay and fills its label with the shared
				// CommonUtils.mJingJianTiShiStr text.
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengQi).FindChild("KaiQi").gameObject.SetActive(true);
				mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSQkaiqi).text = CommonUtils.mJingJianTiShiStr;
			}
			if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(19), true))
            {
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTianFu).FindChild("KaiQi").gameObject.SetActive(true);
				mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTFkaiqi).text = CommonUtils.mJingJianTiShiStr;
			}
			if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10), true))
            {
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFuWen).FindChild("KaiQi").gameObject.SetActive(true);
				mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mFWkaiqi).text = CommonUtils.mJingJianTiShiStr;
			}
			if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1), true))
            {
				mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinJie).FindChild("KaiQi").gameObject.SetActive(true);
				mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJJkaiqi).text = CommonUtils.mJingJianTiShiStr;
			}
			//注册小红点
			Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengFuWenRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mFWtishi));
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengFuWenRedPoint>().ChangeState(EEventName.EN_NONE);  //第一次注册并不会让红点显示，手动刷新下
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengPyxRedPoint>().RegisterGameObject(mUI2DBase.FindChild(mSQtishi).gameObject);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengPyxRedPoint>().ChangeState(EEventName.EN_NONE);
            // HunsiLvelUpRedPoint is registered on the JinJie TiShi object but, unlike the two red
            // points above, gets no ChangeState call here.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiLvelUpRedPoint>().RegisterGameObject(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJJtishi).gameObject);
            //打开界面后事件
            OpenPost();
        }

        /// <summary>
        /// Registered with TopUI in Open as the back action, so the TopUI back button closes this
        /// screen.
        /// </summary>
        private void OnClickClose(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Every click handler calls GuideEnd first, so a guide step tied to the button ends even
        /// when the feature is locked. It then fetches the same condition id that Open checked and
        /// tests it through the field-based ReachCondition overload. If the condition fails, it
        /// returns with no message; the KaiQi label set in Open is the only hint. Otherwise it
        /// opens the target module without closing this screen.
        /// </summary>
        void OnShengQiClick(GameObject obj)
        {
			//引导计算位置
			GuideUI.Instance().GuideEnd(obj.GetInstanceID());
			//开启情况
			OpeningCondition result = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9);
            if (!CommonUtils.ReachCondition(result.gKCondition, result.levelCondition, result.arenaStage, result.victoryCount))
            {
				return;
			}
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxSmeltUI>().Open();
        }
        void OnTianFuClick(GameObject obj)
        {
			//引导计算位置
			GuideUI.Instance().GuideEnd(obj.GetInstanceID());
			//开启情况
			OpeningCondition result = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(19);
            if (!CommonUtils.ReachCondition(result.gKCondition, result.levelCondition, result.arenaStage, result.victoryCount))
            {
				return;
			}
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().Open();
        }
        void OnFuWenClick(GameObject obj)
        {
			//引导计算位置
			GuideUI.Instance().GuideEnd(obj.GetInstanceID());
			//开启情况
			OpeningCondition result = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
            if (!CommonUtils.ReachCondition(result.gKCondition, result.levelCondition, result.arenaStage, result.victoryCount))
            {
				return;
			}
            // FuWenUI is opened in its OnlyFuWen configuration.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
        }
        void OnJinJieClick(GameObject obj)
        {
			//引导计算位置
			GuideUI.Instance().GuideEnd(obj.GetInstanceID());
			//开启情况
			OpeningCondition result = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(1);
            if (!CommonUtils.ReachCondition(result.gKCondition, result.levelCondition, result.arenaStage, result.victoryCount))
            {
				return;
			}
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(1, 1);
        }

        /// <summary>
        /// Runs only while open, so the back button and any other caller can both call it without
        /// doing the work twice. RestoreHideAll brings back the UIs hidden in Open. The red points
        /// are unregistered before Destory2DUI removes the objects they were given. mUI2DBase and
        /// the non-persistent holder are cleared, so the next Open builds everything again.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                //显示其他界面
                Singleton<UIManager>.GetSingleton().RestoreHideAll();

                //注销返回按钮
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                //注销本地聆听事件
                UnRegistNonPersistenEvent();

                //注销小红点
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengFuWenRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TiShengPyxRedPoint>().UnRegisterGameObject();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<HunsiLvelUpRedPoint>().UnRegisterGameObject();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                //关闭界面后事件
                ClosePost();
            }
        }

        /// <summary>
        /// Every event is answered with false.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            return false;
        }

        public override void Update(float deltaTime)
        {
        }

    }
}
