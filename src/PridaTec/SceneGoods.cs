/*
 * Manages gatherable objects in the scene. GoodsTrigger forwards Unity trigger-enter collisions to
 * whoever subscribes to its event. SceneGoods reads the YWRegionObject config named by origname
 * and builds either an instantiated prefab (mCaiJi, for cjw and cjwfb types) or a dynamic model
 * (mModel, for all other types). It then adds a head label and a minimap icon when the config asks
 * for them. updateState applies server state changes and PickUp applies the local pick-up
 * reaction, both branching on type. The SceneGoodsManager singleton builds reward lists from
 * RewardLibrary, rejects duplicate guids, and destroys the models and UI it created.
 */
using ResourceControl;
using System;
using System.Collections.Generic;
using UnityEngine;


using System.Security.Cryptography;
using NetProto;


namespace PridaTec
{
    class GoodsTrigger : MonoBehaviour
    {

        /// <summary>
        /// Signature shared by the private multicast field and the public event.
        /// </summary>
        public delegate void TriggerEnter(Collider collider);
        private TriggerEnter goodsTrigget;

        /// <summary>
        /// Custom accessors add to and remove from the private delegate, so subscribers never
        /// invoke it directly.
        /// </summary>
        public event TriggerEnter goodsTriggetEnter
        {
            add { goodsTrigget += value; }
            remove { goodsTrigget -= value; }
        }

        protected void OnTriggerEnter(Collider collider)
        {

            // Skipped when nobody has subscribed.
            if (goodsTrigget != null)
            {
                goodsTrigget(collider);
            }

        }

    }
    public class SceneGoods
    {
        // 采集物模型
        public FxDynamicModel mModel;

        //特殊采集物
        public GameObject mCaiJi;

        // 头顶信息
        public PreHeadInfo headinfo;

        public bool isCanGet = true;

        public GameObject mGoodsUI;

        /// <summary>
        /// Starts from the constructor argument; updateState copies server states and PickUp can
        /// switch it to ROS_AFTERGET.
        /// </summary>
        public NetProto.RegionObjectState mState;

        /// <summary>
        /// Key the manager uses to reject duplicates and to find the entry in DestroyOne.
        /// </summary>
        public int guid;

        public int unionid;

        /// <summary>
        /// Copied from the config's type; stays 0 when origname is empty.
        /// </summary>
        public int type;

        public string unionname;

        public string oriName = "";

        // 当前时间
        float curTime;
        private static float lastTime = 3.0f;

        private float _headheightWorld;    // 头顶血条高度
        Vector3 mTalkUIOffsetPos;
        // 采集物奖励
        public List<PrizeDialog.PrizeItemInfo> goodsPropertyCfg;

        public SceneGoods(Vector3 pos, float yaw, string modelname, List<PrizeDialog.PrizeItemInfo> goodsProCfg, int gid, string origname, int union = 0, string unioname = "", NetProto.RegionObjectState state = NetProto.RegionObjectState.ROS_NOMRAL)
        {
            mState = state;
            YWRegionObject t = null;
            // The config entry t is read without null checks further down (modelscale,
            // isxianshiname, mapshowwhat), so origname must name an existing entry.
            if (origname != "")
            {
                t = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(origname);
                type = t.type;
                oriName = origname;
                Debug.Log(t.type + "  TESTER");
            }

            unionid = union;
            unionname = unioname;
            guid = gid;
            // 模型
            if (type == (int)YWRegionObjectType.cjw || type == (int)YWRegionObjectType.cjwfb)
            {
                String name = modelname;
                GameObject mycj = ResourceManager.LoadPrefab(name);
                mCaiJi = GameObject.Instantiate(mycj) as GameObject;
                mCaiJi.transform.position = pos;
                mCaiJi.transform.localRotation = Quaternion.Euler(0, yaw, 0);
                mCaiJi.transform.localScale = new Vector3(t.modelscale, t.modelscale, t.modelscale);


            }
            else
            {
                mModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_Monster,
                 modelname,
                 pos,
                 Quaternion.Euler(0.0f, yaw, 0.0f), new Vector3(t.modelscale, t.modelscale, t.modelscale));
            // Only dynamic models in the normal state play a starting animation: hsw plays Dead
            // and gkw plays Born.
            if (state == NetProto.RegionObjectState.ROS_NOMRAL)
            {
                    if (t.type == (int)YWRegionObjectType.hsw)
                    {
                        PlayAnimation("Dead");
                    }
                    if (t.type == (int)YWRegionObjectType.gkw)
                    {
                        PlayAnimation("Born");
                    }
                }
            }
            //模型头顶信息   需求1.5.17修改： 特殊采集物才有头顶信息，其他采集物不显示。(特殊采集物目前:修炼杆子)
            if (t.isxianshiname == 1)
            {
                if (type == (int)YWRegionObjectType.gkw)
                {
                    CreateGoodsUI(t.name, type, t.pingzhitype, unionname);
                }
                else
                {
                    CreateGoodsUI(t.name, type, t.pingzhitype, unionname);
                }
            }


