/*
 * Shows a popup listing the attribute choices of one rune slot and lets the player pick one. Open
 * builds the popup and finds six attribute slots by child name. It fills one slot for each entry
 * of the rune's configured attribute list, locks those whose value at the current level is zero,
 * and moves a selection marker onto the attribute already chosen. Clicking an unlocked slot sends
 * that choice through the main player and closes the popup, while the close button only closes it.
 * Init must run before Open, and Close only acts while the popup is open.
 */
using System.Collections.Generic;
using ResourceControl;
using UnityEngine;
using System;
using NetProto;
using Object = UnityEngine.Object;
namespace PridaTec
{
    class KengWeiFwAttri : BaseUI
    {
        /// <summary>
        /// Per-open state, created in Open and dropped in Close; Attri1 to Attri6 are filled only
        /// to build AttriList in slot order.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UISprite Attri1;
            public UISprite Attri2;
            public UISprite Attri3;
            public UISprite Attri4;
            public UISprite Attri5;
            public UISprite Attri6;
            public Transform Xuanzhong;

            public List<UISprite> AttriList = new List<UISprite>();
            /// <summary>
            /// Formation type passed to Open; it picks which stored rune choices the slots are
            /// compared against and is sent back with a new choice.
            /// </summary>
            public eFormationType mType;

            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {

        }

        string mUIName = "KengWeiFwAttri";
        string close = "CloseBtn";

        string fuwenLvel = "fuwenleveldi/level";
        /// <summary>
        /// Child names of the six attribute slots; this order fixes the order of AttriList.
        /// </summary>
        string[] Attri = new string[] { "Attri_1", "Attri_2", "Attri_3", "Attri_4", "Attri_5", "Attri_6" };
        /// <summary>
        /// Indexed by FwIndex - 1, so FwIndex 1 picks the first name and 6 the last.
        /// </summary>
        string[] fuwenIcon = new string[] { "FW_peizhi2", "FW_peizhi6", "FW_peizhi5", "FW_peizhi4", "FW_peizhi3", "FW_peizhi1" };

        /// <summary>
        /// Indexed directly by the numeric attribute id parsed from the rune config, so id 3 reads
        /// the fourth entry.
        /// </summary>
        string[] attrienum = new string[]
        {
            StrTable.getStr(100510, "Code.txt"),
            StrTable.getStr(100510, "Code.txt"),
            StrTable.getStr(100511, "Code.txt"),
            StrTable.getStr(100512, "Code.txt"),
            StrTable.getStr(100513, "Code.txt"),
            StrTable.getStr(100514, "Code.txt"),
            StrTable.getStr(100531, "Code.txt"),
            StrTable.getStr(100532, "Code.txt"),
            StrTable.getStr(100533, "Code.txt"),
            StrTable.getStr(100534, "Code.txt"),
            StrTable.getStr(100535, "Code.txt"),
            StrTable.getStr(100536, "Code.txt"),
            StrTable.getStr(100537, "Code.txt"),
            StrTable.getStr(100538, "Code.txt"),
            StrTable.getStr(100539, "Code.txt"),
            StrTable.getStr(100540, "Code.txt"),
            StrTable.getStr(100541, "Code.txt"),
            StrTable.getStr(100542, "Code.txt"),
            StrTable.getStr(100543, "Code.txt"),
            StrTable.getStr(100544, "Code.txt"),
            StrTable.getStr(100545, "Code.txt"),
            StrTable.getStr(100546, "Code.txt"),
            StrTable.getStr(100547, "Code.txt"),
            StrTable.getStr(100548, "Code.txt"),
            StrTable.getStr(100549, "Code.txt"),
            StrTable.getStr(100550, "Code.txt"),
            StrTable.getStr(100551, "Code.txt"),
            StrTable.getStr(100552, "Code.txt"),
            StrTable.getStr(100553, "Code.txt"),
            StrTable.getStr(100554, "Code.txt"),
            StrTable.getStr(100555, "Code.txt"),
            StrTable.getStr(100556, "Code.txt"),
            StrTable.getStr(100557, "Code.txt"),
            StrTable.getStr(100558, "Code.txt"),
            StrTable.getStr(100559, "Code.txt"),
            StrTable.getStr(100560, "Code.txt"),
            StrTable.getStr(100561, "Code.txt"),
            StrTable.getStr(100562, "Code.txt"),
        };
        string xuanzhong = "xuanzhong";
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

