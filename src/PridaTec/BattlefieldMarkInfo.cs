/*
 * Builds one result row for a single player from a CMsgDuoQiPlayer. The constructor instantiates
 * the row prefab and fills the portrait, name, kill/death/assist, flag and star fields. It then
 * colours the background by team, turns on honor badges through HonorDisplay and attaches the row
 * under the given UITable. The row keeps its GameObject until DestroySelf destroys it immediately.
 */
using System;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    class BattlefieldMarkInfo
    {
        string mBattlefieldMarkInfo = "BattlefieldMarkInfo";
        string mTouXiang = "TouXiang";
        string mName = "Name";
        string mKill = "Kill";
        string mDeath = "Death";
        string mAssist = "Assist";
        string mFlag = "Flag";
        string mStar = "Star";
        string mMineDiban = "MineDiban";
        string mNormalDiban = "NormalDiban";
        string mHonorTable = "HonorTable";
        string mMVP = "HonorTable/MVP";
        string mKillman = "HonorTable/Kill";
        string mFlagman = "HonorTable/Flagman";
        string mLessdeath = "HonorTable/Lessdeath";
        string mTank = "HonorTable/Tank";
        string mHelphit = "HonorTable/Helphit";

        /// <summary>
        /// The instantiated row; every lookup in this class goes through it by child path.
        /// </summary>
        private GameObject objBattlefieldMarkInfo;

        private UITable tableHonorTable;

        //--------------构造函数-------------------
        public BattlefieldMarkInfo(UITable parent, CMsgDuoQiPlayer msg, CMsgDuoQiResult honormsg)
        {
            if (objBattlefieldMarkInfo == null)
            {
                objBattlefieldMarkInfo = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mBattlefieldMarkInfo) as GameObject) as GameObject;
            }
            string qiziColor;

            // The main player's portrait comes from the first WuJiang in the battle formation,
            // while other players' portraits come from the config entry at playerres. Names
            // likewise come from local attributes for the main player and from the message for
            // everyone else.
            if (msg.playerid == PlayState.mainPlayer.Id)
            {
                WuJiangInfo jiangInfo = new WuJiangInfo((uint)PlayState.mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE));
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mTouXiang).GetComponent<UISprite>(), jiangInfo.WuJiangCfg.uBigHeadAtalsName, jiangInfo.WuJiangCfg.uBigHeadSpriteName);
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mName;
            }
            else
            {
                WuJiangPropertyCfg jiangInfo = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)msg.playerres);
                Debug.LogWarning(" player res is :    "+msg.playerres);
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mTouXiang).GetComponent<UISprite>(), jiangInfo.uBigHeadAtalsName, jiangInfo.uBigHeadSpriteName);
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mName).GetComponent<UILabel>().text = msg.playername;
            }
            // A flag count of zero is shown plain, and any other count is wrapped in an NGUI
            // colour tag; for example, qizicount 3 gives "[7dff01]3[-]".
            if (msg.qizicount == 0)
            {
                qiziColor = "{0}";
            }
            else
            {
                qiziColor = "[7dff01]{0}[-]";
            }
            tableHonorTable = objBattlefieldMarkInfo.gameObject.transform.FindChild(mHonorTable).GetComponent<UITable>();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mKill).GetComponent<UILabel>().text = msg.killcount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mDeath).GetComponent<UILabel>().text = msg.deadcount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mAssist).GetComponent<UILabel>().text = msg.hithelpercount.ToString();
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mFlag).GetComponent<UILabel>().text = string.Format(qiziColor, msg.qizicount);
            // The star label is hidden when wujiangstar is 0 or below, but its text is set either
            // way.
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mStar).gameObject.SetActive(msg.wujiangstar > 0);
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mStar).GetComponent<UILabel>().text = msg.wujiangstar.ToString();
            // MineDiban is reset first and turned on only for the main player. This test compares
            // playerid with mGuid, whereas the portrait branch above compares it with Id.
            objBattlefieldMarkInfo.gameObject.transform.FindChild(mMineDiban).gameObject.SetActive(false);
            if (msg.playerid == PlayState.mainPlayer.Attribute.mGuid)
            {
                objBattlefieldMarkInfo.gameObject.transform.FindChild(mMineDiban).gameObject.SetActive(true);
            }
            // Rows whose teamid matches the team id stored in EmBattles[3] get one background
            // sprite and all others get the second. BattlefieldMarkPanle uses the same test to
            // pick the table.
            if (msg.teamid == PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID)
            {
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mNormalDiban).GetComponent<UISprite>(), "ZDTJ_di3");
            }
            else
            {
                CommonUtils.SetIcon(objBattlefieldMarkInfo.gameObject.transform.FindChild(mNormalDiban).GetComponent<UISprite>(), "ZDTJ_di5");
            }
            HonorDisplay(honormsg, msg.playerid);
            // Reposition follows HonorDisplay so the table lays out after the badges have been
            // switched on.
            tableHonorTable.Reposition();
            CommonUtils.AddChild(parent.gameObject, objBattlefieldMarkInfo);
        }

        //---------------荣誉称号-------------------
        void HonorDisplay(CMsgDuoQiResult msg, int targetID)
		{
            // Each award list may hold several ids, and a player may appear in several lists. A
            // match activates that badge; nothing here deactivates a badge, so unmatched badges
            // keep the prefab's own state.
            foreach (int item in msg.MaxBeDamagePlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mTank).gameObject.SetActive(true);
                }
            }
            foreach (int item in msg.MaxKDAPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mMVP).gameObject.SetActive(true);
                }
            }
            foreach (int item in msg.MaxKiller)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mKillman).gameObject.SetActive(true);
                }
            }
            foreach (int item in msg.MinDeadPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mLessdeath).gameObject.SetActive(true);
                }
            }
            foreach (int item in msg.MaxHitHelper)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mHelphit).gameObject.SetActive(true);
                }
            }
            foreach (int item in msg.MaxQiZiPlayer)
            {
                if (item == targetID)
                {
                    objBattlefieldMarkInfo.gameObject.transform.FindChild(mFlagman).gameObject.SetActive(true);
                }
            }
         }

        /// <summary>
        /// DestroyImmediate removes the row within this call rather than at the end of the frame.
        /// </summary>
        public void DestroySelf()
        { 
            GameObject.DestroyImmediate(objBattlefieldMarkInfo);
            objBattlefieldMarkInfo = null;
        }
    }
}
