/*
 * Shows a dialog listing the goods held in the shared static CurrentInfo, with their summed price,
 * and on confirm sends one sell message for all of them. Open creates the UI through UIManager,
 * binds the two close clicks and the confirm click, builds one row per goods entry, then shows it.
 * Callers must fill CurrentInfo.mAllGoods before Open, because the rows and total are built only
 * once, at that point. Close clears that shared list and destroys the UI, and mState keeps Open
 * and Close from running twice.
 */
using UnityEngine;
using ResourceControl;
namespace PridaTec
{
    /// <summary>
    /// 自动出售系统
    /// </summary>
    public class AutoSellSystem
    {
        /// <summary>
        /// Static and shared between showings: filled from outside before Open and emptied by
        /// Close, so its contents last for one showing only.
        /// </summary>
        public static AutoSellSystemInfo CurrentInfo = new AutoSellSystemInfo();
        private UIModulesState mState;
        private UI2DBase mUI2DBase;
        private string mUIName = "ZhiDongChuShou";
        /// <summary>
        /// The path strings are child paths looked up with FindChild under the created UI root or
        /// under the row prefab, so they must match the prefab's node hierarchy.
        /// </summary>
        private string mCloseButton1 = "XianShi_5_20/GuanBi";
        private string mCloseButton2 = "QuanPingZhuDang";
        private string mConfirmButton = "XianShi_5_20/QueDing";
        private string mTotalPrice = "XianShi_5_20/ZhongJiaGe";
        private string mGoodsContainer = "XianShi_5_20/RongQi/Table";
        private string mGoodsItem = "ZhiDongChuShou_Item";
        private string mGoodsItem_PinJieKuang = "PinJieKuang";
        private string mGoodsItem_Icon = "TuBiao";
        private string mGoodsItem_Count = "ShuLiang";

        public AutoSellSystem()
        {

        }

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Update()
        {

        }

        public void Open()
        {
            // Returning early stops a second UI instance from being created and the click handlers
            // from being bound twice.
            if (UIModulesState.open == mState)
            {
                return;
            }

            // The order matters: the UI must exist before BindEvent and Refresh look up its
            // children, and it is shown only after the rows are filled.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            BindEvent();
            Refresh();
            mUI2DBase.Show("");

            mState = UIModulesState.open;
        }

        public void Close()
        {
            // Close in any other state does nothing, so a second close click does not try to
            // destroy the UI again.
            if (UIModulesState.open == mState)
            {
                CurrentInfo.mAllGoods.Clear();

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        private void BindEvent()
        {
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton1).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick += CloseOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mConfirmButton).gameObject).onClick += ConfirmOnClick;
        }

        private void Refresh()
        {
            int totalPrice = 0;
            GameObject parent = mUI2DBase.GameObject.transform.FindChild(mGoodsContainer).gameObject;
            for(int i=0; i< CurrentInfo.mAllGoods.Count; i++)
            {
                MainPlayerGoodsInfo tmpInfo = CurrentInfo.mAllGoods[i];
                GoodsPropertyCfg tmpCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(tmpInfo.mOriName);

                GameObject item = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mGoodsItem)) as GameObject;
                CommonUtils.SetGoodsQualityIcon(item.transform.FindChild(mGoodsItem_PinJieKuang).gameObject.GetComponent<UISprite>(), tmpCfg);
                CommonUtils.SetIcon(item.transform.FindChild(mGoodsItem_Icon).gameObject.GetComponent<UISprite>(), tmpCfg.mIconAtlasName, tmpCfg.mIconSpriteName);
                item.transform.FindChild(mGoodsItem_Count).gameObject.GetComponent<UILabel>().text = tmpInfo.mCount.ToString();
                CommonUtils.AddChild(parent, item);
                // The cast applies to mPrice alone before the multiplication, so a price of 12
                // with a count of 3 adds 36 to the total.
                totalPrice += (int)tmpCfg.mPrice * tmpInfo.mCount;
            }
            // Called once after all rows are added, so the table lays them out in a single pass.
            parent.GetComponent<UITable>().Reposition();
            CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTotalPrice, "Shadow", totalPrice.ToString());
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        private void ConfirmOnClick(GameObject obj)
        {
            // Each goods entry becomes its own CSellGoods, carrying the same name and count that
            // the dialog listed.
            NetProto.CCMsgSellGoods msg = new NetProto.CCMsgSellGoods();
            for (int i = 0; i < CurrentInfo.mAllGoods.Count; i++)
            {
                NetProto.CSellGoods tmp = new NetProto.CSellGoods();
                tmp.oriName = CurrentInfo.mAllGoods[i].mOriName;
                tmp.count = CurrentInfo.mAllGoods[i].mCount;
                msg.sellGoods.Add(tmp);
            }
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSellGoods, msg, ENetSession.ENS_C2S);
            // The message is already built and sent, so Close can now clear the shared goods list
            // and destroy the UI.
            Close();
        }
    }
}
