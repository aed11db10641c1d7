/*
 * Hosts two switchable sub-panels, PyxConfigUI and FuWenConfigUI, inside one 2D UI, with a toggle
 * bar to move between them. Open records the formation type and count limit, builds the UI, hides
 * the FuWen toggle when its opening condition is not reached, and hooks up the TopUI back button
 * and red points. It then picks the first panel through SelectConfig. SelectConfig creates each
 * sub-panel the first time it is shown and refreshes it on every call. Close undoes all of this in
 * reverse, and PutOnOrOffFromSrv applies server put-on or take-off results to the Pyx panel.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using ProtoBuf;
using NetProto;
using System.Security.Cryptography;
namespace PridaTec
{
    public class PyxAndFuWenConfigUI : BaseUI
    {
        #region 界面功能

        string mUIName = "PyxAndFuWenConfigUI";

        #region Toggle切换
        /// <summary>
        /// The last path segments, "Pyx" and "FuWen", must match the object names that
        /// ToggleConfigChange compares against, or a toggle click selects nothing.
        /// </summary>
        string mTogglePyx = "Toggle/Pyx";
        string mToggleFuWen = "Toggle/FuWen";
        #endregion

        #region 摩银
        Transform mPyxTrans;
        public PyxConfigUI mPyxConfigUI;
        string mPyxRoot = "PyxRoot";
        #endregion

        #region 符文
        Transform mFuWenTrans;
        public FuWenConfigUI mFuWenConfigUI;
        /// <summary>
        /// Set by Open, where a negative value falls back to 5 and zero is kept. It reaches
        /// PyxConfigUI only through the constructor, so it changes nothing once the Pyx panel
        /// exists.
        /// </summary>
        int mFormationCountLimit = 5;
        string mFuWenRoot = "FuWenRoot";
        #endregion

        /// <summary>
        /// Pyx and FuWen show the toggle bar so the user can switch panels. OnlyPyx and OnlyFuWen
        /// hide the bar, which locks the screen to one panel.
        /// </summary>
        public enum ConfigName
        {
            Pyx,
            FuWen,
            OnlyPyx,
            OnlyFuWen
        }

        public override void Init()
        {

        }
        public override void UnInit()
        {

        }
        /// <summary>
        /// A second call while the UI is open returns at once, so handlers and red points are not
        /// registered twice. Example: Open(t, -1) stores 5 as the limit, while Open(t, 0) stores 0.
        /// </summary>
        public void Open(eFormationType fType, int formationCountLimit = 5, ConfigName configName = ConfigName.Pyx)
        {
            if (mState == UIModulesState.open)
                return;

            // The formation type goes into shared PlayState rather than a field of this class.
            PlayState.CurZhenRong = fType;
            mFormationCountLimit = formationCountLimit;
            if (mFormationCountLimit < 0)
                mFormationCountLimit = 5;
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mPyxTrans = mUI2DBase.FindChild(mPyxRoot);
            mFuWenTrans = mUI2DBase.FindChild(mFuWenRoot);
            // Both toggles share one handler, which works out from the active toggle which one
            // fired.
            mUI2DBase.FindChild(mTogglePyx).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleConfigChange));
            mUI2DBase.FindChild(mToggleFuWen).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleConfigChange));
        
            //设置符文入口可见性
            OpeningCondition cond = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(10);
            // This hides only the FuWen toggle. A caller that passes ConfigName.FuWen or OnlyFuWen
            // still opens the FuWen panel.
            if (!CommonUtils.ReachCondition(cond.gKCondition, cond.levelCondition, cond.arenaStage, cond.victoryCount))
            {
                mUI2DBase.FindChild(mToggleFuWen).gameObject.SetActive(false);
            }

            mUI2DBase.Show("");
            // Paired with RestoreHideAll in Close, which brings back the UIs hidden here.
            UIManager.GetSingleton().HideAll(mUI2DBase);
            // When the UI goes inactive, the effects of every job entry in the Pyx panel are
            // released. Close clears this callback before it hides the UI.
            mUI2DBase.mActiveChangeCallback = (active) =>
            {
                if (!active)
                {
                    if (mPyxConfigUI != null)
                    {
                        foreach (var v in mPyxConfigUI.mJobConfigUI)
                        {
                            v.Value.ReleaseEffect();
                        }
                    }
                }
            };
            mState = UIModulesState.open;
            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // The back button routes to OnClickClose. Close calls UnRegisterBackEvent to remove
            // it.
            topUI.RegisterBackEvent(OnClickClose , StrTable.getStr(100919) , new List<PublicEnum.MoneyType>()
            {
                PublicEnum.MoneyType.MT_MLJC,
                PublicEnum.MoneyType.MT_RedDiamond,
                PublicEnum.MoneyType.MT_BlueDiamond,
                PublicEnum.MoneyType.MT_JinBi
            });
            // Must run after mPyxTrans and mFuWenTrans are looked up, because SelectConfig uses
            // both of them directly.
            SelectConfig(configName);
            RedPointSystem.GetSingleton().GetRedPoint<FuWenYeQianRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "Toggle/FuWen/Red"));
            RedPointSystem.GetSingleton().GetRedPoint<FuWenRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "FuWenRoot/FuWenPeiYang/HongDian"));
            OpenPost();
        }
        /// <summary>
        /// Acts only when the UI is open. The active-change callback is cleared first so that the
        /// Hide call below does not run it. The sub-panels are destroyed before the UI itself, and
        /// Close also removes the red-point bindings that Open added.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mUI2DBase.mActiveChangeCallback = null;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                if (mPyxConfigUI != null)
                {
                    mPyxConfigUI.Destory();
                    mPyxConfigUI = null;
                }
                if (mFuWenConfigUI != null)
                {
                    mFuWenConfigUI.Destory();
                    mFuWenConfigUI = null;
                }
                mPyxTrans = null;
                mFuWenTrans = null;
                RedPointSystem.GetSingleton().GetRedPoint<FuWenYeQianRedPoint>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<FuWenRedPoint>().UnRegisterGameObject();
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                UIManager.GetSingleton().RestoreHideAll();
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }
        /// <summary>
        /// Besides closing, this resets the TipsForPyxEnter red point to EN_NONE.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            Close();
            RedPointSystem.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState(EEventName.EN_NONE);
        }
        /// <summary>
        /// Does nothing while the UI is closed. The job UI is keyed by kw_index. mw_pos - 1 turns
        /// the position into a zero-based site index, so position 1 plays the effect on
        /// mPyxInlaySite[0].
        /// </summary>
        public void PutOnOrOffFromSrv(MsgMoWenPutOn info, MsgMoWenAttrUpdateType putType = MsgMoWenAttrUpdateType.E_MWAT_PUT_ON)
        {
            if (mState == UIModulesState.open)
            {
                mPyxConfigUI.Refresh();
                if (putType == MsgMoWenAttrUpdateType.E_MWAT_PUT_ON)
                {
                    mPyxConfigUI.mJobConfigUI[info.mw_index.kw_index].mPyxInlaySite[info.mw_index.mw_pos - 1].PlayInlayEffect();
                }
                if (putType == MsgMoWenAttrUpdateType.E_MWAT_PUT_ON)
                {
                    // Put-on and take-off each play their own sound, and any other update type
                    // plays none.
                    UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_043", UISoundManager.UISoundType._force);
                }
                else if (putType == MsgMoWenAttrUpdateType.E_MWAT_TAKE_OFF)
                {
                    UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_062", UISoundManager.UISoundType._force);
                }
            }
        }

        /// <summary>
        /// onChange fires for the toggle turning off as well as the one turning on. The handler
        /// goes on only when the active toggle of group 11 is on and is the one that raised the
        /// event, or when no current toggle is set. Otherwise it ends the guide step for the active
        /// toggle, if there is one, and returns.
        /// </summary>
        void ToggleConfigChange()
        {
            UIToggle toggle = UIToggle.GetActiveToggle(11);
            if (toggle == null || !toggle.value || (UIToggle.current != toggle && UIToggle.current != null))
            {
                if (null != toggle && null != toggle.gameObject)
                {
                    GuideUI.Instance().GuideEnd(toggle.gameObject.GetInstanceID());
                }
                return;
            }
            // Dispatch is by GameObject name, which ties these string literals to the toggle paths
            // above.
            if (toggle.gameObject.name.Equals("Pyx"))
            {
                SelectConfig(ConfigName.Pyx);
            }
            else if (toggle.gameObject.name.Equals("FuWen"))
            {
                GuideUI.Instance().GuideEnd(toggle.gameObject.GetInstanceID());
                SelectConfig(ConfigName.FuWen);

            }
        }
        /// <summary>
        /// Shows one root and hides the other. A sub-panel is built once with the config it was
        /// first given and is reused after that, so a later call with another variant only changes
        /// the toggle bar's visibility.
        /// </summary>
        public void SelectConfig(ConfigName config)
        {
            if (config == ConfigName.Pyx || config == ConfigName.OnlyPyx)
            {
                mPyxTrans.gameObject.SetActive(true);
                mFuWenTrans.gameObject.SetActive(false);
                if (mPyxConfigUI == null)
                {
                    mPyxConfigUI = new PyxConfigUI(this, mPyxTrans.gameObject, mFormationCountLimit, config);
                }
                mPyxConfigUI.Refresh();
                if (config == ConfigName.OnlyPyx)
                {
                    mUI2DBase.FindChild("Toggle").gameObject.SetActive(false);
                }
                else
                {
                    mUI2DBase.FindChild("Toggle").gameObject.SetActive(true);
                }
            }
            else if (config == ConfigName.FuWen || config == ConfigName.OnlyFuWen)
            {
                mPyxTrans.gameObject.SetActive(false);
                mFuWenTrans.gameObject.SetActive(true);
                if (mFuWenConfigUI == null)
                {
                    mFuWenConfigUI = new FuWenConfigUI(this, mFuWenTrans.gameObject, config);
                }
                mFuWenConfigUI.Refresh();
                if (config == ConfigName.OnlyFuWen)
                {
                    mUI2DBase.FindChild("Toggle").gameObject.SetActive(false);
                }
                else
                {
                    mUI2DBase.FindChild("Toggle").gameObject.SetActive(true);
                }
            }
        }
        #endregion
    }
}
