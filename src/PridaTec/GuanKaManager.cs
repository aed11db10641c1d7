#define ENABLE_KEYBOARD

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ResourceControl;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class GuanKaManager
    {
        public enum RefreshType
        {
            SceneModel = 1,
            GuanKa = 2,
            Relic = 4,
            ClearanceTreasure = 8,
        }

        static Vector3 OffsetWorldPos = new Vector3(-10000.0f, 3000.0f, 6000.0f);

        EventReceiver mEventReceiver = null;
        ZhangJieUI mZhangJieUI = null;
        CameraChangeMoudle mCameraChangeMoudle = null;

        GameObject mSceneRootObj = null;
        GameObject[] mSceneModelObj = null;
        GameObject mGuanKaModelRootObj = null;
        GameObject[] mGuanKaModelObj = new GameObject[10 + 1];
        GameObject[] mGuanKaUIObj = new GameObject[10 + 1];
        string mLastGuanKaModelResourceName = "";
        GameObject mRelicUIRootObj = null;
        GameObject[] mRelicUIObj = new GameObject[6];

        GameObject[] mPathObj = new GameObject[10 + 1];
        List<GameObject> mGuanKaBaoXiang = new List<GameObject>();
        public List<Coroutine> mAllPathCoroutine = new List<Coroutine>();
        private Vector2 mGestureSwipeScale = new Vector2(0.01f, 0.02f);
        Vector3 mLastFrameTouchPos = Vector3.zero;
        Vector3 mCurFrameTouchPos = Vector3.zero;
        private float mClickThreshold = 0.5f;
        private float mMovedDistThresholdClickCancel = 10f;

        GameObject mJianTouObj = null;
        GameObject mJianTouObj2 = null;

        float mTouchBegainTime = 0.0f;
        float mMovedDistAfterTouch = 0.0f;

        GuanKaModelCfg mGuanKaModelCfg = null;

        public bool mKillInput = true;

        int mCameraAnimationIndex = 0;
        float mCameraAnimationTimeDetal = 0.0f;
        bool mCameraAnimationing = true;
        List<Vector3> mStarCameraAnimationPos = new List<Vector3>();
        List<Vector3> mEndCameraAnimationPos = new List<Vector3>();
        List<float> mCameraAnimationTime = new List<float>();

        public void StopPathCoroutine()
        {
            for (int i = 0; i < mAllPathCoroutine.Count; i++)
            {
                if (mAllPathCoroutine[i] != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mAllPathCoroutine[i]);
                    mAllPathCoroutine[i] = null;
                }
            }
            mAllPathCoroutine.Clear();
        }

        public void Enter(ZhangJieUI zhangJieUI)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mZhangJieUI = zhangJieUI;

            mGuanKaModelCfg = GuanKaModelCfgMgr.GetSingleton().mGuanKaModelCfg[ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]];

            mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(19.5f, 24.5f, 4.5f) + OffsetWorldPos,
                                                         Quaternion.Euler(new Vector3(40.0f, 0.0f, 0.0f)), 40f, -1f);
            mCameraChangeMoudle.ChangeCamera();
            SceneEffectManager.GetSingleton().OpenEdgeSystem(EdgeEffect.defaultCol);
        }

        public void Exit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mEventReceiver = null;
            OnBuildEdgeEffect(false, null);

            StopPathCoroutine();

            for (int i = 0; i < mGuanKaBaoXiang.Count; ++i)
            {
                if (null != mGuanKaBaoXiang[i])
                {
                    GameObject.DestroyImmediate(mGuanKaBaoXiang[i]);
                }
            }
            mGuanKaBaoXiang.Clear();

            for (int i = 0; i < mPathObj.Length; ++i)
            {
                if (null != mPathObj[i])
                {
                    GameObject.DestroyImmediate(mPathObj[i]);
                }
            }
            mPathObj = null;

            if (null != mJianTouObj)
            {
                GameObject.DestroyImmediate(mJianTouObj);
            }
            mJianTouObj = null;
            if (null != mJianTouObj2)
            {
                GameObject.DestroyImmediate(mJianTouObj2);
            }
            mJianTouObj2 = null;

            for (int i = 0; i < mGuanKaUIObj.Length; ++i)
            {
                if (null != mGuanKaUIObj[i])
                {
                    GameObject.DestroyImmediate(mGuanKaUIObj[i]);
                }
            }
            mGuanKaUIObj = null;
            for (int i = 0; i < mGuanKaModelObj.Length; ++i)
            {
                if (null != mGuanKaModelObj[i])
                {
                    GameObject.DestroyImmediate(mGuanKaModelObj[i]);
                }
            }
            mGuanKaModelObj = null;
            GameObject.DestroyImmediate(mGuanKaModelRootObj);
            mGuanKaModelRootObj = null;

            for (int i = 0; i < mRelicUIObj.Length; ++i)
            {
                if (null != mRelicUIObj[i])
                {
                    GameObject.DestroyImmediate(mRelicUIObj[i]);
                }
            }
            mRelicUIObj = null;
            GameObject.DestroyImmediate(mRelicUIRootObj);
            mRelicUIRootObj = null;

            DestoryScene();
            mCameraChangeMoudle.ResumeCamera();
            mCameraChangeMoudle = null;

            SceneEffectManager.GetSingleton().CloseEdgeSystem();
        }

        public void Refresh(int type)
        {
            mGuanKaModelCfg = GuanKaModelCfgMgr.GetSingleton().mGuanKaModelCfg[ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]];

            if ((type & (int)RefreshType.SceneModel) > 0)
            {
                RefreshSceneModel();
            }
               
            if ((type & (int)RefreshType.GuanKa) > 0)
            {
                LookGuanKa();
                RefreshGuanKa();
                RefreshGuanKaBaoXiang();
            }
               
            if ((type & (int)RefreshType.Relic) > 0)
            {
                RefreshRelic();
            }
               
        }

        public void CreateSceneModel(object userData)
        {
            int index = Convert.ToInt32(userData);
            if (index < mSceneModelObj.Length)
            {
                mSceneModelObj[index] = GameObject.Instantiate(ResourceManager.LoadPrefab(mGuanKaModelCfg.mSceneModelName[index]));
                mSceneModelObj[index].transform.parent = mSceneRootObj.transform;
                mSceneModelObj[index].transform.localPosition = Vector3.zero;
            }
        }
        void RefreshSceneModel()
        {
            mZhangJieUI.StopInitQueue(BaseUI.InitQueueType.GuanKaUI_Scene);
            DestoryScene();
            if (null == mSceneRootObj)
            {
                mSceneRootObj = new GameObject("SceneGuanKa");
                mSceneRootObj.transform.localPosition = OffsetWorldPos;
            }
            mSceneModelObj = new GameObject[mGuanKaModelCfg.mSceneModelName.Length];
            mZhangJieUI.StartInitQueue(BaseUI.InitQueueType.GuanKaUI_Scene);
            mZhangJieUI.ForceExecuteInitQueue(BaseUI.InitQueueType.GuanKaUI_Scene);
        }

        void RefreshGuanKa()
        {
            #region 数据还原
            if (!mLastGuanKaModelResourceName.Equals(mGuanKaModelCfg.mGuanKaModel))
            {
                for (int i = 0; i < mGuanKaUIObj.Length; ++i)
                {
                    if (null != mGuanKaUIObj[i])
                    {
                        mGuanKaUIObj[i].transform.parent = null;
                    }
                }
                for (int i = 0; i < mGuanKaModelObj.Length; ++i)
                {
                    if (null != mGuanKaModelObj[i])
                    {
                        GameObject.DestroyImmediate(mGuanKaModelObj[i]);
                        mGuanKaModelObj[i] = null;
                    }
                }
            }
            for (int i = 0; i < mGuanKaModelObj.Length; ++i)
            {
                if (null != mGuanKaModelObj[i])
                {
                    mGuanKaModelObj[i].transform.parent = null;
                }
            }
            if (null != mGuanKaModelRootObj)
            {
                GameObject.DestroyImmediate(mGuanKaModelRootObj);
            }
            #endregion
            mGuanKaModelRootObj = GameObject.Instantiate(ResourceManager.LoadPrefab(mGuanKaModelCfg.mGuanKaInfo));
            mGuanKaModelRootObj.transform.localPosition = OffsetWorldPos;
            for (int i = 1; i <= 10; ++i)
            {
                int zhangJieID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                int sectionID = zhangJieID * 1000 + i;
                int guanKaID = sectionID * 10 + ((ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL) ? 1 : 2);
                if (ChapterGuanKaCommonInfo.GuanKaOpen(guanKaID))
                {
                    if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL && i <= RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]) ||
                        ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET && RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]).Exists(x => { return x == sectionID; }))
                    {
                        #region
                        if (null == mGuanKaModelObj[i])
                        {
                            mGuanKaModelObj[i] = GameObject.Instantiate(ResourceManager.LoadPrefab(mGuanKaModelCfg.mGuanKaModel));
                        }
                        if (i > mGuanKaModelCfg.mGuanKaViewPoint.Length)
                        {
                            Debug.LogError(string.Format("第{0}章选取的关卡点数量不足。", zhangJieID));
                        }
                        int index = mGuanKaModelCfg.mGuanKaViewPoint[i - 1];
                        mGuanKaModelObj[i].transform.parent = mGuanKaModelRootObj.transform.FindChild(index.ToString());
                        mGuanKaModelObj[i].transform.localRotation = Quaternion.identity;
                        mGuanKaModelObj[i].transform.localPosition = Vector3.zero;
                        #endregion
                        if (null == mGuanKaUIObj[i])
                        {
                            mGuanKaUIObj[i] = GameObject.Instantiate(ResourceManager.LoadPrefab("GuanKa/GuanKabillboardUI"));
                        }
                        mGuanKaUIObj[i].transform.parent = mGuanKaModelObj[i].transform;
                        mGuanKaUIObj[i].transform.localPosition = GuanKaModelCfgMgr.GetSingleton().mGuanKaUIPos;
                        mGuanKaUIObj[i].transform.localRotation = GuanKaModelCfgMgr.GetSingleton().mGuanKaUIRot;
                        mGuanKaUIObj[i].transform.localScale = GuanKaModelCfgMgr.GetSingleton().mGuanKaUIScale;
                        mGuanKaUIObj[i].SetActive(true);
                        RegionPropertyCfgMgr.GetSingleton().GetPropertyCfg((UInt32)sectionID);
                        CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGuanKaUIObj[i], "Back"),
                                                ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? "GKXZ_di1" : "GKXZ_di2");
                        int level = ChapterGuanKaCommonInfo.GetGuanKaXinJi(guanKaID);
                        for (int j = 1; j <= 3; ++j)
                        {
                            if (j <= level)
                            {
                                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGuanKaUIObj[i], string.Format("Star{0}", j)),
                                               "JiChuTuBiao", "TY_xingxing");
                            }
                            else
                            {
                                CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mGuanKaUIObj[i], string.Format("Star{0}", j)),
                                              "JiChuTuBiao2", "GKXZ_xingdi");
                            }
                        }
                        mGuanKaModelObj[i].SetActive(true);
                    }
                    else
                    {
                        #region
                        if (null != mGuanKaUIObj[i])
                        {
                            mGuanKaUIObj[i].SetActive(false);
                        }
                        if (null != mGuanKaModelObj[i])
                        {
                            mGuanKaModelObj[i].SetActive(false);
                        }
                        #endregion
                    }
                }
                else
                {
                    #region
                    if (null != mGuanKaUIObj[i])
                    {
                        mGuanKaUIObj[i].SetActive(false);
                    }
                    if (null != mGuanKaModelObj[i])
                    {
                        mGuanKaModelObj[i].SetActive(false);
                    }
                    #endregion
                }

            }
            mLastGuanKaModelResourceName = mGuanKaModelCfg.mGuanKaModel;

            RefreshPath();

            if (ChapterGuanKaControl.mOpenGuanKaType == ChapterGuanKaControl.OpenGuanKaType.TongGuanSelf)
            {
                int curOpenGuanKaID = 0;
                if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                {
                    curOpenGuanKaID = ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID();
                }
                else
                {
                    curOpenGuanKaID = ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();
                }

                if (curOpenGuanKaID / 1000 == ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]
                    && !ChapterGuanKaCommonInfo.GuanKaHasPassed(curOpenGuanKaID * 10 + (int)ChapterGuanKaControl.mCurSelectNanDu))
                {
                    #region
                    int curOpenGuanKaIndex = curOpenGuanKaID % 1000;
                    if (null == mJianTouObj)
                    {
                        mJianTouObj = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_scenes_hx_guanka_xuanzhong"));
                    }
                    mJianTouObj.transform.parent = mGuanKaModelObj[curOpenGuanKaIndex].transform;
                    mJianTouObj.transform.localPosition = Vector3.zero;
                    mJianTouObj.transform.localRotation = Quaternion.identity;
                    mJianTouObj.transform.localScale = Vector3.one;

                    if (null == mJianTouObj2)
                    {
                        mJianTouObj2 = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_scenes_hx_guanka_xuanzhong_02"));
                    }
                    int index = mGuanKaModelCfg.mGuanKaViewPoint[curOpenGuanKaIndex - 1];
                    mJianTouObj2.transform.parent = mGuanKaModelRootObj.transform.FindChild(index.ToString());
                    mJianTouObj2.transform.position = mJianTouObj.transform.position;
                    mJianTouObj.SetActive(true);
                    mJianTouObj2.SetActive(true);
                    #endregion
                }
                else
                {
                    #region
                    if (null != mJianTouObj)
                    {
                        mJianTouObj.SetActive(false);
                    }
                    if (null != mJianTouObj2)
                    {
                        mJianTouObj2.SetActive(false);
                    }
                    #endregion
                }
            }
            else if (ChapterGuanKaControl.OpenGuanKaType.HuoQuWuPing == ChapterGuanKaControl.mOpenGuanKaType)
            {
                if (ChapterGuanKaControl.mCurJianTouChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] == ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu])
                {
                    #region
                    if (null == mJianTouObj)
                    {
                        mJianTouObj = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_scenes_hx_guanka_xuanzhong"));
                    }
                    mJianTouObj.transform.parent = mGuanKaModelObj[ChapterGuanKaControl.mCurJianTouGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu]].transform;
                    mJianTouObj.transform.localPosition = Vector3.zero;
                    mJianTouObj.transform.localRotation = Quaternion.identity;
                    mJianTouObj.transform.localScale = Vector3.one;

                    if (null == mJianTouObj2)
                    {
                        mJianTouObj2 = GameObject.Instantiate(ResourceManager.LoadPrefab("eff_scenes_hx_guanka_xuanzhong_02"));
                    }
                    mJianTouObj2.transform.parent = mGuanKaModelRootObj.transform.FindChild(ChapterGuanKaControl.mCurJianTouGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu].ToString());
                    mJianTouObj2.transform.position = mJianTouObj.transform.position;
                    mJianTouObj.SetActive(true);
                    mJianTouObj2.SetActive(true);
                    #endregion
                }
                else
                {
                    #region
                    if (null != mJianTouObj)
                    {
                        mJianTouObj.SetActive(false);
                    }
                    if (null != mJianTouObj2)
                    {
                        mJianTouObj2.SetActive(false);
                    }
                    #endregion
                }
            }
        }
        IEnumerator RefreshPath(int chapterGuanKaID, EFBRegionLevel nandu)
        {
            MainPlayer mp = PlayState.mainPlayer;
            int startOpenGuanKaID = System.Convert.ToInt32(mp.GetPlayerVaris("GKLJ" + ((int)nandu).ToString()) == "" ? "1001" : mp.GetPlayerVaris("GKLJ" + ((int)nandu).ToString()));

            int currentChapterID = (chapterGuanKaID) / 1000;
            int currentGuanKaID = chapterGuanKaID % 1000;
            int curViewPathIndex = 0;
            int lastViewPathIndex = 0;
            if (EFBRegionLevel.EFBRL_NORMAL == nandu)
            {
                curViewPathIndex = mGuanKaModelCfg.mGuanKaViewPoint[currentGuanKaID - 1];
                lastViewPathIndex = currentGuanKaID - 2 >= 0 ? mGuanKaModelCfg.mGuanKaViewPoint[currentGuanKaID - 2] : 999;
            }
            else
            {
                curViewPathIndex = mGuanKaModelCfg.mGuanKaViewPoint[currentGuanKaID - 1];
                List<int> jinYingID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(currentChapterID);
                int curIndex = jinYingID.FindIndex(x => { return x == chapterGuanKaID; });
                lastViewPathIndex = curIndex - 1 >= 0 ? mGuanKaModelCfg.mGuanKaViewPoint[jinYingID[curIndex - 1] % 1000 - 1] : 999;
            }

            for (int i = lastViewPathIndex; i < curViewPathIndex; ++i)
            {
                if (null != mPathObj[i])
                {
                    GameObject.DestroyImmediate(mPathObj[i]);
                }
                mPathObj[i] = GameObject.Instantiate(ResourceManager.LoadPrefab(string.Format(mGuanKaModelCfg.mGuanKaPathParticle, i)));
                mPathObj[i].transform.localPosition = OffsetWorldPos;
                mPathObj[i].SetActive(false);
            }
            if (chapterGuanKaID > startOpenGuanKaID)
            {
                mGuanKaModelObj[currentGuanKaID].SetActive(false);
                #region
                for (int i = lastViewPathIndex; i < curViewPathIndex; ++i)
                {
                    Animator ani = mPathObj[i].transform.GetChild(0).GetComponent<Animator>();
                    ani.enabled = true;
                    mPathObj[i].SetActive(true);
                    float length = ani.GetCurrentAnimatorClipInfo(0)[0].clip.length;
                    if (mCameraAnimationing)
                    {
                        Vector3 curCameraPos = CameraManager.GetSingleton().CameraGameObject.transform.localPosition;
                        mStarCameraAnimationPos.Add(new Vector3(mGuanKaModelCfg.mGuanKaCameraTag[i * 2] + OffsetWorldPos.x,
                                                                curCameraPos.y,
                                                                mGuanKaModelCfg.mGuanKaCameraTag[i * 2 + 1] + OffsetWorldPos.z));
                        mEndCameraAnimationPos.Add(new Vector3(mGuanKaModelCfg.mGuanKaCameraTag[(i + 1) * 2] + OffsetWorldPos.x,
                                                                curCameraPos.y,
                                                                mGuanKaModelCfg.mGuanKaCameraTag[(i + 1) * 2 + 1] + OffsetWorldPos.z));
                        mCameraAnimationTime.Add(length);
                        UpdateCameraAnimation();
                    }

                    yield return new WaitForSecondsRealtime(length);
                }
                #endregion
                mGuanKaModelObj[currentGuanKaID].SetActive(true);
            }
            else
            {
                #region
                for (int i = lastViewPathIndex; i < curViewPathIndex; ++i)
                {
                    mPathObj[i].SetActive(true);
                }
                if (null != mGuanKaModelObj[currentGuanKaID])
                {
                    mGuanKaModelObj[currentGuanKaID].GetComponent<Animator>().Play("start", 0, 1.0f);
                }
                #endregion
            }
        }

        void RefreshPath()
        {
            StopPathCoroutine();

            #region
            for (int i = 0; i < mPathObj.Length; ++i)
            {
                if (null != mPathObj[i])
                {
                    GameObject.DestroyImmediate(mPathObj[i]);
                }
            }
            #endregion
            int endOpenGuanKaID = ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? ChapterGuanKaCommonInfo.GetPuTongLastOpenChapterGuanKaID() : ChapterGuanKaCommonInfo.GetJinYingLastOpenChapterGuanKaID();//外层传递过来的zhangjieid一定是开启的关卡对应的章节。
            int endGuanKaID = endOpenGuanKaID;
            List<int> jinYingGuanKaID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
            int startGuanKaID = ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + 1 : jinYingGuanKaID[0];
            if (endGuanKaID / 1000 > startGuanKaID / 1000)
            {
                if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
                {
                    endGuanKaID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                }
                else
                {
                    endGuanKaID = jinYingGuanKaID[jinYingGuanKaID.Count - 1];
                }
            }
            for (int i = startGuanKaID; i <= endGuanKaID; ++i)
            {
                if (ChapterGuanKaControl.mCurSelectNanDu != EFBRegionLevel.EFBRL_DIFFICET || jinYingGuanKaID.Contains(i))
                {
                    mAllPathCoroutine.Add(GameManager.GetSingleton().StartCoroutine(RefreshPath(i, ChapterGuanKaControl.mCurSelectNanDu)));
                }
            }

            MainPlayer mp = PlayState.mainPlayer;
            int openGK = System.Convert.ToInt32(mp.GetPlayerVaris("GKLJ" + ((int)ChapterGuanKaControl.mCurSelectNanDu).ToString()) == "" ? "1001" : mp.GetPlayerVaris("GKLJ" + ((int)ChapterGuanKaControl.mCurSelectNanDu).ToString()));
            if (endOpenGuanKaID > openGK)
            {
                mp.SetPlayerVaris("GKLJ" + ((int)ChapterGuanKaControl.mCurSelectNanDu).ToString(), endOpenGuanKaID.ToString());
            }
        }

        void RefreshGuanKaBaoXiang(int guanKaID = -1)
        {
        }

        void RefreshRelic()
        {
        }

        public void OpenClearanceTreasureRet(int zhangJieID, EFBRegionLevel nandu)
        {
            int guanKaID = 0;
            int baoXiangID = 0;
            if (EFBRegionLevel.EFBRL_NORMAL == nandu)
            {
                guanKaID = PlayState.mainPlayer.Attribute.LastMainFBNormal;
                baoXiangID = RegionPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)PlayState.mainPlayer.Attribute.LastMainFBNormal).mPuTongTongGuanBaoXiangID;
            }
            else
            {
                guanKaID = PlayState.mainPlayer.Attribute.LastMainFBDifficult;
                baoXiangID = RegionPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)PlayState.mainPlayer.Attribute.LastMainFBDifficult).mJinYingTongGuanBaoXiangID;
            }

            if (baoXiangID == 0)
            {
                return;
            }

            List<RewardLibrary.RewardInfo>[] rewards = RewardLibrary.GetSingleton().GetRewardInfo(baoXiangID);
            List<PrizeDialog.PrizeItemInfo> items = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < rewards.Length; i++)
            {
                List<RewardLibrary.RewardInfo> bigList = rewards[i];
                for (int j = 0; j < bigList.Count; j++)
                {
                    PrizeDialog.PrizeItemInfo nItem = new PrizeDialog.PrizeItemInfo();
                    nItem.mType = bigList[j].mType;
                    nItem.mID = bigList[j].mID;
                    nItem.mNum = bigList[j].mNum;
                    items.Add(nItem);
                }
            }
            NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(items, null);

            #region
            if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] == zhangJieID && ChapterGuanKaControl.mCurSelectNanDu == nandu)
            {
                RefreshGuanKaBaoXiang(guanKaID);
            }
            #endregion
        }

        public void DestoryScene()
        {
            if (null != mSceneRootObj)
            {
                GameObject.DestroyImmediate(mSceneRootObj);
                mSceneRootObj = null;
            }
        }

        void ClearCameraAnimation()
        {
            if (mCameraAnimationing)
            {
                mCameraAnimationing = false;
                mCameraAnimationTimeDetal = 0f;
                mCameraAnimationIndex = 0;
                mStarCameraAnimationPos.Clear();
                mEndCameraAnimationPos.Clear();
                mCameraAnimationTime.Clear();
            }
        }

        void UpdateCameraAnimation()
        {
            if (mCameraAnimationing)
            {
                if (mCameraAnimationTime.Count > 0 && mCameraAnimationTime[mCameraAnimationIndex] > 0f)
                {
                    mCameraAnimationTimeDetal += 0.03f;
                    if (mCameraAnimationTimeDetal > mCameraAnimationTime[mCameraAnimationIndex])
                    {
                        if (mCameraAnimationIndex < (mCameraAnimationTime.Count - 1))
                        {
                            ++mCameraAnimationIndex;
                            mCameraAnimationTimeDetal = 0f;
                        }
                        else
                        {
                            ClearCameraAnimation();
                        }
                    }
                    else
                    {
                        float factor = mCameraAnimationTimeDetal / mCameraAnimationTime[mCameraAnimationIndex];
                        Vector3 lerpPos = mStarCameraAnimationPos[mCameraAnimationIndex] * (1f - factor) + factor * mEndCameraAnimationPos[mCameraAnimationIndex];
                        CameraManager.GetSingleton().CameraGameObject.transform.localPosition = lerpPos;
                    }
                }
            }
        }

        public void Update()
        {
            UpdateCameraAnimation();
            if (!mKillInput)
            {
                Vector3 fingerSwipe = Vector3.zero;
                if (Input.touchCount > 0)
                {
                    Touch touch = Input.GetTouch(0);
                    if (touch.phase == TouchPhase.Began)
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;
                        mMovedDistAfterTouch = 0.0f;
                        GameObject tempBuilding = GetOveredBuilding();
                        if (tempBuilding)
                        {
                            OnBuildEdgeEffect(true, tempBuilding);
                        }
                    }
                    else if (touch.phase == TouchPhase.Moved)
                    {
                        mCurFrameTouchPos = new Vector3(touch.position.x, touch.position.y, 0.0f);
                        fingerSwipe = mCurFrameTouchPos - mLastFrameTouchPos;
                        mMovedDistAfterTouch += fingerSwipe.magnitude;
                        if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                        {
                            mTouchBegainTime = 0.0f;
                        }
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        OnBuildEdgeEffect(false, null);
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup
                        || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject tempBuilding = GetOveredBuilding();
                            if (tempBuilding)
                            {
                                OnClickOveredBuilding(tempBuilding);
                            } 
                            else
                            {
                                NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Back();
                            }
                        }
                    }
                }
