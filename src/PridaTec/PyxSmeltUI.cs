/*
 * Drives a panel where the player spends mMoLiJinCui to smelt once or in a batch, with a 3D model
 * shown inside the NGUI panel. Open builds the panel, wires the buttons, creates the model and
 * fills the cost labels. Each smelt click plays a "Dead" clip on the model, puts the button into
 * its wait state and starts a coroutine that sends the request half a second later.
 * ServerReturnSmelt ends that wait, stores the new smelt count and opens DrawPrizeDialog, whose
 * button repeats the same smelt. The model, its NGUI parent and any stored coroutine live in one
 * NonPersistenLogicMember that exists only between Open and Close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class PyxSmeltUI : BaseUI
    {
        /// <summary>
        /// Holds everything that must exist only while the panel is open; Close disposes it through
        /// Destory and drops the reference, and Open builds a fresh one.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public FxDynamicModel mUIModel;
            public NGUIParticle mUIModelParent;
            public Coroutine mCoroutine;
            /// <summary>
            /// Tears down in a fixed order: stop the coroutine, detach and remove the model, then
            /// release the NGUI parent's match. Each field is nulled after use, so a second call
            /// finds nothing left to do.
            /// </summary>
            public void Destory()
            {
                if (mCoroutine != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mCoroutine);
                    mCoroutine = null;
                }
                if (mUIModel != null)
                {
                    // The model is unhooked from the particle parent and its transform is pulled
                    // out of the panel hierarchy before removal, so destroying the panel
                    // afterwards cannot also destroy the model's GameObject as a child.
                    mUIModel.mNGUIParticleParent = null;
                    mUIModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mUIModel.mID, false);
                    FxDyanmcModelManager.Instance().Update(0);
                    mUIModel = null;
                }
                if (mUIModelParent != null)
                {
                    // UnHandleMatche undoes the HandleMatche done in CreateUIModel before the
                    // parent component is deleted.
                    mUIModelParent.UnHandleMatche();
                    mUIModelParent.HandleDelete();
                    mUIModelParent = null;
                }
            }
        }

        /// <summary>
        /// Null whenever the panel is not open; every handler that touches the model reads it
        /// through this field.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across opens; the jincui update event is registered in
        /// Open and unregistered in Close.
        /// </summary>
        private EventReceiver mEventReceiver;

        public override void Init()
        {
            mState = UIModulesState.init;

            mEventReceiver = new EventReceiver(OnEvent);
        }
        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Re-opening an already open panel is ignored. When showComposeAndConfig is false, the
        /// compose and config buttons are hidden instead of wired.
        /// </summary>
        public void Open(bool showComposeAndConfig = true)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The panel must exist before the model is created, because CreateUIModel looks up the
            // Model child of mUI2DBase.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            if (showComposeAndConfig == true)
            {
                UIEventListener.Get(mUI2DBase.FindChild(mPyxUp).gameObject).onClick = OnClickPyxUp;
                UIEventListener.Get(mUI2DBase.FindChild(mPyxConfig).gameObject).onClick = OnClickPyxConfig;
            }
            else
            {
                mUI2DBase.FindChild(mPyxUp).gameObject.SetActive(false);
                mUI2DBase.FindChild(mPyxConfig).gameObject.SetActive(false);
            }
            UIEventListener.Get(mUI2DBase.FindChild(mSmeltOne).gameObject).onClick = OnClickSmeltOne;
            UIEventListener.Get(mUI2DBase.FindChild(mSmeltTen).gameObject).onClick = OnClickSmeltTen;
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);

            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // When the panel turns inactive, only the model is removed; the stored NGUI parent and
            // coroutine stay until Close. When it turns active again, the model is rebuilt and the
            // labels are refreshed.
            mUI2DBase.mActiveChangeCallback = delegate(bool active)
            {
                if(active == true)
                {
                    CreateUIModel();
                    Refresh();
                }
                else
                {
                    if(mNonPersistenLogicMember.mUIModel != null)
                    {
                        mNonPersistenLogicMember.mUIModel.mNGUIParticleParent = null;
                        mNonPersistenLogicMember.mUIModel.mGameObject.transform.parent = null;
                        FxDyanmcModelManager.Instance().RemoveDynamicModel(mNonPersistenLogicMember.mUIModel.mID, false);
                        FxDyanmcModelManager.Instance().Update(0);
                        mNonPersistenLogicMember.mUIModel = null;
                    }
                }
            };

            // The first model and labels are built directly here, because the callback is only
            // assigned after Show.
            CreateUIModel();
            Refresh();
            UpdateSmeltTenTiShi();


            // Every other 2D UI is hidden while this one is open; Close undoes this with
            // RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[1] { mUI2DBase });

            TopUI topUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // TopUI's back button closes this panel and shows the four listed currencies; Close
            // must call UnRegisterBackEvent to release it.
            topUI.RegisterBackEvent(OnClickClose, StrTable.getStr(100507),new List<PublicEnum.MoneyType>{ PublicEnum.MoneyType.MT_MLJC, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });

            OpenPost();
        }
        /// <summary>
        /// Acts only when the panel is open. The back event and the jincui event are released and
        /// the model is destroyed while mUI2DBase still exists; after that the panel is hidden and
        /// destroyed, and the global hide is undone.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINCUI_UPDATE);
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost();
            }
        }

        /// <summary>
        /// Only the jincui update is handled, and it refreshes just the smelt hint; the cost label
        /// colours are recomputed only by Refresh.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if(name == EEventName.EN_MAINPLAYER_JINCUI_UPDATE)
            {
                UpdateSmeltTenTiShi();
            }
            return true;
        }
        /// <summary>
        /// The hint on the single-smelt button is on only when ReachCondition(9) holds and the
        /// balance covers one smelt. With a cost of 100, a balance of 99 hides it even when the
        /// condition holds.
        /// </summary>
        private void UpdateSmeltTenTiShi()
        {
            if (CommonUtils.ReachCondition(9) == true &&
                PlayState.mainPlayer.Attribute.mMoLiJinCui >= Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui)
            {
                mUI2DBase.FindChild(mSmeltOne).FindChild("TiShi").gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild(mSmeltOne).FindChild("TiShi").gameObject.SetActive(false);
            }
        }
        void OnClickClose(GameObject obj)
        {
            Close();
        }
        void OnClickPyxUp(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxComposeUI>().Open();
        }
        void OnClickPyxConfig(GameObject go)
        {
            // Tells the guide that the config button was pressed, identified by its instance ID,
            // before opening the config module with fixed arguments.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().Open(eFormationType.FORMATION_TYPE_ARENA_1, 5, PyxAndFuWenConfigUI.ConfigName.OnlyPyx);
        }
        /// <summary>
        /// If the balance is below one smelt cost, only a prompt is shown and nothing is sent.
        /// Otherwise the button waits for the server, the "Dead" clip plays on the model, any
        /// stored coroutine is stopped and the delayed send starts.
        /// </summary>
        void OnClickSmeltOne(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100956));
                return;
            }
            go.GetComponent<UIWaitSeverButton>().WaitSever();
            FxSkillManager.Instance().PlaySkillForMovie("Dead", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mUIModel);
            if (mNonPersistenLogicMember.mCoroutine != null)
            {
                GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mCoroutine);
                mNonPersistenLogicMember.mCoroutine = null;
            }
            GameManager.GetSingleton().StartCoroutine(SendSemltToServer(true));
        }
        /// <summary>
        /// Same flow as the single smelt, but the balance must cover the cost times
        /// mPyxSmeltMultiCnt, e.g. 100 × 10 = 1000, and the request goes out with only_one false.
        /// </summary>
        void OnClickSmeltTen(GameObject go)
        {
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui * Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt)
            {
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100956));
                return;
            }

            go.GetComponent<UIWaitSeverButton>().WaitSever();
            FxSkillManager.Instance().PlaySkillForMovie("Dead", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mUIModel);
            if (mNonPersistenLogicMember.mCoroutine != null)
            {
                GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mCoroutine);
                mNonPersistenLogicMember.mCoroutine = null;
            }
            GameManager.GetSingleton().StartCoroutine(SendSemltToServer(false));
        }

        /// <summary>
        /// Static, so it uses no instance state, and it runs on GameManager rather than on this UI.
        /// The wait uses unscaled real time, so it lasts half a second regardless of
        /// Time.timeScale.
        /// </summary>
        static IEnumerator SendSemltToServer(bool only_one)
        {
            yield return new WaitForSecondsRealtime(0.5f);

            MsgMoWenRongLian msg = new MsgMoWenRongLian();
            msg.only_one = only_one;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenRongLian, msg, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// The goods count decides which button leaves its wait state and which dialog type opens.
        /// Exactly one item means the single smelt; any other count, zero included, is treated as
        /// the batch.
        /// </summary>
        public void ServerReturnSmelt(MsgMoWenRongLianRet info)
        {
            GuideUI.Instance().GuideEnd(mUI2DBase.FindChild(mSmeltOne).gameObject.GetInstanceID());
            // The server's smelt count replaces the local one; Refresh uses it for the mPyxMustCnt
            // countdown.
            PlayState.mainPlayer.mCompleteMember.mPyxInfo.mCurSmeltTimes = (int)info.rong_lian_times;
            if (info.goods_list.Count == 1)
            {
                mUI2DBase.FindChild(mSmeltOne).gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
            }
            else
            {
                mUI2DBase.FindChild(mSmeltTen).gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
            }

            // Each returned item becomes a goods reward entry with its name and count for the
            // prize dialog.
            List<RewardLibrary.RewardInfo> rewardInfoList = new List<RewardLibrary.RewardInfo>();
            for (int i = 0; i < info.goods_list.Count; ++i)
            {
                RewardLibrary.RewardInfo rewardInfo = new RewardLibrary.RewardInfo(RewardLibrary.AnyItemType.Goods, info.goods_list[i].oriName, info.goods_list[i].count, 0);
                rewardInfoList.Add(rewardInfo);
            }
            // The dialog is closed before it is opened again with the new list, which matters when
            // the repeat button inside the dialog started this smelt.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DrawPrizeDialog>().Close();
            if (info.goods_list.Count == 1)
            {
                // The dialog's button repeats the single smelt with the same balance check and
                // steps as OnClickSmeltOne.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DrawPrizeDialog>().Open(DrawPrizeDialogType.PyxSmeltOne, rewardInfoList, delegate (GameObject go)
                {
                    if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui)
                    {
                        Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100956));
                        return;
                    }
                    mUI2DBase.FindChild(mSmeltOne).gameObject.GetComponent<UIWaitSeverButton>().WaitSever();
                    FxSkillManager.Instance().PlaySkillForMovie("Dead", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mUIModel);
                    if (mNonPersistenLogicMember.mCoroutine != null)
                    {
                        GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mCoroutine);
                        mNonPersistenLogicMember.mCoroutine = null;
                    }
                    GameManager.GetSingleton().StartCoroutine(SendSemltToServer(true));
                });
            }
            else
            {
                // The dialog's button repeats the batch smelt with the same check against cost ×
                // mPyxSmeltMultiCnt as OnClickSmeltTen.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DrawPrizeDialog>().Open(DrawPrizeDialogType.PyxSmeltTen, rewardInfoList, delegate (GameObject go)
                {
                    if (PlayState.mainPlayer.Attribute.mMoLiJinCui < Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui * Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt)
                    {
                        Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(StrTable.getStr(100956));
                        return;
                    }
                    mUI2DBase.FindChild(mSmeltTen).gameObject.GetComponent<UIWaitSeverButton>().WaitSever();
                    FxSkillManager.Instance().PlaySkillForMovie("Dead", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mUIModel);
                    if (mNonPersistenLogicMember.mCoroutine != null)
                    {
                        GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mCoroutine);
                        mNonPersistenLogicMember.mCoroutine = null;
                    }
                    GameManager.GetSingleton().StartCoroutine(SendSemltToServer(false));
                });
            }
        }
        /// <summary>
        /// Spawns the model and binds it to the NGUI particle on the Model child. The match
        /// position, rotation and scale are set both on the model and on the parent's mInstance,
        /// from the same constants.
        /// </summary>
        private void CreateUIModel()
        {
            Vector3 kUIModelScale = new Vector3(20.5f, 20.5f, 20.5f);
            Vector3 kUIModelPos = new Vector3(-1.52f, -193.3f, 1000f);
            mNonPersistenLogicMember.mUIModelParent = mUI2DBase.FindChild(mModel).gameObject.GetComponent<NGUIParticle>();
            mNonPersistenLogicMember.mUIModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, "CMY", Vector3.zero, Quaternion.identity, Vector3.one);
            mNonPersistenLogicMember.mUIModel.mIsUIDynamicModel = true;
            mNonPersistenLogicMember.mUIModel.mNGUIParticleParent = mNonPersistenLogicMember.mUIModelParent;
            mNonPersistenLogicMember.mUIModel.mNGUIParticleMatchPos = kUIModelPos;                     //这样定虚拟点相对面板的位置
            mNonPersistenLogicMember.mUIModel.mNGUIParticleMatchRot = Quaternion.Euler(0, -180, 0);     //这样定相对模型的角度
            mNonPersistenLogicMember.mUIModel.mNGUIParticleMatchScale = kUIModelScale;                  //这样定相对模型的缩放
            mNonPersistenLogicMember.mUIModelParent.HandleMatche(mNonPersistenLogicMember.mUIModel.GetGameObject());
            //上下两句效果一样，都是设置位置，第一句是物体的本地坐标，第二句是mInstance的本地坐标，这里选择后面那个
            mNonPersistenLogicMember.mUIModelParent.mInstance.transform.localPosition = kUIModelPos;    //这样定mInstance虚拟点在场景中的位置
            mNonPersistenLogicMember.mUIModelParent.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);    //这样定mInstance虚拟点在场景中旋转和缩放
            mNonPersistenLogicMember.mUIModelParent.mInstance.transform.localScale = kUIModelScale;   //这样定mInstance虚拟点在场景中旋转和缩放
            // AlwaysAnimate keeps the Animator updating even when Unity judges the model's
            // renderers not visible.
            mNonPersistenLogicMember.mUIModel.GetGameObject().GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
            // Starts the idle clip so the model is animating as soon as it appears.
            FxSkillManager.Instance().PlaySkillForMovie("Idle", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mUIModel);
        }
        /// <summary>
        /// Fills the single and batch cost labels, colouring each red with the NGUI [FF0000] tag
        /// when the balance cannot cover it. It then sets the batch button caption and the
        /// countdown hint.
        /// </summary>
        private void Refresh()
        {
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui >= Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui)
            {
                mUI2DBase.FindChild(mCostOne).gameObject.GetComponent<UILabel>().text = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui.ToString();
            }
            else
            {
                mUI2DBase.FindChild(mCostOne).gameObject.GetComponent<UILabel>().text = "[FF0000]" + Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui.ToString();
            }
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui >= Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui * Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt)
            {
                mUI2DBase.FindChild(mCostTen).gameObject.GetComponent<UILabel>().text = (Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui * Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt).ToString();
            }
            else
            {
                mUI2DBase.FindChild(mCostTen).gameObject.GetComponent<UILabel>().text = "[FF0000]" + (Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltCostJinCui * Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt).ToString();
            }

            mUI2DBase.FindChild(mSmeltTen).FindChild("Label").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100957), Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxSmeltMultiCnt);
            // The % binds before the subtraction, so this is the number of smelts left to the next
            // multiple of mPyxMustCnt. With mPyxMustCnt 10 and 23 smelts done, 10 - 3 = 7; at
            // exactly 20 it shows 10, never 0. A mPyxMustCnt of zero throws DivideByZeroException.
            int nCnt = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxMustCnt - PlayState.mainPlayer.mCompleteMember.mPyxInfo.mCurSmeltTimes % Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxMustCnt;
            // This TiShi is looked up from the panel root, unlike the hint under SmeltOne that
            // UpdateSmeltTenTiShi toggles.
            mUI2DBase.FindChild("TiShi").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100958), nCnt, Singleton<KengWeiPyxPropertyMgr>.GetSingleton().mPyxMustString);
        }

        /// <summary>
        /// Child names are looked up in the panel each time they are needed, so they must match the
        /// panel's hierarchy.
        /// </summary>
        private string mUIName = "PyxSmeltUI";
        private string mPyxUp = "PyxUp";
        private string mPyxConfig = "PyxConfig";
        private string mSmeltOne = "SmeltOne";
        private string mSmeltTen = "SmeltTen";
        private string mCostOne = "CostOne";
        private string mCostTen = "CostTen";
        private string mModel = "Model";
    }
}
