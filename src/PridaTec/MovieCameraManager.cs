/*
 * Drives the movie camera from script events. EN_MOVIE_CAMERA collects the clips of the
 * "MovieCameraAnimationTemplate" state and each named cut into mAllClip. Update then treats those
 * clips as one back-to-back sequence, samples the clip that covers the current timeline time, and
 * applies fixed offsets. LateUpdate overrides that pose with any orbit registered by
 * EN_MOVIE_CAMERA_ROTATE. Other events pause or resume sampling, shake the camera, mount it in a
 * helper prefab, or set field of view and clip planes. PrePlay saves the clip planes, and Reset
 * restores them; Reset runs from PostPlay and from every new EN_MOVIE_CAMERA.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class MovieCameraManager : Singleton<MovieCameraManager>
    {
        /// <summary>
        /// Holds one orbit: the pose captured when the event arrived, the pivot, the speed in
        /// degrees per second around world up, and an absolute timeline end time.
        /// </summary>
        class Rotate
        {
            public Vector3 mCenter = Vector3.zero;
            public float mSpeed;
            public float mRotateTime;
            public Vector3 mBeginPos = Vector3.zero;
            public Quaternion mBeginQua = Quaternion.identity;
            public Rotate(Vector3 center, float speed, float rotateTime, Vector3 beginPos, Quaternion beginQua)
            {
                mCenter = center;
                mSpeed = speed;
                mRotateTime = rotateTime;
                mBeginPos = beginPos;
                mBeginQua = beginQua;
            }
        }
		
		private Animator mCameraAnimator = null;
        private bool mPause = false;
		private List<string> mAllCutCameraName = new List<string>();
		/// <summary>
		/// Key i holds the clip of the state at index i in mAllCutCameraName.
		/// </summary>
		private Dictionary<int, AnimationClip> mAllClip = new Dictionary<int,AnimationClip>();
		private Vector3 mRelativePosOffset = Vector3.zero;
		private Vector3 mRelativeRotOffset = Vector3.zero;

        private GameObject mHelpCameraAnimationObj = null;
        private Animator mHelpCameraAnimationObjAnimator = null;

        private List<string> mAllRuntimeAnimatorController = new List<string>();

		/// <summary>
		/// -1 means no field of view has been saved.
		/// </summary>
		private float mOldFov = -1;
        /// <summary>
        /// Keyed by timeline start time, so two rotate events at the same time make Add throw.
        /// </summary>
        private Dictionary<float, Rotate> mAllRotate = new Dictionary<float, Rotate>();
		
        /// <summary>
        /// These defaults apply only if Reset runs before any PrePlay.
        /// </summary>
        private float mOldNearClipPlane = 0.3f;
        private float mOldFarClipPlane = 500;
		
        public void PrePlay()
        {
            mOldNearClipPlane = Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            mOldFarClipPlane = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane;
        }
		
		public void PostPlay()
		{
            Reset();
        }

        public void Update()
        {
            // While paused, nothing is sampled, so the camera holds its last pose.
            if (null != mCameraAnimator && (false == mPause))
            {
				Simple(Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime);
            }
            if (null != mHelpCameraAnimationObjAnimator)
            {
                // The helper Animator is disabled when created, so it is advanced by hand with
                // scaled delta time.
                mHelpCameraAnimationObjAnimator.Update(Time.deltaTime);
            }
        }
		
        public void LateUpdate()
		{
			SimpleRotate(Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime);
        }

        /// <summary>
        /// The clips are laid end to end. The loop finds the first clip whose running end exceeds
        /// the timeline time, then sums the earlier lengths to get its start. For clips of 2, 3 and
        /// 4 s at time 4, the running ends are 2 and 5, so the second clip is picked with start 2
        /// and localTime 2. At or past the total length no clip is sampled, and the camera keeps
        /// its last pose.
        /// </summary>
        void Simple(float time)
        {
			AnimationClip clip = null;
			float localTime = 0.0f;
			
			float AllClipTime = 0.0f;
			for (int i = 0; i < mAllCutCameraName.Count; ++i)
			{
				clip = mAllClip[i];
				
				AllClipTime += clip.length;
				if (Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime < AllClipTime)
				{
					AllClipTime = 0.0f;
					for (int j = 0; j < i; ++j)
					{
						AllClipTime += mAllClip[j].length;
						
					}
					localTime = Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime - AllClipTime;
					
					
					clip.SampleAnimation(mCameraAnimator.gameObject, localTime);

					// The rotation and position offsets are added on top of the pose the clip has
					// just set.
					mCameraAnimator.gameObject.transform.Rotate(mRelativeRotOffset, Space.Self);
					mCameraAnimator.gameObject.transform.localPosition = mCameraAnimator.gameObject.transform.localPosition + mRelativePosOffset;
					
					break;
				}
			}
        }
        /// <summary>
        /// The first entry whose window contains time wins. The pose is reset to the begin pose
        /// before rotating, so the angle is absolute, not cumulative. For a start of 10, speed 30
        /// and time 12, the camera is 60 degrees around the centre.
        /// </summary>
        void SimpleRotate(float time)
        {
            foreach (KeyValuePair<float, Rotate> iter in mAllRotate)
            {
                if (time >= iter.Key && time < iter.Value.mRotateTime)
                {
                    float temp = (time - iter.Key)*iter.Value.mSpeed;
				
                    mCameraAnimator.gameObject.transform.localPosition = iter.Value.mBeginPos;
                    mCameraAnimator.gameObject.transform.localRotation = iter.Value.mBeginQua;
				
                    mCameraAnimator.gameObject.transform.RotateAround(iter.Value.mCenter, Vector3.up, temp);

                    return;
                }
            }
        }
		
		/// <summary>
		/// Each state is played from time 0 and the Animator is updated with zero delta, so layer 0
		/// reports that state's clip. The Animator is disabled again so it never advances on its
		/// own. Add requires an empty mAllClip, which Reset ensures.
		/// </summary>
		private void CollectionAllClip()
		{
			for (int i = 0; i < mAllCutCameraName.Count; ++i)
			{
				mCameraAnimator.enabled = true;
				mCameraAnimator.Play(mAllCutCameraName[i], 0, 0);
				mCameraAnimator.Update(0.0f);
				
				mAllClip.Add(i, mCameraAnimator.GetCurrentAnimatorClipInfo(0)[0].clip);
				
				mCameraAnimator.enabled = false;
				
			}
		}

        private void DestoryHelpCameraAnimation()
        {
            if (null != mHelpCameraAnimationObj)
            {
                mHelpCameraAnimationObjAnimator = null;
                // The camera is unparented first; otherwise DestroyImmediate on the helper would
                // also destroy the camera as its child.
                Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.parent = null;

                UnityEngine.Object.DestroyImmediate((UnityEngine.Object)(mHelpCameraAnimationObj));
                mHelpCameraAnimationObj = null;
            }
        }

        /// <summary>
        /// The field of view is restored only in editor mode. The clip planes are restored unless
        /// MovieManager sets mInValidSomeResume.
        /// </summary>
        public void Reset()
        {
            DestoryHelpCameraAnimation();

            if (null != mCameraAnimator)
            {
                mCameraAnimator.enabled = false;
            }
            mCameraAnimator = null;
			mAllCutCameraName.Clear();
			mAllClip.Clear();
            mPause = false;

            mAllRotate.Clear();

            for (int i = 0; i < mAllRuntimeAnimatorController.Count; ++i)
            {
                // Unloads the controllers loaded in the non-editor branch of EN_MOVIE_CAMERA.
                ResourceControl.ResourceManager.unLoadImmediate(mAllRuntimeAnimatorController[i], typeof(RuntimeAnimatorController), "Resources");
            }
            mAllRuntimeAnimatorController.Clear();

            if ((MovieManager.mIsEditor == true) && (-1 != mOldFov))
            {
                Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Camera>().fieldOfView = mOldFov;
                mOldFov = -1;
            }
			
            if (false == Singleton<MovieManager>.GetSingleton().mInValidSomeResume)
            {
                Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = mOldNearClipPlane;
            }
            if (false == Singleton<MovieManager>.GetSingleton().mInValidSomeResume)
            {
                Singleton<CameraManager>.GetSingleton().Camera.farClipPlane = mOldFarClipPlane;
            }
        }

        public bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MOVIE_CAMERA:
                    {
                        // A new camera sequence discards the previous clips, rotations and helper
                        // camera.
                        Reset();
						
						int AllCutCameraCount = 0;
						int.TryParse(Convert.ToString(evt.GetParam("AllCutCameraCount")), out AllCutCameraCount);
						string AllCutCameraName = Convert.ToString(evt.GetParam("AllCutCameraName"));
						mRelativePosOffset = (true == evt.HasParam("RelativePosOffset")) ? Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("RelativePosOffset"))) : Vector3.zero;
						mRelativeRotOffset = (true == evt.HasParam("RelativeRotOffset")) ? Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("RelativeRotOffset"))) : Vector3.zero;
						
						// The template is always index 0 and empty entries are dropped;
						// "CutA;;CutB" gives template, CutA, CutB.
						string[] names = AllCutCameraName.Split(new char[] { ';' , }, StringSplitOptions.RemoveEmptyEntries);
						mAllCutCameraName.Add("MovieCameraAnimationTemplate");
						for (int i = 0; i < names.Length; ++i)
						{
							mAllCutCameraName.Add(names[i]);
						}
						
						if (true == MovieManager.mIsEditor)
						{
							// In editor mode no controller is loaded, so "MovieCamera" must
							// already carry one.
							mCameraAnimator = GameObject.Find("MovieCamera").GetComponent<Animator>();
						}
						else
						{
							mCameraAnimator = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Animator>();


                            // One controller per script name, recorded below so Reset can unload
                            // it.
                            mCameraAnimator.runtimeAnimatorController = ResourceControl.ResourceManager.loadImmediate("MovieCameraAnimator_" + Singleton<MovieManager>.GetSingleton().ScriptName, typeof(RuntimeAnimatorController), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as RuntimeAnimatorController;

                            mCameraAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;

                            mAllRuntimeAnimatorController.Add("MovieCameraAnimator_" + Singleton<MovieManager>.GetSingleton().ScriptName);
                        }
						
                        // The Animator is kept disabled; Simple samples the clips directly against
                        // timeline time.
                        mCameraAnimator.enabled = false;

                        CollectionAllClip();

                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_SHARK:
                    {
                        // Enum.Parse throws if Type is not an EShakeType name.
                        EShakeType Type = (EShakeType)Enum.Parse(typeof(EShakeType), Convert.ToString(evt.GetParam("Type")));
                        float ShakeDistance = Convert.ToSingle(evt.GetParam("ShakeDistance"));
                        float DecreasePercentage = Convert.ToSingle(evt.GetParam("DecreasePercentage"));
                        float ShakeSpeed = Convert.ToSingle(evt.GetParam("ShakeSpeed"));
                        int NumShake = Convert.ToInt32(evt.GetParam("NumShake"));
                        Singleton<CameraManager>.GetSingleton().ShakeEffect(Type, ShakeDistance, DecreasePercentage, ShakeSpeed, NumShake);
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_ROTATE:
                    {
                        Vector3 center = Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("Center")));
                        float speed = Convert.ToSingle(Convert.ToString(evt.GetParam("Speed")));
                        // RotateTime is a duration turned into an absolute end time; at time 10
                        // with RotateTime 5, the orbit runs until 15.
                        float rotateTime = Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime + Convert.ToSingle(Convert.ToString(evt.GetParam("RotateTime")));
					
                        Vector3 beginPos = mCameraAnimator.gameObject.transform.localPosition;
                        Quaternion beginQua = mCameraAnimator.gameObject.transform.localRotation;
					
                        mAllRotate.Add(Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime, new Rotate(center, speed, rotateTime, beginPos, beginQua));

                        // The orbit is applied at once, so the pose is correct in the same frame
                        // the event arrives.
                        SimpleRotate(Singleton<MovieTimeManager>.GetSingleton().MovieTimeLineTime);
                        break;
                    }
                case EEventName.EN_MOVIE_INTERACTCHAT:
                    {
                        // Chat pauses clip sampling; EN_INTERACT_CHAT_FINISH resumes it.
                        mPause = true;
					
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_PAUSE:
                    {
                        mPause = true;
                        Singleton<CameraManager>.GetSingleton().StopShake();
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_RESUME:
                case EEventName.EN_INTERACT_CHAT_FINISH:

                    {
                        mPause = false;
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_HELPMAXINFO:
                    {
                        {
                            DestoryHelpCameraAnimation();
                            string CameraName = Convert.ToString(evt.GetParam("CameraName"));
                            Vector3 Pos = Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("Pos")));
                            Vector3 Rot = Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("Rot")));


                            mHelpCameraAnimationObj = UnityEngine.Object.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab(CameraName));
                            mHelpCameraAnimationObj.transform.localPosition = Pos;
                            mHelpCameraAnimationObj.transform.localRotation = Quaternion.Euler(Rot);

                            // The camera follows the prefab's animated "Camera/NodeRot" node, with
                            // its local transform zeroed to sit exactly on it.
                            Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.parent = mHelpCameraAnimationObj.transform.FindChild("Camera/NodeRot");

                            Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition = Vector3.zero;
                            Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localRotation = Quaternion.identity;

                            mHelpCameraAnimationObjAnimator = mHelpCameraAnimationObj.GetComponentInChildren<Animator>(true);
                            mHelpCameraAnimationObjAnimator.enabled = false;
                        }
				
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_FOV:
                    {
                        mOldFov = Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Camera>().fieldOfView;

                        // Treats Fov as a horizontal angle and converts it to Unity's vertical one
                        // with 2·atan(tan(h/2)/aspect). For 90 at 16:9, tan 45 = 1, 1/1.778 =
                        // 0.5625, atan ≈ 29.36, so about 58.7.
                        float rotateAngle = Mathf.Atan(Mathf.Tan(Convert.ToSingle(evt.GetParam("Fov")) * Mathf.Deg2Rad * 0.5f) * (1.0f / Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Camera>().aspect)) * 2.0f * Mathf.Rad2Deg;
					
                        Singleton<CameraManager>.GetSingleton().CameraGameObject.GetComponent<Camera>().fieldOfView = rotateAngle; 
					
                        break;
                    }
                case EEventName.EN_MOVIE_CAMERA_NEARCLIPPLANE:
				{
                    Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane = Convert.ToSingle(evt.GetParam("Value")); 
					break;
				}
                case EEventName.EN_MOVIE_CAMERA_FARCLIPPLANE:
				{
                    Singleton<CameraManager>.GetSingleton().Camera.farClipPlane = Convert.ToSingle(evt.GetParam("Value")); 
					break;
				}
				case EEventName.EN_MOVIE_CAMERA_FORCECUT:
                    {
                        break;
                    }

            }
            return true;
        }
		
    }
	
}
