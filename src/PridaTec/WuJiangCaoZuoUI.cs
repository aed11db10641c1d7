/*
 * Shows a tab bar over a backdrop and switches between the WuJiangRongQi and CallCradUI modules.
 * Open creates the "GuideSubUISBack" backdrop at Level_1000 under the main UI at Level_1500. It
 * binds the LieBiao and ZhaoHuan buttons to TabsOnClick, highlights the requested tab and opens
 * that tab's module. TabsOnClick maps the clicked object's name to an OperType, lets ZhaoHuan
 * through only when opening condition 11 is met, and then highlights and switches. Close releases
 * the backdrop through Destory, destroys the main UI and calls ClosePost.
 */
using ResourceControl;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class WuJiangCaoZuoUI : BaseUI
    {
        /// <summary>
        /// None is what TabsOnClick falls back to for an unknown name. OpenSelectOper has no case
        /// for None or BuZhen, so those open nothing.
        /// </summary>
        public enum OperType
        {
            None,
            BuZhen,
            LieBiao,
            ZhaoHuan
        }
        #region  组件相关成员及访问

        private string mUIName="WuJiangCaoZuo";
        private string mBuZhenBtn = "XuanXiang/BuZhen";
        private string mBuZhenLable = "XuanXiang/BuZhenLabel";

        private string mLieBiaoBtn = "XuanXiang/LieBiao";
        private string mLieBiaoLable = "XuanXiang/LieBiaoLabel";

        private string mZhaoHuanBtn = "XuanXiang/ZhaoHuan";
        private string mZhaoHuanLable = "XuanXiang/ZhaoHuanLabel";

        #endregion

        #region 自动释放容器

        #region 非持久化对象
        /// <summary>
        /// Owns the backdrop UI for one opening. Destory hides and destroys it and sets it to null,
        /// so a second call does nothing.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UI2DBase mBackUI2DBase = null;

            // 水晶阵型上的武将
            public bool[] lockKengWei = null;

            public void Destory()
            {
                if (mBackUI2DBase != null)
                {
                    mBackUI2DBase.Hide();
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mBackUI2DBase);
                    mBackUI2DBase = null;
                }
            }
        }

        #endregion

        #region 持久化对象
        private class PersistenLogicMember
        {
        }
        #endregion

        #endregion

        #region 中间变量数据
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;

        private EventReceiver mEventReceiver = null;
        #endregion

        #region 事件响应及RegistEvent
        // 非持久化注册
        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {
        }

        // 持久化注册
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }
        #endregion

        #region 基础UI继承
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

        /// <summary>
        /// Only acts when not open. The backdrop is created before the main UI. Only the LieBiao
        /// and ZhaoHuan buttons are bound, with delay 0. Tabs are highlighted and the module opened
        /// before Show, and OpenPost runs after the state becomes open.
        /// </summary>
        public void Open(OperType type, bool[] lockKengWei = null)
        {
            if (mState != UIModulesState.open)
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();
                mNonPersistenLogicMember.lockKengWei = lockKengWei;

                mNonPersistenLogicMember.mBackUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("GuideSubUISBack", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                mNonPersistenLogicMember.mBackUI2DBase.Show();
     

                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);

                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLieBiaoBtn).gameObject, 0,
                    new UIEventListener.VoidDelegate(TabsOnClick));
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhaoHuanBtn).gameObject, 0,
                    new UIEventListener.VoidDelegate(TabsOnClick));

                RefreshSelectTabs(type);
                OpenSelectOper(type);
                mUI2DBase.Show();
                mState = UIModulesState.open;

                RegistNonPersistenEvent();
                OpenPost();
            }
        }


        /// <summary>
        /// Releases the backdrop before the main UI and sets the state to close before ClosePost
        /// runs.
        /// </summary>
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
                ClosePost();
            }
        }

        public override void Update(float deltaTime)
        {

        }

       
        #endregion
        #region 业务逻辑

        // 点击tab
        void TabsOnClick(GameObject obj)
        {
            // Names are matched exactly. Any other name keeps None, which clears every highlight
            // and opens nothing.
            OperType opertype = OperType.None;
            if (obj.name.Equals("BuZhen"))
            {
                opertype = OperType.BuZhen;

            }
            else if (obj.name.Equals("LieBiao"))
            {
                opertype = OperType.LieBiao;
            }
            else if (obj.name.Equals("ZhaoHuan"))
            {
                opertype =OperType.ZhaoHuan;
            }

            // 召唤是否已开启
            if(opertype == OperType.ZhaoHuan)
            {
                // ZhaoHuan needs a record for condition 11 and ReachCondition returning true.
                // Otherwise the click is dropped and the current tab stays as it is.
                var data=Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
                if (data == null || !CommonUtils.ReachCondition(data.gKCondition, data.levelCondition, data.arenaStage, data.victoryCount, false))
                    return;
            }

            RefreshSelectTabs(opertype);
            OpenSelectOper(opertype);
        }

        // 刷新tab
        void RefreshSelectTabs(OperType type)
        {
            // The selected tab's icon is shown through alpha and its label gets a white gradient.
            // The other tabs are hidden and use the blue top and bottom gradient pair.
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mBuZhenBtn),
                type == OperType.BuZhen);
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mLieBiaoBtn),
                   type == OperType.LieBiao);
            CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mZhaoHuanBtn),
                type == OperType.ZhaoHuan);


            UILabel buzhenLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBuZhenLable);
            buzhenLabel.gradientTop = type == OperType.BuZhen ? Color.white : new Color(0.0078f, 0.4627f, 0.686f);
            buzhenLabel.gradientBottom = type == OperType.BuZhen ? Color.white : new Color(0.0117f, 0.6745f, 0.8745f);

            UILabel liebiaoLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mLieBiaoLable);
            liebiaoLabel.gradientTop = type == OperType.LieBiao ? Color.white : new Color(0.0078f, 0.4627f, 0.686f);
            liebiaoLabel.gradientBottom = type == OperType.LieBiao ? Color.white : new Color(0.0117f, 0.6745f, 0.8745f);

            UILabel zhaohuanLabel = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhaoHuanLable);
            zhaohuanLabel.gradientTop = type == OperType.ZhaoHuan ? Color.white : new Color(0.0078f, 0.4627f, 0.686f);
            zhaohuanLabel.gradientBottom = type == OperType.ZhaoHuan ? Color.white : new Color(0.0117f, 0.6745f, 0.8745f);

        }

        // 开启选中的UI
        void OpenSelectOper(OperType type)
        {
            // Closes the other module before opening the selected one, so this path leaves only
            // one of the two open.
            switch (type)
            {
                case OperType.LieBiao:
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangRongQi>().Open();
                    break;
                case OperType.ZhaoHuan:
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WuJiangRongQi>().Close();
Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().Open();
                    break;
            }
        }
        #endregion
    }
}