#if (ENABLE_KEYBOARD && !UNITY_EDITOR)
                else if (Input.mousePresent)
#else
                else if (Input.mousePresent)
#endif
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;
                        mMovedDistAfterTouch = 0.0f;
                        GameObject tempBuilding = GetOveredBuilding();
                        if (tempBuilding)
                        {
                            OnBuildEdgeEffect(true, tempBuilding);
                        }
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        fingerSwipe = mCurFrameTouchPos - mLastFrameTouchPos;
                        if (fingerSwipe.magnitude != 0.0f)
                        {
                            mMovedDistAfterTouch += fingerSwipe.magnitude;
                            if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                            {
                                mTouchBegainTime = 0.0f;
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        OnBuildEdgeEffect(false, null);
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup
                            || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject tempBuilding = GetOveredBuilding();
                            if (tempBuilding)
                            {
                                OnClickOveredBuilding(tempBuilding);
                            }
                            else
                            {
                                NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Back();
                            }
                        }
                    }
                }
                if (!fingerSwipe.Equals(Vector3.zero))
                {
                    ClearCameraAnimation();
                    OnBuildEdgeEffect(false, null);
                    Vector3 lastPos = CameraManager.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mLastFrameTouchPos.x, mLastFrameTouchPos.y, 1000f));
                    Vector3 curPos = CameraManager.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mCurFrameTouchPos.x, mCurFrameTouchPos.y, 1000f));
                    Vector3 trans = lastPos - curPos;
                    Vector3 cameraPos = CameraManager.GetSingleton().CameraGameObject.transform.localPosition;
                    cameraPos.x += trans.x * mGestureSwipeScale.x;
                    cameraPos.z += trans.z * mGestureSwipeScale.y;
                    float tempOffsetX = 7.407f * (1.777f - ScreenAdapterSystem.ScreenRadio);
                    cameraPos.x = Mathf.Clamp(cameraPos.x, mGuanKaModelCfg.mCameraRange[0] - tempOffsetX + OffsetWorldPos.x, mGuanKaModelCfg.mCameraRange[1] + tempOffsetX + OffsetWorldPos.x);
                    cameraPos.z = Mathf.Clamp(cameraPos.z, mGuanKaModelCfg.mCameraRange[2] + OffsetWorldPos.z, mGuanKaModelCfg.mCameraRange[3] + OffsetWorldPos.z);
                    CameraManager.GetSingleton().CameraGameObject.transform.localPosition = cameraPos;
                }
                if (mCurFrameTouchPos != mLastFrameTouchPos)
                {
                    mLastFrameTouchPos = mCurFrameTouchPos;
                }
            }
        }
        public GameObject GetOveredBuilding()
        {
            Vector3 clickPos = Vector3.zero;
            if (Input.touchCount > 0)
            {
                clickPos = Input.GetTouch(0).position;
            }
#if (ENABLE_KEYBOARD && !UNITY_EDITOR)
            else if (Input.mousePresent)
#else
            else if (Input.mousePresent)
#endif
            {
                clickPos = Input.mousePosition;
            }
            #region 若运行在模拟器，由window坐标系转换为设计分辨率下坐标系
            SystemOptimizationManager.GetSingleton().ModifyScreenPosition(ref clickPos);
            #endregion
            Ray ray = CameraManager.GetSingleton().Camera.ScreenPointToRay(clickPos);
            int layerMask = (1 << LayerMask.NameToLayer("Default")
                      | (1 << LayerMask.NameToLayer("Role")));
            float distance = CameraManager.GetSingleton().Camera.farClipPlane - CameraManager.GetSingleton().Camera.nearClipPlane;
            RaycastHit[] raycastHitArray = Physics.RaycastAll(ray, distance, layerMask);
            System.Array.Sort(raycastHitArray, (a, b) => a.distance.CompareTo(b.distance));
            if (raycastHitArray.Length != 0)
            {
                for (int i = 0; i < raycastHitArray.Length; i++)
                {
                    if (raycastHitArray[i].collider.gameObject.name.Contains("Baoxiang_jin"))
                    {
                        int GuanKaPathIndex = System.Convert.ToInt32(raycastHitArray[i].collider.gameObject.transform.parent.transform.parent.name);
                        int clickIndex = System.Array.FindIndex(mGuanKaModelCfg.mGuanKaViewPoint, x => { return x == GuanKaPathIndex; });
                        int sectionID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + clickIndex;
                    }
                }
                return raycastHitArray[0].collider.gameObject;
            }
            return null;
        }

        public void OnBuildEdgeEffect(bool valid, GameObject obj)
        {
            if (valid)
            {
                bool edgeValid = false;
                if (obj.name.Contains(mGuanKaModelCfg.mGuanKaModel))
                {
                    edgeValid = true;
                }
                else if (obj.name.Contains("Baoxiang_jin"))
                {
                    edgeValid = true;
                }
                else
                {
                    for (int i = 0; i < mGuanKaModelCfg.mRelicPath.Length; ++i)
                    {
                        if (obj.name.Equals(mGuanKaModelCfg.mRelicPath[i]))
                        {
                            edgeValid = true;
                            break;
                        }
                    }
                }
                if (edgeValid)
                {
                    List<GameObject> edgeObjects = new List<GameObject>();
                    edgeObjects.Add(obj);
                    SceneEffectManager.GetSingleton().EnableEdgeEffect(true, edgeObjects);
                }
            }
            else
            {
                SceneEffectManager.GetSingleton().EnableEdgeEffect(false, null);
            }
        }

        public void OnClickOveredBuilding(GameObject building)
        {
            if (building.name.Contains(mGuanKaModelCfg.mGuanKaModel))
            {
                int guanKaViewIndex = Convert.ToInt32(building.transform.parent.name);
                int clickIndex = System.Array.FindIndex(mGuanKaModelCfg.mGuanKaViewPoint, x => { return x == guanKaViewIndex; }) + 1;
                int currentChapterID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                int currentGuanKaID = currentChapterID * 1000 + clickIndex;
                if (ChapterGuanKaCommonInfo.GuanKaOpen(currentGuanKaID * 10 + ((ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL) ? 1 : 2)))
                {
                    if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
                    {
                        #region
                        #endregion
                    }
                    else
                    {
                        #region
                        List<int> jinYingID = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(currentChapterID);
                        int curIndex = jinYingID.FindIndex(x => { return x == currentGuanKaID; });
                        if (curIndex - 1 >= 0)
                        {
                            int tempGuanKaID = jinYingID[curIndex - 1];
                        }
                        #endregion
                    }
                }
            }
            else if (building.name.Contains("Baoxiang_jin"))
            {
                int GuanKaPathIndex = System.Convert.ToInt32(building.transform.parent.transform.parent.name);
                int clickIndex = System.Array.FindIndex(mGuanKaModelCfg.mGuanKaViewPoint, x => { return x == GuanKaPathIndex; });
                int sectionID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + clickIndex;
            }
            else
            {
                for (int i = 0; i < mGuanKaModelCfg.mRelicPath.Length; ++i)
                {
                    if (building.name.Equals(mGuanKaModelCfg.mRelicPath[i]))
                    {
                        ChapterConfig chapterCfg = ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                        int relicID = chapterCfg.mRelicID[i];
                        RelicCfg cfg = RelicCfgManager.GetSingleton().GetRelicCfg(relicID);
                        if (null != cfg)
                        {
                            #region
                            if (RelicOpend(cfg))
                            {
                                if (RelicUnLocked(relicID))
                                {
                                    NewUIModulesManager.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().Open(cfg);
                                }
                                else
                                {
                                    string notenough = "";
                                    string strCost = StrTable.getStr(101228u, "Code.txt");
                                    for (int j = 0; j < cfg.mUnLockCost.Length; ++j)
                                    {
                                        //0：升星等级, 1：金币, 2：RMB , 3: 真RMB
                                        if (-1 != cfg.mUnLockCost[j])
                                        {
                                            if (1 == j)
                                            {
                                                strCost += string.Format(StrTable.getStr(101229u, "Code.txt"), cfg.mUnLockCost[j]);
                                                notenough += cfg.mUnLockCost[j] > PlayState.mainPlayer.Attribute.mCurJinBi ? (!notenough.Equals("") ? " " : "") + StrTable.getStr(101230u, "Code.txt") : "";
                                            }
                                            else if (2 == j)
                                            {
                                                strCost += string.Format(StrTable.getStr(101231u, "Code.txt"), cfg.mUnLockCost[j]);
                                                notenough += cfg.mUnLockCost[j] > PlayState.mainPlayer.Attribute.mCurRMB ? (!notenough.Equals("") ? " " : "") + StrTable.getStr(101232u, "Code.txt") : "";
                                            }
                                            else if (3 == j)
                                            {
                                                strCost += string.Format(StrTable.getStr(101233u, "Code.txt"), cfg.mUnLockCost[j]);
                                                notenough += cfg.mUnLockCost[j] > PlayState.mainPlayer.Attribute.mCurRealRMB ? (!notenough.Equals("") ? " " : "") + StrTable.getStr(101234u, "Code.txt") : "";
                                            }
                                            if ((cfg.mUnLockCost.Length - 1) != j)
                                            {
                                                strCost += " ";
                                            }
                                        }
                                    }
                                    strCost += "。";
                                    MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), strCost, "", StrTable.getStr(100028u, "Code.txt"), StrTable.getStr(100096u, "Code.txt"),
                                        delegate (UI2DBase self)
                                        {
                                            if (!notenough.Equals(""))
                                            {
                                                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                evt.AddParam("MSG", string.Format(StrTable.getStr(101235u, "Code.txt"), notenough));
                                                EventManager.GetSingleton().PostEvent(evt);
                                            }
                                            else
                                            {
                                                CMsgRequsetUnlockRelic unlockMsg = new CMsgRequsetUnlockRelic();
                                                unlockMsg.RelicID = relicID;
                                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnLockRelic, unlockMsg, ENetSession.ENS_C2S);
                                                MsgBox.GetSingleton().Hide(self);
                                            }
                                        },
                                        delegate (UI2DBase self)
                                        {
                                            MsgBox.GetSingleton().Hide(self);
                                        },
                                        delegate (UI2DBase self)
                                        {
                                            MsgBox.GetSingleton().Hide(self);
                                        }
                                    );
                                }

                            }
                            else
                            {
                                CommonUtils.ReachCondition(cfg.mOpenGuanKa * 10 + 1, 0, 0, 0, false, 0);
                            }
                            #endregion
                        }
                        break;
                    }
                }
            }
        }

        public void LookGuanKa()
        {
            Vector3 curCameraPos = CameraManager.GetSingleton().CameraGameObject.transform.localPosition;
            int validIndex = (ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] - 1) > (mGuanKaModelCfg.mGuanKaViewPoint.Length - 1) ? (mGuanKaModelCfg.mGuanKaViewPoint.Length - 1) : (ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] - 1);
            int index = mGuanKaModelCfg.mGuanKaViewPoint[validIndex];
            CameraManager.GetSingleton().CameraGameObject.transform.localPosition = new Vector3(mGuanKaModelCfg.mGuanKaCameraTag[index * 2] + OffsetWorldPos.x
                                                 , curCameraPos.y, mGuanKaModelCfg.mGuanKaCameraTag[index * 2 + 1] + OffsetWorldPos.z);
        }

        bool OnEvent(Event evt)
        {
            bool runNext = true;
            EEventName eValue = evt.GetName();
            switch (eValue)
            {
                case EEventName.EN_GUIDE_BUILDING_ONCLICK:
                    {
                        GameObject tempBuilding = evt.GetParam("Building") as GameObject;
                        OnClickOveredBuilding(tempBuilding);
                    }
                    break;
            }
            return runNext;
        }

        public static bool RelicOpend(RelicCfg relicCfg)
        {
            return ChapterGuanKaCommonInfo.GuanKaHasPassed(relicCfg.mOpenGuanKa * 10 + 1);
        }

        public static bool RelicUnLocked(int id)
        {
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mRelicInfos.Count; i++)
            {
                if (PlayState.mainPlayer.mCompleteMember.mRelicInfos[i].RelicID == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
