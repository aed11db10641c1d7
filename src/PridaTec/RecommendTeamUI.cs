/*
 * Shows a popup that lists a recommended team, taken from a config manager, for a given region
 * type. Open builds the 2D UI and wires both close targets, Close hides and destroys it, and
 * mState records which of these last ran. Each ShowTypeInfo call closes and reopens the popup so
 * it starts from a new UI, then fills numbered slots, one per recommended general.
 */
using UnityEngine;

namespace PridaTec
{
    public class RecommendTeamUI
    {
        /// <summary>
        /// Open checks only for the open value, so it proceeds from init, close or unInit alike.
        /// </summary>
        private UIModulesState mState;
        private EventReceiver mEventHandle;

        private UI2DBase mUI2DBase;

        private string mUIName = "RecommendTeamUI";

        /// <summary>
        /// Child path of the full-screen blocker; clicking it closes the popup just as the close
        /// button does.
        /// </summary>
        private string mQPZD = "QuanPingZhuDang";

        private string mGuanBi = "XianShi_5_20/GuanBi";
        private string mRecommendDesc = "XianShi_5_20/Scroll View/Table/RecommendDesc";

        /// <summary>
        /// Slot roots are this prefix plus a 1-based index, e.g. index 2 gives "XianShi_5_20/Scroll
        /// View/Table/SpriteRole2".
        /// </summary>
        private string mSpriteRolePrefix = "XianShi_5_20/Scroll View/Table/SpriteRole";
        private string mHead = "Head";

        private string mSpriteDescDiBanPrefix = "XianShi_5_20/Scroll View/Table/SpriteDescDiBan";
        private string mDesc = "Desc";
        public RecommendTeamUI()
        {
        }


        public void Init()
        {
            // The receiver wraps onEvent, which answers false for every event.
            mEventHandle = new EventReceiver(onEvent);

            mUI2DBase = null;

            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mEventHandle = null;

            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // Returning early stops a second Create2DUI call and a second onClick subscription on
            // the same buttons.
            if (UIModulesState.open == mState)
                return;

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQPZD).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGuanBi).gameObject).onClick += OnCloseClicked;

            // Refresh runs before the state is set to open; it has no body, so the content comes
            // from ShowTypeInfo.
            Refresh();

            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Close does nothing unless the popup is open, so it can be called from any state.
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                // Clearing the reference means a later Open must create the UI again.
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        //通过配置文件来显示武将信息
        public void ShowTypeInfo(PublicEnum.ERegionType type)
        {
            // Close followed by Open always creates a new UI, because Close leaves the state as
            // close and Open's guard does not fire.
            Close();
            Open();

            RecommendTeamInfo recommendTeamInfo = RecommendTeamInfoMgr.GetSingleton().GetProperty(type);

            if (recommendTeamInfo == null)
            {
                // With no config for this type, the popup that was just opened is closed again, so
                // nothing is shown.
                Close();
                return;
            }



            CommonUtils.SetLabel(mUI2DBase.GameObject,mRecommendDesc,recommendTeamInfo.strRecommendDesc);


            // Slot numbers start at 1 and follow the dictionary's enumeration order; slots past
            // the entry count are not touched here.
            int index = 1;
            foreach (var item in recommendTeamInfo.idDesc)
            {
                // item.Key is the general's id; item.Value is that general's description text for
                // slot index.
                WuJiangPropertyCfg wujiangJci = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(item.Key);

                string spriteRoleName = (mSpriteRolePrefix + index.ToString());
                string headName = spriteRoleName + "/" + mHead;
                string spriteSpriteDescDiBanName = (mSpriteDescDiBanPrefix + index.ToString());
                string headSpriteDescDiBanName = spriteSpriteDescDiBanName + "/" + mHead;
                string descDiBanPropertyName = spriteSpriteDescDiBanName + "/" + mDesc;

                // Only slots that have an entry are activated; with three entries, slots 1 to 3
                // are shown.
                mUI2DBase.GameObject.transform.FindChild(spriteRoleName).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(spriteSpriteDescDiBanName).gameObject.SetActive(true);

                // The lambda captures this iteration's wujiangJci, so each slot's tooltip shows
                // its own general's name.
                UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(spriteRoleName).gameObject).onPress += 

                (go, state) =>
                {
                    // Pressing shows the tooltip at the current mouse position, and releasing
                    // hides it.
                    if (state == true)
                    {
                        UIModulesManager.GetSingleton().CommonTooltip.Show(wujiangJci.strName, ((new Vector2(Input.mousePosition.x, Input.mousePosition.y))), 0.0f);
                    }
                    else
                    {
                        UIModulesManager.GetSingleton().CommonTooltip.Hide();
                    }
                };





                // The role slot and its description panel both get the same big head icon.
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(headName).GetComponent<UISprite>(), wujiangJci.uBigHeadAtalsName, wujiangJci.uBigHeadSpriteName);
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(headSpriteDescDiBanName).GetComponent<UISprite>(), wujiangJci.uBigHeadAtalsName, wujiangJci.uBigHeadSpriteName);
                CommonUtils.SetLabel(mUI2DBase.GameObject, descDiBanPropertyName, item.Value);
                index++;
            }
        }
        /// <summary>
        /// Same as the region-type overload, except that the config is looked up by a numeric key.
        /// </summary>
        public void ShowTypeInfo(uint type)
        {
            Close();
            Open();

            RecommendTeamInfo recommendTeamInfo = RecommendTeamInfoMgr.GetSingleton().GetProperty(type);

            if (recommendTeamInfo==null)
            {
                Close();
                return;
            }
            
            

            CommonUtils.SetLabel(mUI2DBase.GameObject, mRecommendDesc, recommendTeamInfo.strRecommendDesc);


            int index = 1;
            foreach (var item in recommendTeamInfo.idDesc)
            {
                WuJiangPropertyCfg wujiangJci = WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg(item.Key);

                string spriteRoleName = (mSpriteRolePrefix + index.ToString());
                string headName = spriteRoleName + "/" + mHead;
                string spriteSpriteDescDiBanName = (mSpriteDescDiBanPrefix + index.ToString());
                string headSpriteDescDiBanName = spriteSpriteDescDiBanName + "/" + mHead;
                string descDiBanPropertyName = spriteSpriteDescDiBanName + "/" + mDesc;

                mUI2DBase.GameObject.transform.FindChild(spriteRoleName).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(spriteSpriteDescDiBanName).gameObject.SetActive(true);
                UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(spriteRoleName).gameObject).onPress +=

(go, state) =>
{
    if (state == true)
    {
        UIModulesManager.GetSingleton().CommonTooltip.Show(wujiangJci.strName, ((new Vector2(Input.mousePosition.x, Input.mousePosition.y))), 0.0f);
    }
    else
    {
        UIModulesManager.GetSingleton().CommonTooltip.Hide();
    }
};

                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(headName).GetComponent<UISprite>(), wujiangJci.uBigHeadAtalsName, wujiangJci.uBigHeadSpriteName);
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(headSpriteDescDiBanName).GetComponent<UISprite>(), wujiangJci.uBigHeadAtalsName, wujiangJci.uBigHeadSpriteName);
                CommonUtils.SetLabel(mUI2DBase.GameObject, descDiBanPropertyName, item.Value);
                index++;
            }
        }







        public void Refresh()
        {
        }



        public void OnCloseClicked(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Closes the popup just as OnCloseClicked does.
        /// </summary>
        public void OnQueDing(GameObject go)
        {
            Close();
        }


        private bool onEvent(Event evt)
        {
            return false;
        }
    }
}
