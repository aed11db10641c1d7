/*
 * Shows a floating label with guild name, VIP level and name above player units, drawn from a
 * fixed pool of prefab instances. Each label reads its text from the bound unit once on Bind, and
 * is then repositioned over the unit and turned to match the camera on every Update. The pool
 * hands labels out on Bind, takes them back on UnBind, and creates five more whenever it runs dry.
 */
using UnityEngine;
using ResourceControl;
using System.Collections.Generic;

namespace PridaTec
{
    public class SceneHeadInfo
    {
        /// <summary>
        /// Shared by all labels and kept across scene loads, so pooled labels survive scene
        /// changes.
        /// </summary>
        private static GameObject mSceneHeadInfoRoot = null;
        //持有gameobject并从上层状态进行管理
        private GameObject mHeadInfoInstance = null;
        private Unit mParent = null;

        //路径
        private string mRoot = "Root";
        private string mUnionNamePath = "Root/Union";
        private string mNamePathWithOutVIP = "Root/Name";
        private string mNamePathWithVIP = "Root/VIP/Name";
        private string mVipRoot = "Root/VIP";
        private string mVipValue = "Root/VIP/Value";

        //构造：请从对象管理器访问
        public SceneHeadInfo()
        {
            // The first label constructed creates the root; later ones reuse it.
            if (null == mSceneHeadInfoRoot)
            {
                mSceneHeadInfoRoot = new GameObject("SceneHeadInfoRoot");
                GameObject.DontDestroyOnLoad(mSceneHeadInfoRoot);
            }
            GameObject prefab = ResourceManager.LoadPrefabCareLocal("SceneHeadInfo");
            mHeadInfoInstance = GameObject.Instantiate(prefab, mSceneHeadInfoRoot.transform) as GameObject;
            mHeadInfoInstance.SetActive(false);
        }

        //请从对象管理器访问
        public void Bind(Unit parent)
        {
            mParent = parent;
            Refresh();
            mHeadInfoInstance.SetActive(true);
        }

        /// <summary>
        /// Unit types other than the main and remote player keep empty text and VIP 0. So does a
        /// remote player missing from both lookup tables.
        /// </summary>
        public void Refresh()
        {
            string unionName = "";
            int vip = 0;
            string name = "";
            if (mParent.GetType() == UnitType.UT_MainPlayer)
            {
                MainPlayer player = mParent as MainPlayer;
                unionName = player.Attribute.UnionName;
                name = player.Attribute.mName;
                vip = player.Attribute.mVIPLevel;
            }
            else if (mParent.GetType() == UnitType.UT_RemotePlayer)
            {
                RemotePlayer player = mParent as RemotePlayer;
                if (!player.mRobot)
                {
                    NetProto.MsgRemotePlayer remoteInfo;
                    // Real remote players are looked up in one table and robots in another, both
                    // keyed by the unit's Id.
                    if (DaTingController.allRemotePlayers.TryGetValue(player.Id, out remoteInfo))
                    {
                        unionName = remoteInfo.union_name;
                        name = remoteInfo.name;
                        vip = remoteInfo.vip;
                    }
                }
                else
                {
                    RemotePlayerData data;
                    if (DaTingController.allRobotPlayers.TryGetValue(player.Id, out data))
                    {
                        unionName = data.mUnionName;
                        name = data.mName;
                        vip = data.mVIPLevel;
                    }
                }
            }

            //pick碰撞体
            Transform pickTransform = mParent.GetDynamicModel().GetGameObject().transform.FindChild("PickCollider");
            // Default height when the model has no child named PickCollider; otherwise the box's
            // height times its vertical scale, e.g. scale 1.5 and size 2 give 3.
            float height = 2.37F;

            if (null != pickTransform)
            {
                height = pickTransform.transform.localScale.y * pickTransform.GetComponent<BoxCollider>().size.y;
            }

            CommonUtils.GetGameObject(mHeadInfoInstance, mRoot).transform.localPosition = new Vector3(0.0f, height, 0.0f);
            // A null or empty guild name blanks the label; "Foo" is shown as "< Foo >".
            CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mUnionNamePath).text = (unionName == null || unionName.Equals("")) ? "" : string.Format("< {0} >", unionName);
            // Only one of the two name labels carries text; with VIP 3 the VIP group shows "V3"
            // next to the name.
            if (vip > 0)
            {
                CommonUtils.GetGameObject(mHeadInfoInstance, mVipRoot).SetActive(true);
                CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mVipValue).text = string.Format("V{0}", vip);
                CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mNamePathWithVIP).text = name;
                CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mNamePathWithOutVIP).text = "";
            }
            else
            {
                CommonUtils.GetGameObject(mHeadInfoInstance, mVipRoot).SetActive(false);
                CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mNamePathWithVIP).text = "";
                CommonUtils.GetComponent<UILabel>(mHeadInfoInstance, mNamePathWithOutVIP).text = name;
            }
        }

        //请从对象管理器访问
        public void UnBind()
        {
            mParent = null;
            mHeadInfoInstance.SetActive(false);
        }

        //请从对象管理器访问
        public void Update()
        {
            // Requires a bound unit, since it dereferences mParent; the pool calls it only for
            // labels in use.
            mHeadInfoInstance.transform.position = mParent.GetDynamicModel().GetGameObject().transform.position;
            if (null != CameraManager.GetSingleton().Camera)
            {
                mHeadInfoInstance.transform.localRotation = CameraManager.GetSingleton().Camera.transform.localRotation;
            }
        }
    }

    //交给对象管理器实例化
    public class SceneHeadInfoPoolManager : Singleton<SceneHeadInfoPoolManager>
    {
        /// <summary>
        /// mUsed keeps iteration order for Update; mUsedMap finds a unit's label for UnBind.
        /// </summary>
        private List<SceneHeadInfo> mUnUsed = new List<SceneHeadInfo>();
        private List<SceneHeadInfo> mUsed = new List<SceneHeadInfo>();
        private Dictionary<Unit, SceneHeadInfo> mUsedMap = new Dictionary<Unit, SceneHeadInfo>();

        public SceneHeadInfoPoolManager()
        {
            Increase();
        }

        /// <summary>
        /// Takes the oldest free label; binding the same unit twice throws, because Dictionary.Add
        /// rejects a duplicate key.
        /// </summary>
        public SceneHeadInfo Bind(Unit parent)
        {
            if (mUnUsed.Count == 0)
            {
                Increase();
            }
            SceneHeadInfo head = mUnUsed[0];
            mUnUsed.RemoveAt(0);
            head.Bind(parent);
            mUsed.Add(head);
            mUsedMap.Add(parent, head);

            return head;
        }

        /// <summary>
        /// A unit without a label is ignored.
        /// </summary>
        public void UnBind(Unit parent)
        {
            SceneHeadInfo head;
            if (mUsedMap.TryGetValue(parent, out head))
            {
                head.UnBind();
                mUsed.Remove(head);
                mUsedMap.Remove(parent);
                mUnUsed.Add(head);
            }
        }

        /// <summary>
        /// Each call adds five inactive labels, so the pool grows in steps of five.
        /// </summary>
        public void Increase()
        {
            //五个
            for (int i = 0; i < 5; i++)
            {
                mUnUsed.Add(new SceneHeadInfo());
            }
        }

        public void Update()
        {
            for (int i = 0; i < mUsed.Count; i++)
            {
                mUsed[i].Update();
            }
        }
    }
}