        /// <summary>
        /// Slot id and rune index from Open, kept so SendDIYAttri can send them with the picked
        /// attribute.
        /// </summary>
        int KengWeiID;
        int FuwenIndex;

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
        /// <summary>
        /// Builds the persistent members and event receiver and sets the state to init, which lets
        /// Open run.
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
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing unless open; it drops per-open state before hiding and destroying the 2D
        /// UI, then marks itself closed so a second call returns early.
        /// </summary>
        public override void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            UnRegistNonPersistenEvent();

            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;

            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;

            mState = UIModulesState.close;
        }

        bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
        }


        /// <summary>
        /// Returns at once if already open; state is set to open before the slots are filled, so a
        /// second Open during filling is ignored.
        /// </summary>
        public void Open(int id,int FwIndex, eFormationType type)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton <UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show();

            mNonPersistenLogicMember.mType = type;
            mNonPersistenLogicMember.Attri1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[0]).GetComponent<UISprite>();
            mNonPersistenLogicMember.Attri2 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[1]).GetComponent<UISprite>();
            mNonPersistenLogicMember.Attri3 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[2]).GetComponent<UISprite>();
            mNonPersistenLogicMember.Attri4 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[3]).GetComponent<UISprite>();
            mNonPersistenLogicMember.Attri5 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[4]).GetComponent<UISprite>();
            mNonPersistenLogicMember.Attri6 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, Attri[5]).GetComponent<UISprite>();
            mNonPersistenLogicMember.AttriList.Clear();
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri1);
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri2);
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri3);
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri4);
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri5);
            mNonPersistenLogicMember.AttriList.Add(mNonPersistenLogicMember.Attri6);
            mNonPersistenLogicMember.Xuanzhong = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, xuanzhong);
            KengWeiID = id;
            FuwenIndex = FwIndex;
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, close).gameObject, 0, new UIEventListener.VoidDelegate[] { CloseClick });
          
            // Every slot starts almost invisible, so slots past the config's attribute count stay
            // hidden; only the first attri.Length slots are raised to full alpha below.
            for (int i = 0; i < mNonPersistenLogicMember.AttriList.Count;i++)
            {
                mNonPersistenLogicMember.AttriList[i].alpha = 0.02f;
            }

            // Rune data is read with FwIndex itself, while the icon name and the stored-choice
            // lookup below use FwIndex - 1.
            FuWen wuJiangFuwen = PlayState.mainPlayer.mCompleteMember.FuWenData[FwIndex];
            KengWeiInfo info = PlayState.mainPlayer.GetKengWeiInfoByJob(((eFormationJob)KengWeiID));
            // Parks the marker under the sixth slot first; it only moves if a configured attribute
            // equals the stored choice.
            mNonPersistenLogicMember.Xuanzhong.parent = mNonPersistenLogicMember.AttriList[5].transform;//初始化

            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, fuwenLvel).GetComponent<UILabel>().text = "Lv."+ wuJiangFuwen.level;

            for (int i = 0; i < wuJiangFuwen.Cfg.attri.Length;i++)
            {
                mNonPersistenLogicMember.AttriList[i].alpha = 1f;

                mNonPersistenLogicMember.AttriList[i].transform.FindChild("icon").GetComponent<UISprite>().spriteName = fuwenIcon[FwIndex - 1];
                // Each lookup parses the config's attribute id string to an int; a non-numeric id
                // would throw FormatException.
                FuwenTuBiao TuBiao = Singleton <FuwenAttriMgr>.GetSingleton().GetFuwenTuBiao(int.Parse(wuJiangFuwen.Cfg.attri[i]));
                CommonUtils.SetIcon(mNonPersistenLogicMember.AttriList[i].transform.FindChild("icon").GetComponent<UISprite>(), TuBiao.AtlasAprite[0], TuBiao.AtlasAprite[1]);


                // Renaming the slot to Attri_ plus the id lets SendDIYAttri read the id from the
                // clicked object, and lets the marker's parent name show the current choice.
                mNonPersistenLogicMember.AttriList[i].gameObject.name = "Attri_" + wuJiangFuwen.Cfg.attri[i];

                //确认是否是已添加的孔位属性
                if (int.Parse(wuJiangFuwen.Cfg.attri[i]) == info.mFuwen[mNonPersistenLogicMember.mType][FwIndex - 1])
                {
                    // The marker is moved under the slot whose id matches the stored choice for
                    // this formation type and rune, and centred on it.
                    mNonPersistenLogicMember.Xuanzhong.parent = mNonPersistenLogicMember.AttriList[i].transform;
                    mNonPersistenLogicMember.Xuanzhong.localPosition = Vector3.zero;
                }

                int value = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriValue(wuJiangFuwen.level, int.Parse(wuJiangFuwen.Cfg.attri[i]));
                // A zero value at the rune's current level means locked: the icon is dimmed, the
                // lock shown, the text shows the value from GetAttriByLvel, and no click handler
                // is bound.
                if (0 == value)
                {
                    float v = Singleton<FuwenLevelAttriMgr>.GetSingleton().GetAttriByLvel(int.Parse(wuJiangFuwen.Cfg.attri[i]),false);

                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("icon").GetComponent<UISprite>().alpha = 0.02f;
                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("lock").GetComponent<UISprite>().alpha = 1f;
                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("attritext").GetComponent<UILabel>().text = 
                        string.Format("{0} [00FF00FF]+{1}",attrienum[int.Parse(wuJiangFuwen.Cfg.attri[i])], 
                        AttriValue(int.Parse(wuJiangFuwen.Cfg.attri[i]), v));
                }
                else
                {
                    // Unlocked: the icon is shown, the lock dimmed, the current value shown, and
                    // only these slots are bound to SendDIYAttri.
                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("icon").GetComponent<UISprite>().alpha = 1f;
                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("lock").GetComponent<UISprite>().alpha = 0.02f;
                    mNonPersistenLogicMember.AttriList[i].transform.FindChild("attritext").GetComponent<UILabel>().text =
                        string.Format("{0} [00FF00FF]+{1}",attrienum[int.Parse(wuJiangFuwen.Cfg.attri[i])],
                        AttriValue(int.Parse(wuJiangFuwen.Cfg.attri[i]), value));
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mNonPersistenLogicMember.AttriList[i].gameObject, 0, new UIEventListener.VoidDelegate[] { SendDIYAttri });
                }
      
            }
          
        }

        /// <summary>
        /// Sends the clicked attribute as the new choice for this formation type, slot and rune,
        /// then closes; clicking the slot that already holds the marker does nothing.
        /// </summary>
        void SendDIYAttri(GameObject obj)
        {
            // Takes everything after the first underscore of the slot name, so a slot named
            // Attri_12 gives 12.
            int index = int.Parse(obj.name.Substring(obj.name.IndexOf("_") + 1));
            //确认是否点击已选择项
            if (mNonPersistenLogicMember.Xuanzhong.parent.name == obj.name)
            {
                return;
            }

            PlayState.mainPlayer.FuwenAttriUpdate((int)mNonPersistenLogicMember.mType, KengWeiID, FuwenIndex, index);
            Close();

        }


        /// <summary>
        /// Ids listed in the switch show the raw value; any other id is read as ten-thousandths and
        /// shown as a percentage, so 1500 becomes 15% and 1234 becomes 12.34%.
        /// </summary>
        string AttriValue(int type,float value)
        {
            switch(type)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 11:
                case 13:
                case 15:
                case 16:
                case 34:
                    return value + "";
                default:
                    return value / 10000f * 100f + "%";
            }

        }


        /// <summary>
        /// The close button only closes; no choice is sent.
        /// </summary>
        void CloseClick(GameObject obj)
        {
            Close();
        }

    }
}
