/*
 * Spawns a scripted wall object in the scene, can cut it into the navigation mesh, and drives its
 * open animation; CollectArea only carries area settings. DynamicWall is filled through its public
 * fields, then init builds the object, and unInit or dispose removes it. open and close only
 * toggle the animator flag, so they need init to have run first. When mNoCast is set, the wall
 * listens for region monsters being created and can turn off physics contact between them and
 * itself.
 */
using System;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class DynamicWall
    {
        public int mId = 0;
        public string mResourceName = "";
        public Vector3 mPos = Vector3.zero;
        public Vector3 mRot = Vector3.zero;
        public Vector3 mScal = Vector3.one;
        public bool mObStacle = false;
        public string mNoCast = "";

        private EventReceiver mEventReceiver;
        private GameObject mGameObject;
        public GameObject gameobject { get { return mGameObject; } }
        private Animator mAnimator;
        private bool mIsOpen = false;

        public DynamicWall()
        {

        }

        public void init()
        {
            mEventReceiver = new EventReceiver(onEvent);
            // unInit unregisters under the same check, so the two calls stay paired only while
            // mNoCast keeps its value between init and unInit.
            if (!mNoCast.Equals(""))
			{
                mEventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            }

            mGameObject = GameManager.GetSingleton().InstanceDontDestroyOnLoadGameObject(ResourceManager.LoadPrefab(mResourceName));
            mGameObject.transform.position = mPos;
            // Rotate adds mRot as Euler angles on top of the prefab's own rotation rather than
            // replacing it.
            mGameObject.transform.Rotate(mRot);
            mGameObject.transform.localScale = mScal;

            if (mObStacle)
            {
                // Only the first BoxCollider found among the children is used; with none, no
                // obstacle is added.
                var boxCollider = mGameObject.GetComponentInChildren<BoxCollider>();
                if (null != boxCollider)
                { 
                    var navMeshObstacle = boxCollider.gameObject.AddComponent<NavMeshObstacle>();
                    navMeshObstacle.center = boxCollider.center;
                    navMeshObstacle.size = boxCollider.size;
                    // Carving cuts the obstacle's box out of the navigation mesh, so agents path
                    // around the wall instead of only steering away from it.
                    navMeshObstacle.carving = true;
                }
            }

            mAnimator = mGameObject.GetComponentInChildren<Animator>();
            // The wall starts marked open, so open does nothing until close has run once.
            mIsOpen = true;
        }

        public void unInit()
        {
            if (!mNoCast.Equals(""))
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);
            }
            mEventReceiver = null;

            if (mGameObject != null)
            {
                MonoBehaviour.DestroyImmediate(mGameObject);
            }
            mGameObject = null;

            mAnimator = null;
        }

        public void dispose()
        {
            unInit();
        }

        public void open()
        {
            if (mIsOpen)
            {
                return;
            }
            MapUnitType type = MapUnitType.kongqiqiang;

            // Each effective open registers the object with the map UI as type kongqiqiang.
            MapUI.GetInstance().Register(mGameObject, type);


            // open and close expect init to have found an Animator somewhere in the prefab's
            // children.
            mAnimator.SetBool("open", true);
            mIsOpen = true;
        }

        public void close()
        {
            if (!mIsOpen)
            {
                return;
            }
            mAnimator.SetBool("open", false);
            mIsOpen = false;
        }

        private bool onEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            if (eventName == EEventName.EN_REGIONMONSTER_CREATE)//region怪物刷新
            {
                Monster monster = evt.GetParam("Monster") as Monster;
                // Contact is disabled only when mNoCast contains "Monster"; IgnoreCollision acts
                // on just this pair, the monster's root collider and the wall's first child
                // collider.
                if (mNoCast.Contains("Monster"))
                {
                    Physics.IgnoreCollision(monster.GetDynamicModel().GetGameObject().GetComponent<Collider>(), gameobject.GetComponentInChildren<Collider>());
                }
            }
            return true;
        }
    }

    public class CollectArea
    {
        public int mId = 0;
        public Vector3 mPos = Vector3.zero;
        public float Radius = 0.0f;
        public float ScrambleTime = 0.0f;
        public float LeaveTime = 0.0f;
        public float OverTime = 0.0f;
        public float ReduceValue = 0.0f;
    }
}
