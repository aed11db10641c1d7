/*
 * Shows a scrolling list of daily prizes for an activity, read from the config that
 * XinShouTeQuanActivityUI keeps in its persistent member. Open builds one prefab page per three
 * prizes. It fills each cell with a day, a charge label, a corner badge and item icons, and dims
 * the unused cells of the last page. Update re-resets the scroll view for the first frames after
 * opening. Close, also reached from the close button, destroys the window and drops the per-open
 * state.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    class XinShouTeQuanPrizeUI : BaseUI
    {
        private string mUIName = "NewActXinShouTeQuanPrizeList";
        private string mClose = "Close";

        /// <summary>
        /// Path from the window root to the UITable that receives the pages; its parent must carry
        /// the UIScrollView that Open and Update reset.
        /// </summary>
        private string mTable = "ScrollView/Table";
        /// <summary>
        /// Prefab instantiated once per page. Its children "1" to "3" carry a UITexture, and each
        /// has Day, BiaoQian, BiaoQian/Label and item slots "1" and "2" below it.
        /// </summary>
        private string mItem = "NewActXinShouTeQuanPrizeList_Item";

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created anew by each Open and discarded by Close, so the counter and cell list never
        /// carry over between openings.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UITable mUITable;

            /// <summary>
            /// Counts Update calls since this Open, starting at 0 with each new instance.
            /// </summary>
            public int OpenTime;

            public void Destory()
            {

            }

            /// <summary>
            /// Prize cells in order: index k is child k%3+1 of page k/3, e.g. index 4 is child "2"
            /// of the second page. It holds three entries per page, so it can be longer than the
            /// prize list.
            /// </summary>
            public List<GameObject> mItems = new List<GameObject>();
        }

        public class PersistenLogicMember
        {

        }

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
        /// Creates the state kept across openings and the receiver that routes events to OnEvent.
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
        /// <summary>
        /// Picks a corner badge by the value's position in the activity's mDangCiJinE list.
        /// Position 0 gives XSTQ_jiaobiao1, 1 gives jiaobiao2, 2 gives jiaobiao3, and 3 or later
        /// gives jiaobiao4. A value not in the list leaves index at 0 and also gets jiaobiao1. For
        /// a list [6, 30, 98, 198, 328], 98 yields jiaobiao3 and 328 yields jiaobiao4.
        /// </summary>
        public string GetspriteName(int value)
        {
            int index = 0;
            List<int> dangCiJinE = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().mPersistenLogicMember.mDangCiJinE;
            // The first match wins, so a value listed twice takes its earlier position.
            for (int i = 0; i < dangCiJinE.Count; i++)
            {
                if (value == dangCiJinE[i])
                {
                    index = i;
                    break;
                }
            }
            string spriteName = "XSTQ_jiaobiao1";
            switch (index)
            {
                case 0:
                    spriteName = "XSTQ_jiaobiao1";
                    break;
                case 1:
                    spriteName = "XSTQ_jiaobiao2";
                    break;
                case 2:
                    spriteName = "XSTQ_jiaobiao3";
                    break;
                case 3:
                    spriteName = "XSTQ_jiaobiao4";
                    break;
                default:
                    spriteName = "XSTQ_jiaobiao4";
                    break;
            }
            return spriteName;
        }
        /// <summary>
        /// Returns at once when already open, so a repeated call does not create a second window.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);
            mUI2DBase.Show();

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, OnClickClose);

            // Without the offer config, the method returns before mState is set to open. The
            // window created above is then destroyed before returning, because Close() would skip
            // it.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().mPersistenLogicMember.mCfg != null)
            {
                CCMsgActivityNovicePrivilegeCfg mCfg = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().mPersistenLogicMember.mCfg;
                GameObject table = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTable).gameObject;
                mNonPersistenLogicMember.mUITable = mUI2DBase.GetComponent<UITable>(mUI2DBase.GameObject.transform, mTable);
                int mDaliyPrize = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XinShouTeQuanActivityUI>().mPersistenLogicMember.mCfg.daliyPrize.Count;
                // Pages of three, rounded up: 7 prizes give 6/3+1 = 3 pages. With 0 prizes, -1/3
                // truncates to 0, so one page is still built.
                int pages = (mDaliyPrize - 1) / 3 + 1;
                GameObject itemcopy = ResourceManager.LoadPrefabCareLocal(mItem);
                // Number of filled cells on the last page, where 0 means it is full. With 7 prizes
                // the remainder is 1, so cells 2 and 3 of page three are dimmed.
                int remainder = mDaliyPrize % 3;
                for (int i = 0; i < pages; i++)
                {
                    GameObject itemm = UnityEngine.Object.Instantiate(itemcopy) as GameObject;
                    // Page names count down as three-digit strings: page 0 is "099" and page 1 is
                    // "098".
                    itemm.name = (100 - i - 1).ToString("D3");
                    CommonUtils.AddChild(table, itemm);
                    for (int j = 0; j < 3; j++)
                    {
                        mNonPersistenLogicMember.mItems.Add(itemm.transform.FindChild((j + 1).ToString()).gameObject);
                    }
                    // Unused cells stay active; only their UITexture colour becomes black at alpha
                    // 0.001.
                    if (i == pages - 1 && remainder != 0)
                    {
                        for (int j = (remainder + 1); j <= 3; j++)
                        {
                            itemm.transform.FindChild(j.ToString()).GetComponent<UITexture>().color = new Color(0.0f, 0.0f, 0.0f, 0.001f);
                        }
                    }
                }
                for (int i = 0; i < mCfg.daliyPrize.Count; i++)
                {
                    mNonPersistenLogicMember.mItems[i].transform.FindChild("Day").GetComponent<UILabel>().text = string.Format(StrTable.getStr(101200), mCfg.daliyPrize[i].day);
                    mNonPersistenLogicMember.mItems[i].transform.FindChild("BiaoQian/Label").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100525), mCfg.daliyPrize[i].chargevalue);
                    // The badge depends on where chargevalue sits in the activity's tier list; see
                    // GetspriteName.
                    mNonPersistenLogicMember.mItems[i].transform.FindChild("BiaoQian").GetComponent<UISprite>().spriteName = GetspriteName(mCfg.daliyPrize[i].chargevalue);

                    // With one item, it fills slot "1" and slot "2" is hidden. With two items,
                    // both slots are filled. Any other count leaves both slots as the prefab has
                    // them.
                    if(mCfg.daliyPrize[i].goodslist.Count == 1)
                    {
                        AnyItemInfo item = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        item.FillData((RewardLibrary.AnyItemType)mCfg.daliyPrize[i].goodslist[0].goodstype,
                                            mCfg.daliyPrize[i].goodslist[0].goodsname,
                                            mCfg.daliyPrize[i].goodslist[0].goodscount);
                        item.mName = null;
                        AnyItemUI mAnyItemUI1 = new AnyItemUI(this, mNonPersistenLogicMember.mItems[i].transform.FindChild("1").gameObject, item);

                        // This sets a local position, relative to the slot's day panel.
                        mNonPersistenLogicMember.mItems[i].transform.FindChild("1").localPosition = new Vector3(0f, -39.6f, 0f);
                        mNonPersistenLogicMember.mItems[i].transform.FindChild("2").gameObject.SetActive(false);
                    }

                    if (mCfg.daliyPrize[i].goodslist.Count == 2)
                    {
                        AnyItemInfo item = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        item.FillData((RewardLibrary.AnyItemType)mCfg.daliyPrize[i].goodslist[0].goodstype,
                                            mCfg.daliyPrize[i].goodslist[0].goodsname,
                                            mCfg.daliyPrize[i].goodslist[0].goodscount);
                        item.mName = null;
                        AnyItemUI mAnyItemUI1 = new AnyItemUI(this, mNonPersistenLogicMember.mItems[i].transform.FindChild("1").gameObject, item);

                        AnyItemInfo item1 = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        item1.FillData((RewardLibrary.AnyItemType)mCfg.daliyPrize[i].goodslist[1].goodstype,
                                            mCfg.daliyPrize[i].goodslist[1].goodsname,
                                            mCfg.daliyPrize[i].goodslist[1].goodscount);
                        item1.mName = null;
                        AnyItemUI mAnyItemUI2 = new AnyItemUI(this, mNonPersistenLogicMember.mItems[i].transform.FindChild("2").gameObject, item1);
                    }
                }
                // Runs after every page is added, returning the scroll view to its start; Update
                // repeats the reset on later frames.
                table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                table.transform.parent.GetComponent<UIScrollView>().UpdatePosition();
            }
            else
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mNonPersistenLogicMember = null;
                return;
            }
      
             
           
            mState = UIModulesState.open;

            // Update is registered only after mNonPersistenLogicMember is filled, since Update
            // dereferences it.
            RegistNonPersistenEvent();
            RegistUpdate();

            OpenPost();
        }

        /// <summary>
        /// Acts only on an open window. UnRegistUpdate runs before the per-open state is nulled, so
        /// Update never runs against a null member. The window is then hidden and destroyed, and
        /// ClosePost runs last.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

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
        
        /// <summary>
        /// Ignores events while not open. When open it reads the name but matches nothing, so every
        /// event reports not handled.
        /// </summary>
        private bool OnEvent(PridaTec.Event evt)
        {
            if (mState != UIModulesState.open)
            {
                return false;
            }

            EEventName name = evt.GetName();

            return false;
        }

        /// <summary>
        /// Re-resets the scroll view on each of the first 20 calls after Open, looking the table up
        /// again by mTable each time; later calls only count.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.OpenTime++;
            if (mNonPersistenLogicMember.OpenTime <= 20)
            {
                GameObject table = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTable).gameObject;
                table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

    }
}
