/*
 * Shows the three suit tiers of the equipment on one formation job. Open collects the four detail
 * rows (icon, name, description) and binds the close targets and the three tier buttons. SuitShow
 * then reads the job's Suit array to set each tier's summary label, icon and reached level in
 * LevelForSuit, and RefreshInfo(2) fills the detail rows for the first tier. The tier buttons call
 * FunctionClick, which picks tier 2, 4 or 6 from the button's parent name and refreshes the rows.
 * SuitShow has to run before RefreshInfo, because the rows are lit or greyed according to the
 * stored levels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class CheckSuitInfoUI : BaseUI
    {
        string mUIName = "TaoZhuangShow";
        string mKillEvent = "KillEvent";

        string mQiangRenIcon = "AnNiu/QiangRen/Icon";
        string mQiangRenDesLevel = "AnNiu/QiangRen/MiaoSu";
        /// <summary>
        /// The three tier buttons are the WeiXuanZhong children; FunctionClick tells them apart by
        /// their parent names QiangRen, MengJi and ShenSheng.
        /// </summary>
        string mQiangRenButton = "AnNiu/QiangRen/WeiXuanZhong";
        string mMengJiButton = "AnNiu/MengJi/WeiXuanZhong";
        string mShenShengButton = "AnNiu/ShenSheng/WeiXuanZhong";
        string mMengJiIcon = "AnNiu/MengJi/Icon";
        string mMengJiDesLevel = "AnNiu/MengJi/MiaoSu";
        string mShenShengIcon = "AnNiu/ShenSheng/Icon";
        string mShenShengDesLevel = "AnNiu/ShenSheng/MiaoSu";
        /// <summary>
        /// Detail row paths; Open fills them for rows 1 to 4, stored at list indices 0 to 3.
        /// </summary>
        string LevelInfoIcon = "NeiRong/{0}/Icon";
        string LevelInfoName = "NeiRong/{0}/Name";
        string LevelInfoDes = "NeiRong/{0}/Des";
        string mCloseButton = "CloseButton";
        #region 界面逻辑数据成员
        class NonPersistenLogicMember
        {

            public void Destory()
            {

            }
            /// <summary>
            /// Each list holds four entries after Open, one per detail row, and RefreshInfo indexes
            /// them 0 to 3.
            /// </summary>
            public List<UISprite> Icons = new List<UISprite>();
            public List<UILabel> Names = new List<UILabel>();
            public List<UILabel> Des = new List<UILabel>();
            /// <summary>
            /// Job whose equipment SuitShow reads.
            /// </summary>
            public NetProto.eFormationJob KengWeiIndex;
            /// <summary>
            /// Slots 0, 1 and 2 hold the level reached for thresholds 2, 4 and 6; 0 means nothing
            /// reached, and 1 to 4 are levels.
            /// </summary>
            public int[] LevelForSuit = new int[3];//保存当时显示的套装等级
        };
        NonPersistenLogicMember mNonPersistenLogicMember;
        class PersistenLogicMember
        {

        };
        PersistenLogicMember mPersistenLogicMember;
        #endregion
        #region 界面消息注册与反注册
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
        #endregion
        // 构造函数
        public CheckSuitInfoUI()
        {
        }
        #region 事件接收器
        EventReceiver mEventReceiver;
        #endregion
        #region 界面打开或关闭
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
        public void Open(NetProto.eFormationJob kengweiindex)
        {
            // Ignored when already open, so the row lists are never filled twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            mNonPersistenLogicMember.KengWeiIndex = kengweiindex;

            // i runs from 1 to 4 to match the row node names, so row n lands at list index n-1.
            for (int i = 1; i < 5; i++)
            {
                mNonPersistenLogicMember.Icons.Add(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(LevelInfoIcon, i)));
                mNonPersistenLogicMember.Names.Add(CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(LevelInfoName, i)));
                mNonPersistenLogicMember.Des.Add(CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(LevelInfoDes, i)));
            }
            
            //绑定事件
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseButton).gameObject, 0, CloseonClick);
            // The close button and the KillEvent node both close the view.
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, CloseonClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMengJiButton).gameObject, 0, FunctionClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQiangRenButton).gameObject, 0, FunctionClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShenShengButton).gameObject, 0, FunctionClick);
            //跟新数据
            SuitShow();//遍历找到应该显示的套装
            // This must follow SuitShow, because RefreshInfo reads the levels that SuitShow
            // stores.
            RefreshInfo(2);//默认显示强忍套装
            RegistNonPersistenEvent();

        }
        private void CloseonClick(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Identifies the tier by the clicked button's parent node name, mapping QiangRen, MengJi
        /// and ShenSheng to thresholds 2, 4 and 6; any other parent leaves the rows unchanged.
        /// </summary>
        private void FunctionClick(GameObject go)
        {
            if (go.transform.parent.name .Equals("QiangRen"))
            {
                RefreshInfo(2);
            }
            else if (go.transform.parent.name.Equals("MengJi"))
            {
                RefreshInfo(4);
            }
            else if (go.transform.parent.name.Equals("ShenSheng"))
            {
                RefreshInfo(6);
            } 
        }
     
        /// <summary>
        /// Fills the four detail rows for one tier. SuitType 2, 4 or 6 selects LevelForSuit slot 0,
        /// 1 or 2 and the two, four or six skill name and description fields; any other value
        /// changes nothing. Row i uses the suit entry with id i+2 and is lit when the stored level
        /// is at least i+1: white icon, golden name, and a description passed through
        /// TianFuTextColor with i+2. Otherwise the icon is tinted black and the text is grey. For
        /// example, level 2 lights rows 0 and 1 and greys rows 2 and 3, and level 0 greys all four.
        /// </summary>
        private void RefreshInfo(int SuitType)
        {
            string[] SuitIcon = new string[6]{"","","HSZB_taozhuang_1","HSZB_taozhuang_2","HSZB_taozhuang_3","HSZB_taozhuang_4" };
            if (SuitType == 2)
            {
                for (int i = 0; i < 4; i++)
                {
                    // Row i is labelled LV.(i+1), so the four rows read LV.1 to LV.4.
                    string Level = string.Format("(LV.{0}) :", i + 1);
                    EquipmentSuit mSuitInfo = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i + 2);
                    if (mNonPersistenLogicMember.LevelForSuit[0] >= (i + 1))
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(1, 1, 1, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.twoSkillName + Level, CommonUtils.Color.golden);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.TianFuTextColor(mSuitInfo.twodisvalue, (uint)(i + 2));
                    }
                    else
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(0, 0, 0, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.twoSkillName + Level, CommonUtils.Color.grey);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.ColorText(mSuitInfo.twodisvalue, CommonUtils.Color.grey);
                    }

                }
            }
            else if (SuitType == 4)
            {
                for (int i = 0; i < 4; i++)
                {
                    string Level = string.Format("(LV.{0}) :", i + 1);
                    EquipmentSuit mSuitInfo = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i + 2);
                    if (mNonPersistenLogicMember.LevelForSuit[1] >= (i + 1))
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(1, 1, 1, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.fourSkillName + Level, CommonUtils.Color.golden);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.TianFuTextColor(mSuitInfo.fourdisvalue, (uint)(i + 2));
                    }
                    else
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(0, 0, 0, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.fourSkillName + Level, CommonUtils.Color.grey);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.ColorText(mSuitInfo.fourdisvalue, CommonUtils.Color.grey);
                    }
                }
            }
            else if (SuitType == 6)
            {
                for (int i = 0; i < 4; i++)
                {
                    string Level = string.Format("(LV.{0}) :", i + 1);
                    EquipmentSuit mSuitInfo = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(i + 2);
                    if (mNonPersistenLogicMember.LevelForSuit[2] >= (i + 1))
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(1, 1, 1, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.sixSkillName + Level, CommonUtils.Color.golden);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.TianFuTextColor(mSuitInfo.sixdisvalue, (uint)(i + 2));
                    }
                    else
                    {
                        mNonPersistenLogicMember.Icons[i].color = new Color(0, 0, 0, 1);
                        mNonPersistenLogicMember.Names[i].text = CommonUtils.ColorText(mSuitInfo.sixSkillName + Level, CommonUtils.Color.grey);
                        mNonPersistenLogicMember.Des[i].text = CommonUtils.ColorText(mSuitInfo.sixdisvalue, CommonUtils.Color.grey);
                    }
                }
            }

        }
        /// <summary>
        /// For each threshold 2, 4 and 6, scans the job's Suit array from its last index down to 2
        /// and stops at the first index j whose value reaches the threshold. The tier's summary
        /// label then gets the skill name of suit j with LV.(j-1), its icon becomes SuitIcon[j],
        /// and its stored level is j-1. If no index qualifies, the scan ends at j = 2 with the LV.1
        /// name, no icon change and a stored level of 0.
        /// </summary>
        private void SuitShow()
        {
                // Icon names by suit index; indices 0 and 1 are empty because the scans never go
                // below 2.
                string[] SuitIcon = new string[6] { "", "", "HSZB_taozhuang_1", "HSZB_taozhuang_2", "HSZB_taozhuang_3", "HSZB_taozhuang_4" };
                KengWeiInfo mKengWeiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob(mNonPersistenLogicMember.KengWeiIndex);

                // Example: with Suit values 6, 4, 1, 0 at indices 2 to 5, index 3 is the highest
                // that holds at least 2, so this tier shows LV.2 and stores 2; the threshold-4
                // scan also stops at index 3, and the threshold-6 scan stops at index 2 and stores
                // 1.
                for (int j = mKengWeiInfo.Suit.Length-1; j >1; j--)
                {

                    // This check comes before the j == 2 case, so a value that meets the threshold
                    // at index 2 still counts as level 1 and sets its icon.
                    if (mKengWeiInfo.Suit[j] >= 2)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangRenDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).twoSkillName + Level;
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mQiangRenIcon).spriteName = SuitIcon[j];
                        mNonPersistenLogicMember.LevelForSuit[0] = j - 1;
                        break;
                    }
                    else if (j == 2)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mQiangRenDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).twoSkillName + Level;
                        // j-2 is 0 here: nothing was reached, so RefreshInfo greys every row of
                        // this tier.
                        mNonPersistenLogicMember.LevelForSuit[0] = j-2;
                        break;
                    }

                }
                // Same scan with threshold 4 for the MengJi tier, writing level slot 1.
                for (int j = mKengWeiInfo.Suit.Length - 1; j > 1; j--)
                {

                    if (mKengWeiInfo.Suit[j] >= 4)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mMengJiDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).fourSkillName + Level;
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mMengJiIcon).spriteName = SuitIcon[j];
                        mNonPersistenLogicMember.LevelForSuit[1] = j - 1;
                        break;
                    }
                    else if (j == 2)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mMengJiDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).fourSkillName + Level;
                        mNonPersistenLogicMember.LevelForSuit[1] = j - 2;
                        break;
                    }
                }
                // Same scan with threshold 6 for the ShenSheng tier, writing level slot 2.
                for (int j = mKengWeiInfo.Suit.Length - 1; j > 1; j--)
                {

                    if (mKengWeiInfo.Suit[j] >= 6)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mShenShengDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).sixSkillName + Level;
                        CommonUtils.GetComponent<UISprite>(mUI2DBase, mShenShengIcon).spriteName = SuitIcon[j];
                        mNonPersistenLogicMember.LevelForSuit[2] = j - 1;
                        break;
                    }
                    else if (j == 2)
                    {
                        string Level = string.Format("(LV.{0}) :", j - 1);
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mShenShengDesLevel).text = EquipmentSuitMgr.GetSingleton().GetEquipmentSuitInfo(j).sixSkillName + Level;
                        mNonPersistenLogicMember.LevelForSuit[2] = j-2;
                        break;
                    }
                }
            
        }

        public override void Close()
        {
            // Only acts from the open state, so repeated calls do nothing.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }
        #endregion

        #region 消息回调
        bool OnEvent(Event evt)
        {
            switch (evt.mID)
            {
               
            }

            // No event ids are handled, so the receiver always returns false.
            return false;
        }
        #endregion

        #region 界面更新
        public override void Update(float deltaTime)
        {
            
        }
        #endregion
    };
}
