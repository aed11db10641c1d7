/*
 * Builds one exchange row from a prefab. The row shows the goods the player can receive, up to
 * five required materials with owned and needed counts, and a buy button that is enabled only when
 * every material is met. The constructor finds the child objects once, paints the row and wires
 * the click and press handlers. RefreshItem later repaints the same slots against the player's
 * current goods without adding handlers again. Pressing the goods icon shows a tooltip, clicking a
 * material posts an event to open a window for it, and the button sends an exchange request to the
 * server.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class ExchangeGoodItem
    {
        /// <summary>
        /// Child paths below are resolved relative to the instantiated prefab root; the material
        /// paths are built from the container name, so all five slots live under that container.
        /// </summary>
        static string _mExchangeGoodsItemName = "TextExchangeGoodsItem";
        static string _mExchangeGoodsItemButtonName = "BuyButton";
        static string _mExchangeGoodsItemMaterialName = "ExchangeGoodsItems";
        static string _mMaterialName1 = _mExchangeGoodsItemMaterialName + "/" + "ExchangeGoodsItem1";
        static string _mMaterialName2 = _mExchangeGoodsItemMaterialName + "/" + "ExchangeGoodsItem2";
        static string _mMaterialName3 = _mExchangeGoodsItemMaterialName + "/" + "ExchangeGoodsItem3";
        static string _mMaterialName4 = _mExchangeGoodsItemMaterialName + "/" + "ExchangeGoodsItem4";
        static string _mMaterialName5 = _mExchangeGoodsItemMaterialName + "/" + "ExchangeGoodsItem5";
        static string _mGoodsIconName = "GetGoods/Icon";
        static string _mGoodsCountName = "GetGoods/Count";
        static string _mGoodsName = "GetGoods";

        UISprite _mExchangeGoodsItemButtonSprite = null;
        UISprite _mExchangeGoodsItemGoodsSprite = null;
        UILabel _mExchangeGoodsItemGoodsLabel = null;
        /// <summary>
        /// Five slot objects in prefab order; slot i shows info.exchangeMaterial[i], so that list
        /// can hold at most five entries.
        /// </summary>
        List<GameObject> _mMaterials = new List<GameObject>();
        GameObject _mExchangeGoodsItemMaterials = null;
        GameObject goodGameObject = null;

        /// <summary>
        /// Maps each material slot object to the material it shows, so OnItemClick can recover the
        /// material from the clicked object.
        /// </summary>
        public Dictionary<GameObject, ExchangeMaterial> materials = new Dictionary<GameObject, ExchangeMaterial>();

        private GameObject _mExchangeGoodsItem = null;
        private OneExchangeGoodsInfo itemInfo = null;
        /// <summary>
        /// The info object is kept and read again by RefreshItem, OnPressGood and
        /// OnExchangeClicked, so later changes to it show on the next refresh or click.
        /// </summary>
        public ExchangeGoodItem(GameObject parent, OneExchangeGoodsInfo info)
        {
            itemInfo = info;
            _mExchangeGoodsItem = NGUITools.AddChild(parent.gameObject, ResourceManager.LoadPrefabCareLocal(_mExchangeGoodsItemName));
            _mExchangeGoodsItem.name = info.exchangeGoodsName;

            _mExchangeGoodsItemButtonSprite = _mExchangeGoodsItem.transform.FindChild(_mExchangeGoodsItemButtonName).GetComponent<UISprite>();
            goodGameObject = _mExchangeGoodsItem.transform.FindChild(_mGoodsName).gameObject;
            _mExchangeGoodsItemMaterials = _mExchangeGoodsItem.transform.FindChild(_mExchangeGoodsItemMaterialName).gameObject;

            _mMaterials.Add(_mExchangeGoodsItem.transform.FindChild(_mMaterialName1).gameObject);
            _mMaterials.Add(_mExchangeGoodsItem.transform.FindChild(_mMaterialName2).gameObject);
            _mMaterials.Add(_mExchangeGoodsItem.transform.FindChild(_mMaterialName3).gameObject);
            _mMaterials.Add(_mExchangeGoodsItem.transform.FindChild(_mMaterialName4).gameObject);
            _mMaterials.Add(_mExchangeGoodsItem.transform.FindChild(_mMaterialName5).gameObject);

            _mExchangeGoodsItemGoodsSprite = _mExchangeGoodsItem.transform.Find(_mGoodsIconName).GetComponent<UISprite>();
            _mExchangeGoodsItemGoodsLabel = _mExchangeGoodsItem.transform.Find(_mGoodsCountName).GetComponent<UILabel>();

            // Counts materials whose owned amount reaches the required amount; the button ends
            // enabled only if this equals the number of materials.
            int clampCount = 0;
            for (int i = 0; i < info.exchangeMaterial.Count; ++i)
            {
                _mMaterials[i].SetActive(true);
                MainPlayer mainPlayer = PlayState.mainPlayer;
                // With no main player the slot is not painted and clampCount is not raised, so the
                // button ends disabled unless the material list is empty, where 0 == 0 enables it.
                if (mainPlayer != null)
                {
                    MainPlayerGoodsInfo gi = null;
                    // A material the player does not hold is absent from mGoodsList and leaves gi
                    // null; that case is shown as owning 0.
                    mainPlayer.Attribute.mGoodsList.TryGetValue(info.exchangeMaterial[i].materialName, out gi);
                    // Example: owning 7 of a material that needs 5 shows a green "7/5" with the
                    // normal icon and counts as met; owning 3 shows a red "3/5" with the grey
                    // icon.
                    if (gi != null && gi.mCount >= info.exchangeMaterial[i].materialCount)
                    {
                        // The bracketed hex codes are NGUI colour tags and "[-]" ends the colour,
                        // so only the count text is tinted.
                        _mMaterials[i].transform.FindChild("Count").gameObject.GetComponent<UILabel>().text = string.Format("[00FF00]{0}/{1}[-]", gi.mCount, info.exchangeMaterial[i].materialCount);
                        UISprite sprite = _mMaterials[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                        GoodsPropertyCfg goodPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.exchangeMaterial[i].materialName);
                        if (goodPropertyCfg != null)
                        {
                            CommonUtils.SetIcon(sprite, goodPropertyCfg.mIconAtlasName, goodPropertyCfg.mIconSpriteName);
                        }

                        ++clampCount;
                    }
                    else
                    {
                        UILabel lb = _mMaterials[i].transform.FindChild("Count").gameObject.GetComponent<UILabel>();
                        if (gi == null)
                        {
                            lb.text = string.Format("[FF0000]{0}/{1}[-]", 0, info.exchangeMaterial[i].materialCount);
                        }
                        else
                        {
                            lb.text = string.Format("[FF0000]{0}/{1}[-]", gi.mCount, info.exchangeMaterial[i].materialCount);
                        }
                        UISprite sprite = _mMaterials[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                        GoodsPropertyCfg goodPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.exchangeMaterial[i].materialName);
                        if (goodPropertyCfg != null)
                        {
                            // The grey look is chosen by appending "Grey" to the configured atlas
                            // name.
                            CommonUtils.SetIcon(sprite, goodPropertyCfg.mIconAtlasName + "Grey", goodPropertyCfg.mIconSpriteName);
                        }
                        // This early disable is overridden by the check after the loop, which
                        // decides the final button state.
                        EnableExchangeButton(false);
                    }
                }

                // Set inside the loop, so with an empty material list the reward count label keeps
                // its prefab text.
                _mExchangeGoodsItemGoodsLabel.text = string.Format("[00FF00]{0}", info.count);

                // Handlers and dictionary entries are added only here, once per slot; RefreshItem
                // repaints without adding them, so repeated refreshes do not stack clicks.
                UIEventListener.Get(_mMaterials[i]).onClick += OnItemClick;
                materials.Add(_mMaterials[i], info.exchangeMaterial[i]);
            }
            // Example: three materials with two met gives clampCount 2, which is not 3, so the
            // button is disabled.
            if (clampCount == info.exchangeMaterial.Count)
            {
                EnableExchangeButton(true);
            }
            else
            {
                EnableExchangeButton(false);
            }

            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.exchangeGoodsName);
            if (cfg != null)
            {
                // Strips "Grey" from the configured atlas name so the reward icon always uses the
                // normal look.
                CommonUtils.SetIcon(_mExchangeGoodsItemGoodsSprite, cfg.mIconAtlasName.Replace("Grey", ""), cfg.mIconSpriteName);
            }
            UIEventListener.Get(goodGameObject).onPress += OnPressGood;
            UIEventListener.Get(_mExchangeGoodsItemButtonSprite.gameObject).onClick += OnExchangeClicked;
        }


        /// <summary>
        /// Called with state true on press and false on release; release hides both tooltip kinds,
        /// and a press shows the goods tooltip only when a config exists for the reward name.
        /// </summary>
        private void OnPressGood(GameObject go, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            if (state)
            {
                if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(itemInfo.exchangeGoodsName) != null)
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(itemInfo.exchangeGoodsName,
                                                                                   new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                return;
            }
            return;
        }
        /// <summary>
        /// Turns the button on or off through both its collider and its UIButton, so a disabled
        /// button gets no clicks, and swaps its atlas between the base name and the "Grey" name.
        /// </summary>
        public void EnableExchangeButton(bool enable)
        {
            if (_mExchangeGoodsItemButtonSprite == null)
            {
                return;
            }
            _mExchangeGoodsItemButtonSprite.gameObject.GetComponent<BoxCollider>().enabled = enable;
            _mExchangeGoodsItemButtonSprite.gameObject.GetComponent<UIButton>().enabled = enable;
            if (enable == true)
            {
                CommonUtils.SetIcon(_mExchangeGoodsItemButtonSprite, _mExchangeGoodsItemButtonSprite.atlas.name.Replace("Grey", ""), _mExchangeGoodsItemButtonSprite.spriteName);
            }
            else
            {
                // Appending only when "Grey" is missing keeps repeated disables from stacking the
                // suffix; enabling removes every "Grey" to return to the base atlas.
                if (!_mExchangeGoodsItemButtonSprite.atlas.name.Contains("Grey"))
                {
                    CommonUtils.SetIcon(_mExchangeGoodsItemButtonSprite, _mExchangeGoodsItemButtonSprite.atlas.name + "Grey", _mExchangeGoodsItemButtonSprite.spriteName);
                }
            }
        }
        /// <summary>
        /// Sends the request without checking materials itself; it relies on the button being
        /// disabled while they are short.
        /// </summary>
        void OnExchangeClicked(GameObject go)
        {
            CCMsgRequestExchangeGoods msg = new CCMsgRequestExchangeGoods();
            // The request pairs the current activity's subID from ActivityPropertyMgr with this
            // row's goods id.
            msg.subID = Singleton<ActivityPropertyMgr>.GetSingleton().mExchangeGoodsInfo.subID;
            msg.id = itemInfo.id;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestExchangeGoods, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Only slot objects registered in the constructor carry this handler, so the dictionary
        /// lookup always finds the clicked object.
        /// </summary>
        void OnItemClick(GameObject go)
        {
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_GETWUJIANGFRAGMENT_UI);
            ExchangeMaterial m = materials[go];
            e.AddParam("OriName", (object)m.materialName);
            e.AddParam("Type", "HDMB");
            // Passed as FinishHandle so the opened window can post the close-activity event when
            // it is done.
            GetWuJiangFragmentInfo.VoidDelegate callback = new GetWuJiangFragmentInfo.VoidDelegate(delegate()
            {
                Event GoToJieBanUI = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_ACTIVITY_UI);
                Singleton<EventManager>.GetSingleton().PostEvent(GoToJieBanUI);
            });
            e.AddParam("FinishHandle", (object)callback);
            Singleton<EventManager>.GetSingleton().PostEvent(e);
        }

        /// <summary>
        /// Repaints the same slots as the constructor after the player's goods change; it adds no
        /// handlers or dictionary entries, so it can be called any number of times.
        /// </summary>
        public void RefreshItem()
        {
            int clampCount = 0;
            for (int i = 0; i < itemInfo.exchangeMaterial.Count; ++i)
            {
                _mMaterials[i].SetActive(true);
                MainPlayer mainPlayer = PlayState.mainPlayer;
                if (mainPlayer != null)
                {
                    MainPlayerGoodsInfo gi = null;
                    mainPlayer.Attribute.mGoodsList.TryGetValue(itemInfo.exchangeMaterial[i].materialName, out gi);
                    if (gi != null && gi.mCount >= itemInfo.exchangeMaterial[i].materialCount)
                    {
                        _mMaterials[i].transform.FindChild("Count").gameObject.GetComponent<UILabel>().text = string.Format("[00FF00]{0}/{1}[-]", gi.mCount, itemInfo.exchangeMaterial[i].materialCount);
                        UISprite sprite = _mMaterials[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                        GoodsPropertyCfg goodPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(itemInfo.exchangeMaterial[i].materialName);
                        if (goodPropertyCfg != null)
                        {
                            CommonUtils.SetIcon(sprite, goodPropertyCfg.mIconAtlasName, goodPropertyCfg.mIconSpriteName);
                        }

                        ++clampCount;
                    }
                    else
                    {
                        UILabel lb = _mMaterials[i].transform.FindChild("Count").gameObject.GetComponent<UILabel>();
                        if (gi == null)
                        {
                            lb.text = string.Format("[FF0000]{0}/{1}[-]", 0, itemInfo.exchangeMaterial[i].materialCount);
                        }
                        else
                        {
                            lb.text = string.Format("[FF0000]{0}/{1}[-]", gi.mCount, itemInfo.exchangeMaterial[i].materialCount);
                        }
                        UISprite sprite = _mMaterials[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>();
                        GoodsPropertyCfg goodPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(itemInfo.exchangeMaterial[i].materialName);
                        if (goodPropertyCfg != null)
                        {
                            CommonUtils.SetIcon(sprite, goodPropertyCfg.mIconAtlasName + "Grey", goodPropertyCfg.mIconSpriteName);
                        }
                        EnableExchangeButton(false);
                    }
                }

                _mExchangeGoodsItemGoodsLabel.text = string.Format("[00FF00]{0}", itemInfo.count);
            }
            if (clampCount == itemInfo.exchangeMaterial.Count)
            {
                EnableExchangeButton(true);
            }
            else
            {
                EnableExchangeButton(false);
            }
        }

        /// <summary>
        /// Destroys the row root at once, then each cached slot, and clears the slot references.
        /// </summary>
        public void Destory()
        {
            if (_mExchangeGoodsItem != null)
                UnityEngine.Object.DestroyImmediate(_mExchangeGoodsItem);
            _mExchangeGoodsItem = null;
            for (int i = 0; i < _mMaterials.Count; ++i)
            {
                UnityEngine.Object.DestroyImmediate(_mMaterials[i]);
                _mMaterials[i] = null;
            }
        }
    }
}
