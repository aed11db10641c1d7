/*
 * Wraps one NGUI screen prefab and keeps every shown screen in a shared static list ordered by
 * depth level, so NGUI panel depths stay consecutive and do not overlap across screens. A screen
 * is built from a resource name or from an existing instance; Init then parents it and collects
 * its UIPanels sorted by depth. Show inserts the screen into the list and renumbers the panels of
 * itself and of every screen after it, and Hide reverses that. After each change, the number of
 * shown, active screens that block the scene is passed to the input manager.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class UI2DBase
    {
        /// <summary>
        /// Shown screens, sorted by DepthLevel in declaration order; within one level, later Show
        /// calls come after earlier ones. Each entry's panels hold depths mPanelDepthStar to
        /// mPanelDepthStar + panel count - 1, and the next entry starts right after.
        /// </summary>
        public static List<UI2DBase> mAllShowUI2DBase = new List<UI2DBase>(); 
        
        /// <summary>
        /// Only declaration order matters here: AdjustPanelDepth compares members with &lt;, so
        /// Level_1 is drawn lowest and Level_10000000 highest; the numbers in the names are never
        /// used as depths.
        /// </summary>
        public enum DepthLevel
        {
            Level_1,
            Level_1000,
            Level_1500,
            Level_1900,
            Level_1910,
            Level_1920,
            Level_2000,
            Level_5000,
            Level_10000,
            Level_100000,
            Level_8000000,
            Level_9000000,
            Level_9999999,
            Level_10000000
        }

        /// <summary>
        /// AdjustIntractiveWhitScene counts a shown, active screen unless its type is InValid
        /// (alias Intractive); Default (alias Focus) and InValidDaTingSlip are both counted.
        /// </summary>
        public enum IntractiveWhitSceneType
        {
            Default,
            InValid,
            InValidDaTingSlip,

            // A UI that takes the focus from the scene, and one that leaves the scene usable.
            Focus = Default,
            Intractive = InValid,
        }

        public delegate void ActiveChangeCallback(bool active);

        private class TypeContainer
        {
            public DepthLevel mDepthType;
            public IntractiveWhitSceneType mIntractiveWhitSceneType;
            public TypeContainer(DepthLevel depthType, IntractiveWhitSceneType intractiveWhitSceneType)
            {
                mDepthType = depthType;
                mIntractiveWhitSceneType = intractiveWhitSceneType;
            }
        }
                
        private string mResourceName;
        private string mLogicUIName;        
        public GameObject GameObject { get { return mGameObject; } }
        private GameObject mGameObject;
        /// <summary>
        /// True when the screen wraps an instance passed to the constructor; UnInit then leaves
        /// that object alive and only drops the reference.
        /// </summary>
        private bool mOutterGameObject;

        private List<GameObject> mSubGameObjects = new List<GameObject>();        //subUI;                
        /// <summary>
        /// This screen's UIPanels, inactive ones included, sorted by depth ascending; its Count is
        /// how far later screens shift when this one is shown or hidden.
        /// </summary>
        private List<UIPanel> mCurrentPanelList;

        /// <summary>
        /// The setter also renames the GameObject, so with the resource-name constructor it needs
        /// Init to have run first.
        /// </summary>
        public string LogicUIName 
        { 
            get 
            { 
                return mLogicUIName; 
            } 
            set 
            {
                mLogicUIName = value;
                mGameObject.name = mLogicUIName;
            } 
        }

        public DepthLevel mDepthType = DepthLevel.Level_1000;
        public IntractiveWhitSceneType mIntractiveWhitSceneType = IntractiveWhitSceneType.Default;

        /// <summary>
        /// Depth of the first panel while shown: 1 for the lowest screen, otherwise the previous
        /// screen's start plus its panel count.
        /// </summary>
        private int mPanelDepthStar;

        /// <summary>
        /// GetTransform cache, from root to path to child. Only hits are stored, and it is cleared
        /// in UnInit.
        /// </summary>
        private Dictionary<Transform, Dictionary<string, Transform>> mTranform = new Dictionary<Transform, Dictionary<string, Transform>>();
        /// <summary>
        /// GetComponent cache, from transform to component type. Null results are stored too and
        /// stay until UnInit.
        /// </summary>
        private Dictionary<Transform, Dictionary<System.Type, Component>> mComponent = new Dictionary<Transform, Dictionary<System.Type, Component>>();

        public int mHideAllWeight = 0;

        public ActiveChangeCallback mActiveChangeCallback = null;
        
        /// <summary>
        /// Loads nothing yet; Init instantiates the prefab named resourceName and gives the
        /// instance that name.
        /// </summary>
        public UI2DBase(string resourceName)
        {            
            mResourceName = resourceName;
            mLogicUIName = mResourceName;
            mCurrentPanelList = new List<UIPanel>();            
        }        

        /// <summary>
        /// Init skips loading for this instance, and UnInit does not destroy it.
        /// </summary>
        public UI2DBase(GameObject instance)
        {            
            mGameObject = instance;
            mOutterGameObject = true;            
            mCurrentPanelList = new List<UIPanel>();
        }

        //new UI must before had been created!
        public void Init(GameObject parent, DepthLevel depthType = DepthLevel.Level_1000, IntractiveWhitSceneType intractiveWhitSceneType = IntractiveWhitSceneType.Default) //layer depth in this module
        {
            // Only screens built from a resource name load here; every screen is then placed at
            // the parent's origin at unit scale.
            if (null == mGameObject)
            {
                GameObject go = ResourceControl.ResourceManager.LoadPrefabCareLocal(mResourceName);
                mGameObject = GameObject.Instantiate(go) as GameObject;
                mGameObject.name = mResourceName;
            }

            mGameObject.transform.parent = parent.transform;
            mGameObject.transform.localPosition = new Vector3(0,0,0);
            mGameObject.transform.localScale = new Vector3(1,1,1);            
            mDepthType = depthType;
            mIntractiveWhitSceneType = intractiveWhitSceneType;            

            // The true argument includes inactive children, so panels under hidden nodes still get
            // depths when the screen is shown.
            Component[] coms = mGameObject.GetComponentsInChildren<UIPanel>(true);
            for (int i = 0; i < coms.Length; i++)
            {
                mCurrentPanelList.Add(coms[i] as UIPanel);
            }

            // Ascending order keeps the prefab's own panel order when AdjustPanelDepth renumbers
            // consecutively: panels at 0, 5 and 3 become start, start+2 and start+1.
            mCurrentPanelList.Sort(delegate(UIPanel a, UIPanel b)
            {
                if (a.depth > b.depth)
                {
                    return 1;
                }
                else if (a.depth < b.depth)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            });
                        
        }

        /// <summary>
        /// Because the panel list is emptied here and the screen stays in mAllShowUI2DBase, Hide
        /// must come before UnInit, or later screens are not shifted back down.
        /// </summary>
        public void UnInit()
        {
            mTranform.Clear();
            mComponent.Clear();
            mCurrentPanelList.Clear();

            for (int i = 0; i < mSubGameObjects.Count; i++)
            {
                if (null != mSubGameObjects[i])
                {
                    MonoBehaviour.DestroyImmediate(mSubGameObjects[i]);
                }
            }


            mSubGameObjects.Clear();
            if (!mOutterGameObject)
            {
                MonoBehaviour.DestroyImmediate(mGameObject);
            }
            mGameObject = null;
        }

        /// <summary>
        /// Showing an already shown screen does nothing, and anyData is not read. Depths are set
        /// before the interaction count, so the count includes this screen; EN_UI_SHOW is then
        /// posted with the screen under the key UI2DBase.
        /// </summary>
        public void Show(string anyData="")
        {

            if (!mAllShowUI2DBase.Contains(this))
            {
                AdjustPanelDepth(true);
                AdjustIntractiveWhitScene();

                if (this != null && mGameObject != null && mGameObject.GetComponent<GreyBackScreenControl>() && mGameObject.GetComponent<GreyBackScreenControl>().mOpenAudio)
                {
                    UISoundManager.GetSingleton().mLastAudio.Register((int)UILastAudio.UIAKind.Open);
                }

                Event eve = EventManager.GetSingleton().CreateEvent(EEventName.EN_UI_SHOW);
                eve.AddParam("UI2DBase", this);
                EventManager.GetSingleton().PostEvent(eve);
            }
        }

        /// <summary>
        /// Hiding a screen that is not shown does nothing, and unlike Show, no event is posted.
        /// </summary>
        public void Hide()
        {
            if (mAllShowUI2DBase.Contains(this))
            {
                AdjustPanelDepth(false);
                AdjustIntractiveWhitScene();

                if (this != null && mGameObject != null && mGameObject.GetComponent<GreyBackScreenControl>() && mGameObject.GetComponent<GreyBackScreenControl>().mCloseAudio)
                {
                    UISoundManager.GetSingleton().mLastAudio.Register((int)UILastAudio.UIAKind.Close);
                }
            }
        }

        /// <summary>
        /// Inserting walks the list up to the first screen with a higher level, so equal levels
        /// keep show order. Example: A (Level_1000, start 1, 3 panels) and B (Level_2000, start 4,
        /// 2 panels) are shown. Showing C (Level_1500, 2 panels) stops at B with pos 1 and start 1
        /// + 3 = 4, so C gets 4 and 5, and B moves to start 6 with 6 and 7. Hiding C shifts B back
        /// by 2.
        /// </summary>
        private void AdjustPanelDepth(bool show)
        {
            if (show)
            {
                int pos = 0;
                int depthStar = 1;
                for (int i = 0; i < mAllShowUI2DBase.Count; i++)
                {
                    if (mDepthType < mAllShowUI2DBase[i].mDepthType)
                    {
                        break;
                    }
                    pos = i + 1;
                    depthStar = mAllShowUI2DBase[i].mPanelDepthStar + mAllShowUI2DBase[i].mCurrentPanelList.Count;
                }
                mPanelDepthStar = depthStar;
                for (int i = 0; i < mCurrentPanelList.Count; i++)
                {
                    mCurrentPanelList[i].depth = mPanelDepthStar + i;
                }

                mAllShowUI2DBase.Insert(pos, this);
                for (int i = pos + 1; i < mAllShowUI2DBase.Count; i++)
                {
                    mAllShowUI2DBase[i].mPanelDepthStar += mCurrentPanelList.Count;
                    for (int j = 0; j < mAllShowUI2DBase[i].mCurrentPanelList.Count; j++)
                    {
                        mAllShowUI2DBase[i].mCurrentPanelList[j].depth = mAllShowUI2DBase[i].mPanelDepthStar + j;
                    }
                }
            }
            else
            {
                // When this screen is not listed, index is -1, so the loop does not run and Remove
                // does nothing.
                int index = mAllShowUI2DBase.IndexOf(this);
                for (int i = index + 1; index >= 0 && i < mAllShowUI2DBase.Count; i++)
                {
                    // Uses the current panel count, so the list must still hold the panels it had
                    // when shown; MarkPlaneChange calls this before rebuilding it.
                    mAllShowUI2DBase[i].mPanelDepthStar -= mCurrentPanelList.Count;
                    for (int j = 0; j < mAllShowUI2DBase[i].mCurrentPanelList.Count; j++)
                    {
                        mAllShowUI2DBase[i].mCurrentPanelList[j].depth = mAllShowUI2DBase[i].mPanelDepthStar + j;
                    }

                }
                mAllShowUI2DBase.Remove(this);
            }            
        }

        /// <summary>
        /// Screens that are shown but inactive are not counted, so the count passed to
        /// AutoEnableEasyTouch covers only active screens whose type is not InValid.
        /// </summary>
        public static void AdjustIntractiveWhitScene()
        {
            int intActiveCount = 0;
            int intActiveCountWithoutExceptTransparentUI = 0;
            for (int i = 0; i < mAllShowUI2DBase.Count; i++)
            {
                if (IntractiveWhitSceneType.InValid != mAllShowUI2DBase[i].mIntractiveWhitSceneType 
                    && null != mAllShowUI2DBase[i].GameObject && mAllShowUI2DBase[i].GameObject.activeSelf)
                {
                    intActiveCount++;
                    if (IntractiveWhitSceneType.InValidDaTingSlip != mAllShowUI2DBase[i].mIntractiveWhitSceneType)
                    {
                        intActiveCountWithoutExceptTransparentUI++;
                    }
                }
            }

            InputManager.GetSingleton().AutoEnableEasyTouch(intActiveCount);
        }

        /// <summary>
        /// Rebuilds the panel list after panels under this screen changed. With adjust, the screen
        /// is first taken out of the shown list using its old panel count, then reinserted, so its
        /// new panels and every later screen get consecutive depths again. Without adjust, only the
        /// list is rebuilt and no depth changes.
        /// </summary>
        public void MarkPlaneChange(bool adjust=true)
        {
            if (adjust)
            {
                AdjustPanelDepth(false);
            }
            mCurrentPanelList.Clear();
            Component[] coms = mGameObject.GetComponentsInChildren<UIPanel>(true);
            for (int i = 0; i < coms.Length; i++)
            {
                mCurrentPanelList.Add(coms[i] as UIPanel);
            }
            // Sorting by the depths last assigned keeps the existing order, and a new panel lands
            // where its own depth places it.
            mCurrentPanelList.Sort(delegate(UIPanel a, UIPanel b)
            {
                if (a.depth > b.depth)
                {
                    return 1;
                }
                else if (a.depth < b.depth)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            });
            
            if (adjust)
            {
                AdjustPanelDepth(true);
                AdjustIntractiveWhitScene();
            }
        }

        /// <summary>
        /// Places the instance under the root, or under the child at parentNodePath, at local
        /// origin and unit scale, and tracks it so that UnInit destroys it.
        /// </summary>
        public GameObject AddSubModule(string resourceName, string name, string parentNodePath = null,bool changeDepth=true)
        {
            GameObject res = ResourceControl.ResourceManager.LoadPrefabCareLocal(resourceName);
            var go = GameObject.Instantiate(res) as GameObject;
            go.name = name;
            if (parentNodePath != null)
            {
                go.transform.parent = mGameObject.transform.FindChild(parentNodePath);
            }
            else
            {
                go.transform.parent = mGameObject.transform;
            }                
            go.transform.localPosition = new Vector3(0,0,0);
            go.transform.localScale = new Vector3(1,1,1);
            //adjust panel depth
            if (changeDepth)
            {
                // The offset moves the sub-module's panels into this screen's range before
                // MarkPlaneChange sorts and renumbers: a panel at depth 2 under a screen starting
                // at 10 becomes 12 and sorts among the panels near 12.
                UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
                foreach (UIPanel ele in panels)
                {
                    ele.depth += mPanelDepthStar;
                }
            }

            mSubGameObjects.Add(go);

            if (changeDepth)
            {
                MarkPlaneChange();
            }

            return go;
        }

        /// <summary>
        /// Only stops tracking obj without destroying it; while it stays under the root, the
        /// MarkPlaneChange rescan still finds its panels.
        /// </summary>
        public void RemoveSubModule(GameObject obj,bool changeDepth=false)
        {
            mSubGameObjects.Remove(obj);

            if (changeDepth)
            {
                MarkPlaneChange();
            }
        }

        /// <summary>
        /// Calls root.FindChild(path) once per root and path and serves later calls from mTranform.
        /// A miss logs an error and returns null without being cached, so the search and the log
        /// repeat on every call; the first call for a root still creates its empty inner table.
        /// </summary>
        public Transform GetTransform(Transform root, string path)
        {
            Transform obj = null;
            //find cache
            if (mTranform.ContainsKey(root))
            {
                Dictionary<string, Transform> dicPathTrans = mTranform[root];

                if (dicPathTrans.ContainsKey(path))
                {                    
                    obj = dicPathTrans[path];
                }                 
                else
                {
                    obj = root.FindChild(path);
                    if (null != obj)
                    {
                        dicPathTrans.Add(path, obj);
                    }
                    else
                    {
                        Debug.LogError("Can not find : " + path + " in " + root.name);
                    }                    
                }
            }
            else
            {
                Transform trans = root.FindChild(path);
                Dictionary<string, Transform> dicPathTrans = new Dictionary<string, Transform>();
                if (null != trans)
                {
                    dicPathTrans.Add(path, trans);
                    obj = trans;
                }
                else
                {
                    Debug.LogError("Can not find : " + path + " in " + root.name);
                }
                
                mTranform.Add(root, dicPathTrans);
            }

            return obj;
        }

        //子节点查找
        public Transform FindChild(string name)
        {
            return GameObject.transform.FindChild(name);
        }

        // The same with the path taken from this UI's root.
        public T GetComponent<T>(string path) where T : Component
        {
            return GetComponent<T>(GameObject.transform, path);
        }

        /// <summary>
        /// With a path, the node is resolved through GetTransform; otherwise root is used. Each
        /// node and type is fetched once, and the stored result, null included, is returned until
        /// UnInit, so a component added later is not seen.
        /// </summary>
        public T GetComponent<T>(Transform root, string path = null) where T : Component
        {
            Transform pathRoot = root;
            if (path != null)
            {
                pathRoot = GetTransform(root, path);
            }

            if (mComponent.ContainsKey(pathRoot))
            {
                Dictionary<System.Type, Component> dicPathComponent = mComponent[pathRoot];
                System.Type type = typeof(T);
                if (dicPathComponent.ContainsKey(type))
                {
                    return dicPathComponent[type] as T;
                }
                else
                {
                    Component obj = pathRoot.GetComponent<T>();
                    dicPathComponent.Add(type, obj);
                    return obj as T;
                }
            }
            else
            {
                Component comp = pathRoot.GetComponent<T>();
                System.Type type = typeof(T);
                Dictionary<System.Type, Component> dicPathComponent = new Dictionary<System.Type, Component>();
                dicPathComponent.Add(type, comp);
                mComponent.Add(pathRoot, dicPathComponent);
                return comp as T;
            }
        }
        /// <summary>
        /// The callback runs before deactivating and after activating, so it sees the object active
        /// in both cases. AdjustIntractiveWhitScene is not called here, so the input count reflects
        /// the change only at the next Show, Hide or MarkPlaneChange.
        /// </summary>
        public virtual void SetActive(bool state)
        {
            if (null != mGameObject)
            {
                if (!state && mActiveChangeCallback != null)
                {
                    mActiveChangeCallback(state);
                }
                mGameObject.SetActive(state);
                if (state && mActiveChangeCallback != null)
                {
                    mActiveChangeCallback(state);
                }
                
            }
        }

    }
}
