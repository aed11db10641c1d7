/*
 * Shows each tracked game object as a pooled NGUI sprite on the minimap, keeping its position and
 * visibility in step with the object. The constructor takes a sprite from a static queue shared by
 * every unit, picks its icon by unit type and places it; Update is meant to be called repeatedly
 * and resyncs the sprite, or unregisters and destroys the unit once the game object is gone.
 * Destory puts the sprite back into the queue, reset to the same fill settings that new pool
 * sprites get, so the next unit starts from the same state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PublicEnum;

namespace PridaTec
{
    public class MapBaseUnit
    {
        /// <summary>
        /// Added to the unit type's enum value to give the sprite depth, so a type with value 6
        /// gets depth 13 and draws above lower-valued types.
        /// </summary>
        const int BASE_DEPTH = 7;

        public bool mDestoryed = false;
        public MapUI mMapUI = null;
        public GameObject mRoot = null;
        public GameObject mGameObject = null;     //小地图对应的游戏对象
        public int mInstanceID = -1;              //小地图对应的游戏对象InstanceID
        public MapUnitType mUnitType = MapUnitType.None;
        public UISprite mSprite = null;
        /// <summary>
        /// Map-space position from the last sync; MapTipMgr tips read it to follow this unit.
        /// </summary>
        public Vector3 mLastMapPos = Vector3.zero;
        /// <summary>
        /// World position at the last sync, used to skip the map conversion when the object has not
        /// moved.
        /// </summary>
        public Vector3 mLastSycPos = Vector3.zero;
        protected EventReceiver mEventReceiver = null;

        public MapBaseUnit(MapUI parent,GameObject root, GameObject gameObject, MapUnitType unitType)
        {
            // Created before anything else so derived constructors, such as MapPlayerUnit's, can
            // register events on it.
            mEventReceiver = new EventReceiver(OnEvent);
            mMapUI = parent;
            mRoot = root;
            mGameObject = gameObject;
            // Requires a non-null game object; the instance ID is also the key used to unregister
            // from MapUI.
            mInstanceID = mGameObject.GetInstanceID();
            mUnitType = unitType;
            mSprite = this.CreateSprite();
            CommonUtils.SetIcon(mSprite, "Map", MapUnitTypeSpriteName[(int)mUnitType]);
            UISpriteData data = CommonUtils.mAllAtlas["Map"].GetSprite(MapUnitTypeSpriteName[(int)mUnitType]);
            // Sizes the sprite to the atlas sprite's own width and height, so icons keep their
            // native size.
            mSprite.width = data.width;
            mSprite.height = data.height;
            // Places the sprite immediately rather than waiting for the first Update.
            SycPos();
        }
        public virtual void Destory()
        {
            mEventReceiver = null;
            if (null != mSprite)
            {
                DestorySprite(mSprite);
                mSprite = null;
            }
            mDestoryed = true;
        }
        void SycPos()
        {
            // Calls GetMapPos only when the world position has changed since the last sync.
            if (mLastSycPos != mGameObject.transform.position)
            {
                Vector3 gamePos = mGameObject.transform.position;
                mLastMapPos = mMapUI.GetMapPos(mGameObject.transform.position);
                mSprite.transform.localPosition = mLastMapPos;
                mLastSycPos = gamePos;
            }
            // Mirrors activeSelf, not activeInHierarchy, onto the sprite; the three judian types
            // are never shown or hidden here.
            if (mGameObject.activeSelf != mSprite.gameObject.activeSelf 
                && MapUnitType.judian_bule != mUnitType && MapUnitType.judian_red != mUnitType && MapUnitType.judian_yellow != mUnitType)
            {//据点的状态只能在地图上移动，不能直接隐藏
                // In the ETR_XIAGU region, difang_red, youfang_bule and ziji_green sprites are
                // left as they are; every other allowed type is toggled in all regions.
                if (Region.getCurRegionType() != ERegionType.ETR_XIAGU
                    || (MapUnitType.difang_red != mUnitType && MapUnitType.youfang_bule != mUnitType && MapUnitType.ziji_green != mUnitType))
                {//下骨地图上不要屏蔽小地图
                    mSprite.gameObject.SetActive(mGameObject.activeSelf);
                }
            }
        }
        public virtual void Update()
        {
            // Unity's == reports a destroyed GameObject as null, so this also catches objects
            // destroyed elsewhere.
            if (null == mGameObject)
            {//游戏对象找不到了，需要删除
                if (-1 != mInstanceID)
                {
                    mMapUI.UnRegister(mInstanceID);
                    this.Destory();
                    // Resetting the ID makes later Update calls return here without unregistering
                    // or destroying a second time.
                    mInstanceID = -1;
                }
                return;
            }
            SycPos();
        }
        protected virtual bool OnEvent(Event evt)
        {
            return true;
        }
        public static void ClearUISpritePool()
        {
            // Only empties the queue; the pooled sprites are not deactivated or destroyed.
            mAllUnUsedSprites.Clear();
        }
        public static void IncreaseUISpritePool(GameObject parent, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                UISprite sprite = NGUITools.AddWidget<UISprite>(parent);
                sprite.gameObject.SetActive(false);

                // Filled, full and inverted is the state every pooled sprite starts in;
                // DestorySprite restores the same settings.
                sprite.type = UIBasicSprite.Type.Filled;
                sprite.fillAmount = 1f;
                sprite.invert = true;
                mAllUnUsedSprites.Enqueue(sprite);
            }
        }
        UISprite CreateSprite()
        {
            // The pool grows one sprite at a time, parented under mRoot, when it runs dry.
            if (mAllUnUsedSprites.Count == 0)
            {
                IncreaseUISpritePool(mRoot, 1);
            }
            UISprite widget = mAllUnUsedSprites.Dequeue();
            widget.depth = BASE_DEPTH + (int)mUnitType;
            widget.gameObject.SetActive(true);
            return widget;
        }
        void DestorySprite(UISprite sprite)
        {
            sprite.gameObject.SetActive(false);
            // Resets fill so a sprite whose fillAmount was changed, as MapJuDianUnit does, comes
            // back full for its next user.
            sprite.type = UIBasicSprite.Type.Filled;
            sprite.fillAmount = 1f;
            sprite.invert = true;
            mAllUnUsedSprites.Enqueue(sprite);
        }

        /// <summary>
        /// Indexed by the unit type's integer value; 22 entries, so a value outside 0 to 21 throws
        /// in the constructor.
        /// </summary>
        static string[] MapUnitTypeSpriteName = { "", "", "Map_men1", "Map_men2", "Map_ta1", "Map_ta2", "Map_judian1", "Map_judian2", "Map_judian3", 
                                                  "Map_qizhi1", "Map_qizhi2", "Map_qizhi3",  "Map_boss1",  "Map_boss2",  "Map_xiaoguai1",  "Map_xiaoguai2",
                                                  "Map_zhongli" ,  "Map_difang1",  "Map_youfang1",  "Map_ziji",  "Map_xiaoguai3", "Map_kongqiqiang" };
        /// <summary>
        /// Static, so the pool is shared by all units and survives any single MapUI.
        /// </summary>
        static Queue<UISprite> mAllUnUsedSprites = new Queue<UISprite>();
    }
}
