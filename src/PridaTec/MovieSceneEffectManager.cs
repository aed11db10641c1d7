/*
 * Applies and reverts scene rendering changes asked for by movie events, and hosts effect prefabs
 * spawned for a movie. OnEvent saves the pre-movie fog, directional light, ambient and shadow
 * distance on the first event of each kind, then applies the new values. ClearRenderSetting, run
 * from Reset and PostPlay, writes the saved values back and clears the flags. Spawned effects sit
 * under a root created by PrePlay; their animators and particle systems are stopped and advanced
 * by hand in Update with the delta time it is given. Reset destroys the effects; PostPlay also
 * destroys the root and closes an opened skybox.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Xml.Serialization;
using ResourceControl;

namespace PridaTec
{
	//---------------------------------------------------------------------
	// 场景内各子系统支持在视频播放过程中改变一些场景属性
	// [refactor on 2018.10.15] 各个子系统里有的是对象管理，有的似乎没有必要速度又慢，索性重构掉，剥离出独立类代替！
	// [refactor on 2020.01.02] 刚刚放弃重构这个跑去修复动态模型Reset失败的问题~~，关头换了思路，又返回来重构，心更累......
	public class MovieSceneEffectManager : Singleton<MovieSceneEffectManager>
	{
	    private GameObject mSceneEffectRoot = null ;

		/// <summary>
		/// Changed means a pre-movie value is saved; NeedResume comes from the latest event and
		/// decides whether it is written back.
		/// </summary>
		bool mFogChanged;
		bool mFogNeedResume;
		Color mFogColor;
		float mFogStar;
		float mFogEnd;

		bool mDirLightChanged;
		bool mDirLightNeedResume;
		Light mDirLight;
		Color mDirLightColor;
		Vector3 mDirLightAngle;
		float mDirLightIntensity;

		bool mAmbientChanged;
		Color mAmbientSkyColor;
		Color mAmbientEquatorColor;
		Color mAmbientGroundColor;

		bool mSkyBoxChanged;
		/// <summary>
		/// Pairs with shadowDistance, which holds the pre-movie value while this flag is set.
		/// </summary>
		bool shadowDistanceChanged;
		
		List <GameObject> mAllSceneEffects = new List <GameObject>() ;

		/// <summary>
		/// Components gathered from every spawned effect so Update can step them manually.
		/// </summary>
		List <Animator> mAllSceneAnimators = new List <Animator>() ;
		List <ParticleSystem> mAllParticleSystems = new List <ParticleSystem>() ;

		float shadowDistance = 1f;

		public MovieSceneEffectManager()
		{
			if( MovieManager.mIsEditor )
			{
				mSceneEffectRoot = new GameObject() ;
				mSceneEffectRoot.name = "MovieSceneEffectRoot" ;
			}
		}

	    /// <summary>
	    /// Each block reverts only what a movie event changed, then clears its flag so the next
	    /// movie saves fresh values.
	    /// </summary>
	    private void ClearRenderSetting()
	    {
				// 跳过游戏时，不用切换视频前的渲染参数了
				if( Singleton<MovieManager>.GetSingleton().mInValidSomeResume == true ){
					// The NeedResume flags are left as they are here, and nothing is written back.
					mFogChanged = mDirLightChanged = mAmbientChanged = shadowDistanceChanged = false ;
					return ;
				}
				
		    if (mFogChanged)
		    {
				if (mFogNeedResume)
				{
					// 游戏本身过程中应该这里不要用0渐变
				    Singleton<SceneEffectManager>.GetSingleton().SetFog(mFogColor, mFogStar, mFogEnd, 0);
					mFogNeedResume = false;
				}
				mFogChanged = false;
		    }
		    if (mDirLightChanged)
		    {
				// mDirLight is the light found by the latest light event.
				if (null != mDirLight)
				{
					if( mDirLightNeedResume )
					{
				    Singleton<SceneEffectManager>.GetSingleton().SetDirLight(mDirLightColor, mDirLightAngle, mDirLightIntensity, 0);
					mDirLightNeedResume = false;
					}
				}
				mDirLightChanged = false;
		    }
		    if (mAmbientChanged)
		    {
				// Ambient colours are always written back once changed, unlike fog and light,
				// which depend on their NeedResume flag.
				RenderSettings.ambientSkyColor = mAmbientSkyColor;
				RenderSettings.ambientEquatorColor = mAmbientEquatorColor;
				RenderSettings.ambientGroundColor = mAmbientGroundColor;
				mAmbientChanged = false;
		    }
		     if (shadowDistanceChanged)
		    {
				QualitySettings.shadowDistance = shadowDistance;
				shadowDistanceChanged = false;
		    } 
	    }
		
		public void PrePlay()
		{
			// Must run before CreateSceneEffect, which parents every effect to this root.
			mSceneEffectRoot = new GameObject() ;
			mSceneEffectRoot.name = "MovieSceneEffectRoot" ;
		}

		public void PostPlay()
		{
			// 回滚视频前设置的场景环境
			if( mSkyBoxChanged == true ){
				// Only PostPlay closes the skybox; Reset leaves it open.
				Singleton< SceneEffectManager >.GetSingleton().CloseSkyBox() ;
				mSkyBoxChanged = false ;
			}
			mAllSceneEffects.Clear() ;
			
			mAllSceneAnimators.Clear() ;
			mAllParticleSystems.Clear() ;
			
			// Destroying the root also destroys any effects still parented to it.
			GameObject.DestroyImmediate( mSceneEffectRoot ) ;
			mSceneEffectRoot = null ;
                        ClearRenderSetting();
		}

	    public void Update(float deltaTime)
	    {
			for( int i = 0; i < mAllSceneAnimators.Count; ++ i ){
				// Animators are disabled at creation, so this call is the only thing moving them;
				// a zero delta time holds them still.
				mAllSceneAnimators[i].Update( deltaTime ) ;
			}
			for( int i = 0; i < mAllParticleSystems.Count; ++ i ){
				// Advances each system by deltaTime without restarting it.
				mAllParticleSystems[i].Simulate( deltaTime, false, false, false ) ;
			}
	    }

	    public void CreateSceneEffect( string resourceName, Vector3 position, Vector3 rotation )
	    {
		    GameObject sceneEffect = ( GameObject ) GameObject.Instantiate( ResourceManager.LoadPrefab( resourceName ) ) ;
		    // Set before parenting; since assigning Transform.parent keeps the world position,
		    // these values act as world position and rotation.
		    sceneEffect.transform.localPosition = position ;
		    sceneEffect.transform.localRotation = Quaternion.Euler( rotation ) ; 
			
		    sceneEffect.transform.parent = mSceneEffectRoot.transform ;
			
			NGUITools.SetLayer( sceneEffect, LayerMask.NameToLayer( "Default" ), false ) ;
			
			mAllSceneEffects.Add( sceneEffect ) ;
			
			Animator[] animators = sceneEffect.GetComponentsInChildren< Animator >( true ) ;
			
			for( int i = 0; i < animators.Length; ++ i ){
				mAllSceneAnimators.Add( animators[i] ) ;
				// Disabled so the engine does not advance it on its own; Update drives it with the
				// movie's time instead.
				animators[i].enabled = false ;
			}
			
			ParticleSystem[] particleSystems = sceneEffect.GetComponentsInChildren< ParticleSystem >( true ) ;
			
			for( int i = 0; i < particleSystems.Length; ++ i ){
				mAllParticleSystems.Add( particleSystems[i] ) ;
				// Restarts each system at time zero so later Simulate calls start from its
				// beginning.
				particleSystems[i].Simulate( 0.0f, false, true, false ) ;
			}
	    }

	    /// <summary>
	    /// Unlike PostPlay, the root object survives, so effects can be created again without
	    /// another PrePlay.
	    /// </summary>
	    public void Reset()
	    {
			for( int i = 0; i < mAllSceneEffects.Count; ++ i ){
				GameObject.DestroyImmediate( mAllSceneEffects[i] ) ;
			}
			mAllSceneEffects.Clear() ;
			
			mAllSceneAnimators.Clear() ;
			mAllParticleSystems.Clear() ;

                        ClearRenderSetting();
	    }

		//事件处理
		public bool OnEvent(Event evt)
		{
			// Every event is reported as handled by returning true, including ones that match no
			// case.
			EEventName name = evt.GetName();
			switch (name)
			{
			    case EEventName.EN_MOVIE_ANI_FOG:
				// Only the first fog event in a movie saves the current values before changing
				// them, so restore returns to the pre-movie fog.
				if (!mFogChanged)
				{
					mFogColor = RenderSettings.fogColor;
					mFogStar = RenderSettings.fogStartDistance;
					mFogEnd = RenderSettings.fogEndDistance;
				}
				mFogChanged = true;

				Color color;
				ColorUtility.TryParseHtmlString(Convert.ToString(evt.GetParam("Color")),out color);
				float star = Convert.ToSingle(evt.GetParam("Star"));
				float end = Convert.ToSingle(evt.GetParam("End"));
				// Passed as the same last argument that ClearRenderSetting gives as 0 when
				// restoring.
				float time = Convert.ToSingle(evt.GetParam("Time"));
				// Each fog event overwrites this, so the last one decides whether the fog is
				// restored.
				mFogNeedResume = Convert.ToBoolean(evt.GetParam("MovieFinishNeedResume"));
								
				Singleton<SceneEffectManager>.GetSingleton().SetFog(color, star, end, time);
				break;
			    case EEventName.EN_MOVIE_ANI_DIRLIGHT:
				// FindGameObjectWithTag returns null when nothing is tagged, so the object is
				// checked before GetComponent.
				GameObject dirLightObj = GameObject.FindGameObjectWithTag("DirectionalLight");
				mDirLight = null != dirLightObj ? dirLightObj.GetComponent<Light>() : null;
				if (null != mDirLight)
				{
					if (!mDirLightChanged)
					{
						mDirLightColor = mDirLight.color;
						mDirLightAngle = mDirLight.transform.localRotation.eulerAngles;
						mDirLightIntensity = mDirLight.intensity;
					}
					// If no tagged light exists, the change is still applied but never recorded,
					// so nothing is restored later.
					mDirLightChanged = true;
				}
				Color dirlightColor;
				ColorUtility.TryParseHtmlString(Convert.ToString(evt.GetParam("Color")),out dirlightColor);
				Vector3 dirlightAngle = Singleton<MovieManager>.GetSingleton().ToVector3(Convert.ToString(evt.GetParam("Angle")));
				float dirlightIntensity = Convert.ToSingle(evt.GetParam("Intensity"));
				float dirlightTime = Convert.ToSingle(evt.GetParam("Time"));
				mDirLightNeedResume = Convert.ToBoolean(evt.GetParam("MovieFinishNeedResume"));

				Singleton<SceneEffectManager>.GetSingleton().SetDirLight(dirlightColor, dirlightAngle, dirlightIntensity, dirlightTime); 
				break;
			    case EEventName.EN_MOVIE_SHADOW_DIS:
				// Only the first event saves the pre-movie value.
				if (!shadowDistanceChanged)
				{
					// Example: shadow distance 150, events set 40 then 80; 150 is kept and written
					// back at reset.
					shadowDistance = QualitySettings.shadowDistance;
				}
				shadowDistanceChanged = true;
				QualitySettings.shadowDistance = Convert.ToSingle(evt.GetParam("Value"));
				break;
			    case EEventName.EN_MOVIE_AMBIENTSOURCE:
				{
					if (!mAmbientChanged)
					{
						mAmbientSkyColor = RenderSettings.ambientSkyColor;
						mAmbientEquatorColor = RenderSettings.ambientEquatorColor;
						mAmbientGroundColor = RenderSettings.ambientGroundColor;
					}
					mAmbientChanged = true;
					Color ambientColor;
					ColorUtility.TryParseHtmlString(Convert.ToString(evt.GetParam("SkyColor")),out ambientColor);
					RenderSettings.ambientSkyColor = ambientColor;
					ColorUtility.TryParseHtmlString(Convert.ToString(evt.GetParam("EquatorColor")),out ambientColor);
					RenderSettings.ambientEquatorColor = ambientColor;
					ColorUtility.TryParseHtmlString(Convert.ToString(evt.GetParam("GroundColor")),out ambientColor);
					RenderSettings.ambientGroundColor = ambientColor;
					break;
				}  
				case EEventName.EN_MOVIE_SCENE_EFFECT:
				{
					// Environment triggers are not recorded, so Reset and PostPlay do not undo
					// them.
					Region.TriggerEnviroment(Convert.ToString(evt.GetParam("ControllerName")));
                   			break;
				}
				case EEventName.EN_OPEN_SKYBOX:
				{
					string skyName = evt.GetParam("SkyName") as string;
					Singleton<SceneEffectManager>.GetSingleton().OpenSkyBox(skyName);
					// The close event does not clear this flag, so PostPlay still calls
					// CloseSkyBox after a skybox was once opened.
					mSkyBoxChanged = true;
					break;
				}
				case EEventName.EN_CLOSE_SKYBOX:
				{
					Singleton<SceneEffectManager>.GetSingleton().CloseSkyBox();
					break;
				}
				case EEventName.EN_INVALID_ENVIROMENTNODE:
				{
					GameObject envObj = GameObject.Find("EnviromentNode");
					if( envObj != null )
					{
						Animator an = envObj.GetComponent<Animator>();
						if( null != an )
						{
							// This class never enables the animator again.
							an.enabled = false;
						}
					}
					break ;
				}
			default:
				break;
			}
			return true;
		}
	}
}