            //需求1.8.30显示 如果是含山王飞锤信息判断 如果该采集物的飞锤状态是被攻击过的状态则该头顶需要显示采集物的归属帮派名称
            if (state == NetProto.RegionObjectState.ROS_NOMRAL)
            {
                HideName(true);
            }
            else if (type == (int)YWRegionObjectType.hsw)
            {
                HideName(true);
            }
            else
            {
                HideName(false);
            }


            //显示采集物小地图 type==1 表示为显示矿石的样子
            if (t.mapshowwhat == 1)
            {
                MapUnitType mt = MapUnitType.caijiwu;
                if (mCaiJi != null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mCaiJi, mt);
                }
                else if (mModel != null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mModel.GetGameObject(), mt);
                }

            }
            //特殊采集物 如 修炼杆子
            if (t.mapshowwhat == 2)
            {
                MapUnitType mt = MapUnitType.zhongli_yellow;
                if (mCaiJi != null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mCaiJi, mt);
                }
                else if (mModel != null)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mModel.GetGameObject(), mt);
                }

            }

            // Rewards are stored after the visuals are built; SceneGoodsManager computes them from
            // the config's chanchuID.
            goodsPropertyCfg = goodsProCfg;

            //声音
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_18");

        }


        //***********将头顶隐藏*******
        public void HideName(bool trueorfail)
        {
            if (mGoodsUI != null)
            {
                mGoodsUI.SetActive(trueorfail);
            }
            else
            {
                return;
            }
            if (type == (int)YWRegionObjectType.hsw)
            {
                mGoodsUI.SetActive(true);
            }
        }

        public void CreateGoodsUI(string val, int type1, int pingzhi, string unionname = "")
        {
            // The label prefab is instantiated only on the first call; later calls reuse it and
            // rewrite the text.
            if (mGoodsUI == null)
            {
                GameObject goods = ResourceManager.LoadPrefabCareLocal("YWSceneGoodsUI");
                mGoodsUI = GameObject.Instantiate(goods) as GameObject;
            }

            //头顶显示帮派名称
            if (unionname != "")
            {
                mGoodsUI.transform.FindChild("SceneGoodsUI/UnionName").GetComponent<UILabel>().text = "[02E3FFFF]<" + unionname + ">";
            }

            // pingzhi 1 to 5 picks a color tag prefixed to the name; any other value uses the same
            // tag as 5.
            switch (pingzhi)
            {
                case 1:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[ffffffff]" + val;
                    break;
                case 2:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[00FF00ff]" + val;
                    break;
                case 3:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[0000FFff]" + val;
                    break;
                case 4:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[FF00FFff]" + val;
                    break;
                case 5:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[EEDD82ff]" + val;
                    break;
                default:
                    mGoodsUI.transform.FindChild("SceneGoodsUI/Name").GetComponent<UILabel>().text = "[EEDD82ff]" + val;
                    break;
            }
            // Attaches to mCaiJi when type1 is cjw or the field type is cjwfb, otherwise to
            // mModel's GameObject. Height is the BoxCollider's y size times the y scale times 0.9,
            // e.g. size 2 and scale 1.5 give 2.7; the target must carry a BoxCollider.
            if (type1 == (int)YWRegionObjectType.cjw || type == (int)YWRegionObjectType.cjwfb)
            {

                mGoodsUI.transform.parent = mCaiJi.transform;
                // Rotation is copied from the camera once, at creation time.
                mGoodsUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
                float hight = mCaiJi.GetComponent<BoxCollider>().size.y;
                mGoodsUI.transform.localPosition = new Vector3(0, hight * mCaiJi.transform.localScale.y * 0.9f, 0);

            }
            else
            {
                mGoodsUI.transform.parent = mModel.mGameObject.transform;
                mGoodsUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
            float hight = mModel.mGameObject.GetComponent<BoxCollider>().size.y;
            mGoodsUI.transform.localPosition = new Vector3(0, hight * mModel.mGameObject.transform.localScale.y * 0.9f, 0);
        }
        }

        //****************设置新名字*********
        public void SetGoodsUIname(string val)
        {
            // Writes to the first UILabel found under the label object.
            mGoodsUI.GetComponentInChildren<UILabel>().text = val;
        }
        //**************根据采集物状态更新采集物状态***
        public void updateState(NetProto.CMsgRegionObject one)
        {
            // The config is looked up by the server's oriname, and the Born and MISS branches
            // below choose between mCaiJi and mModel by its type.
            YWRegionObject t = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(one.oriname);
            mState = one.state;
            // The union label is refreshed only for hsw objects with a non-empty name, and
            // requires mGoodsUI to exist.
            if (one.unionname != "" && type == (int)YWRegionObjectType.hsw)
            {
                mGoodsUI.transform.FindChild("SceneGoodsUI/UnionName").GetComponent<UILabel>().text = "[02E3FFFF]<" + one.unionname + ">";
            }


            switch (mState)
            {
                case NetProto.RegionObjectState.ROS_NONE:
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                // A Born update is recorded as ROS_NOMRAL after the object is moved to the server
                // position and shown, so later PickUp calls treat it as normal.
                case NetProto.RegionObjectState.ROS_Born:
                    mState = NetProto.RegionObjectState.ROS_NOMRAL;
                    Vector3 wp = new Vector3(one.pos.x, one.pos.y, one.pos.z);
                    if (t.type == (int)YWRegionObjectType.cjw || t.type == (int)YWRegionObjectType.cjwfb)
                    {
                        mCaiJi.transform.position = wp;
                        mCaiJi.SetActive(true);

                    }
                    else
                    {
                        mModel.GetTransform().position = wp;
                        mModel.SetActive(true);
                    }
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                case NetProto.RegionObjectState.ROS_NOMRAL:
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                case NetProto.RegionObjectState.ROS_MISS:
                    if (t.type == (int)YWRegionObjectType.cjw || t.type == (int)YWRegionObjectType.cjwfb)
                    {
                        // A missing object is moved to (1000, 1000, 1000) and deactivated rather
                        // than destroyed, so a later Born can reuse it.
                        mCaiJi.transform.position = new Vector3(1000, 1000, 1000);
                        mCaiJi.SetActive(false);
                    }
                    else
                    {
                        mModel.GetTransform().position = new Vector3(1000, 1000, 1000);
                        mModel.SetActive(false);
                    }
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                case NetProto.RegionObjectState.ROS_AFTERGET:
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                case NetProto.RegionObjectState.ROS_GETING:
                    unionid = one.unionid;
                    unionname = one.unionname;
                    break;
                // Remove leaves the union fields untouched; only mState changes.
                case NetProto.RegionObjectState.ROS_Remove:
                    break;
            }
        }


        //***************update帮派*********
        public void updateUnion(int number)
        {
            unionid = number;
        }
        //*************拾取*********
        public void PickUp()
        {
            // From the normal state the object moves to ROS_AFTERGET: cjw does nothing more, cjwfb
            // hides its label, hsw plays Born and gkw plays Dead. From any other state this runs
            // only when unionid is 0, with the same animations for non-cjw types. Otherwise
            // nothing changes.
            if (mState == NetProto.RegionObjectState.ROS_NOMRAL)
            {


                mState = NetProto.RegionObjectState.ROS_AFTERGET;
                if (type == (int)YWRegionObjectType.cjw || type == (int)YWRegionObjectType.cjwfb)
                {
                    if (type == (int)YWRegionObjectType.cjwfb)
                    {
                        HideName(false);
                    }
                    return;
                }
                else
                {
                    if (type == (int)YWRegionObjectType.hsw)
                    {
                        PlayAnimation("Born");

                    }
                    if (type == (int)YWRegionObjectType.gkw)
                    {
                        PlayAnimation("Dead");
                        return;
                    }
                }



            }
            else if (unionid == 0)
            {
                mState = NetProto.RegionObjectState.ROS_AFTERGET;
                if (type != (int)YWRegionObjectType.cjw)
                {
                    if (type == (int)YWRegionObjectType.hsw)
                    {
                        PlayAnimation("Born");

                    }
                    if (type == (int)YWRegionObjectType.gkw)
                    {
                        PlayAnimation("Dead");

                    }
                }

            }


            


        }

        /// <summary>
        /// Only these four names play anything and other strings are ignored; it uses mModel, so it
        /// suits dynamic-model objects only.
        /// </summary>
        public void PlayAnimation(string info)
        {
            switch (info)
            {
                case "Dead":
                    mModel.PlayAnimation("Dead", 1, true);
                    break;
                case "Born":
                    mModel.PlayAnimation("Born", 1, true);
                    break;
                case "Idle":
                    mModel.PlayAnimation("Idle", 1, true);
                    break;
                case "Come":
                    mModel.PlayAnimation("Come", 1, true);
                    break;
            }


        }

        //***********更新*******
        public void Update(float deltaTime)
        {
            // Only accumulates time; nothing else in this class reads curTime.
            curTime += deltaTime;
        }

        //**************重新开始*********
        public void retrieve()
        {
            // Drops references only; the GameObjects themselves are not destroyed here.
            curTime = 0;
            mModel = null;
            mCaiJi = null;
            goodsPropertyCfg = null;
        }
    }

    //***********采集物管理*******
    class SceneGoodsManager : Singleton<SceneGoodsManager>
    {
        /// <summary>
        /// Every created object is kept here until DestroyAll or DestroyOne removes it.
        /// </summary>
        public List<SceneGoods> allGoods = new List<SceneGoods>();

        public void Init()
        {
            return;
        }

        public void UnInit()
        {
            return;
        }

        public void CreateGoods(Vector3 pos, float yaw, string what, int guid, string origname, int union = 0, string unionname = "", NetProto.RegionObjectState state = NetProto.RegionObjectState.ROS_NOMRAL)
        {
            //服务器发垃圾人物 暂时处理  若掉落物id相同只生成一个
            for (int i = 0; i < allGoods.Count; i++)
            {
                if (allGoods[i].guid == guid)
                {
                    Debug.Log("创建相同的采集物");
                    return;

                }
            }

            Vector3 pos1 = pos;

            // The config must exist, since its chanchuID is read right away.
            YWRegionObject yw = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(origname);

            // The reward library returns an array of lists, which are flattened into one list
            // copying type, id and count of each entry.
            List<RewardLibrary.RewardInfo>[] reward_infos = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(yw.chanchuID);
            List<PrizeDialog.PrizeItemInfo> goodsProCfg = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < reward_infos.Length; i++)
            {
                List<RewardLibrary.RewardInfo> lstrwinfo = reward_infos[i];
                for (int j = 0; j < lstrwinfo.Count; j++)
                {
                    PrizeDialog.PrizeItemInfo pinfo = new PrizeDialog.PrizeItemInfo();
                    pinfo.mType = lstrwinfo[j].mType;
                    pinfo.mID = lstrwinfo[j].mID;
                    pinfo.mNum = lstrwinfo[j].mNum;
                    goodsProCfg.Add(pinfo);
                }
            }

            SceneGoods sg = new SceneGoods(pos1, yaw, what, goodsProCfg, guid, origname, union, unionname, state);

            allGoods.Add(sg);

        }

        public void DestroyAll()
        {
            // Each object's model, prefab instance and head label are destroyed immediately before
            // the list is cleared.
            for (int i = 0; i < allGoods.Count; i++)
            {
                if (allGoods[i].mModel != null)
                {
                    GameObject.DestroyImmediate(allGoods[i].mModel.mGameObject);
                }

                if (allGoods[i].mCaiJi != null)
                {
                    GameObject.DestroyImmediate(allGoods[i].mCaiJi);
                }

                GameObject.DestroyImmediate(allGoods[i].mGoodsUI);



            }
            allGoods.Clear();

        }

        public void DestroyOne(int gid)
        {
            for (int i = 0; i < allGoods.Count; i++)
            {
                // The matching entry's objects are destroyed before it is removed from the list.
                if (gid == allGoods[i].guid)
                {
                    if (allGoods[i].mModel != null)
                    {
                        GameObject.DestroyImmediate(allGoods[i].mModel.mGameObject);
                    }
                    if (allGoods[i].mCaiJi != null)
                    {



                        GameObject.DestroyImmediate(allGoods[i].mCaiJi);

                    }

                    GameObject.DestroyImmediate(allGoods[i].mGoodsUI);

                    allGoods.RemoveAt(i);
                }
            }
        }

        public void Update(float deltaTime)
        {
        }

        //捡起当前场景中所有已生成的掉落物  
        public void PickupAllGoods()
        {
            // Every object decides for itself in PickUp whether its state allows a pick-up.
            foreach (SceneGoods goods in allGoods)
            {
                goods.PickUp();
            }
        }
    }
}
