/*
 * Drives playback of scripted movies. A singleton receives movie events through one EventReceiver,
 * parses their string parameters into typed values, and hands each event to a specialised manager:
 * timeline, dynamic models, camera, audio, UI, interact chat, scene effects or render-texture
 * models. Init registers the event names and UnInit removes them. PrePlay and PostPlay bracket
 * each playback and call the same managers in a fixed order, while Update and LateUpdate tick them
 * only while the static mIsPlaing flag is set. Helpers at the end turn comma lists into vectors
 * and convert escaped movie text to and from display form.
 */
using UnityEngine;
using System;

namespace PridaTec
{
	/// <summary>
	/// Sits between the event system and the movie subsystems. It keeps little state of its own:
	/// the current script name, the background texture found in PrePlay, and the invalid-resume
	/// flag.
	/// </summary>
	public class MovieManager : Singleton<MovieManager>
	{
		/// <summary>
		/// When true, closing the movie UI does not stop the script, and EN_MOVIE_INVALID_RESUME is
		/// ignored. It is read only in OnEvent.
		/// </summary>
		public static bool mIsEditor = false;
		/// <summary>
		/// Gate for Update and LateUpdate. While it is false, no manager is ticked and the
		/// background texture is left as it is. It is set outside this class.
		/// </summary>
		public static bool mIsPlaing = false;
		/// <summary>
		/// Requested state of the blurred background. Update copies BackGroundEffect.mBackGroundRT
		/// into mBackGroudEffect when this is true and clears it when it is false.
		/// </summary>
		public static bool mNeedFuzzyBack = false;
		/// <summary>
		/// Found in PrePlay under the movie UI root. It is null until the first PrePlay, which
		/// makes Update skip the background step.
		/// </summary>
		private UITexture mBackGroudEffect;

		/// <summary>
		/// Created in Init with OnEvent as its callback, and set to null in UnInit.
		/// </summary>
		private EventReceiver mEventReceiver;
		/// <summary>
		/// Set by PrePlay and not cleared by PostPlay, so ScriptName reports the last script
		/// prepared.
		/// </summary>
		private string mScriptName;

		public string ScriptName
		{
			get {
				return mScriptName;
			}
		}
		/// <summary>
		/// Raised by EN_MOVIE_INVALID_RESUME outside the editor and lowered at the end of every
		/// PostPlay, so it describes only the playback in progress. Other code reads it through
		/// this public field.
		/// </summary>
		public bool mInValidSomeResume = false;

		/// <summary>
		/// Must run before UnInit and before any events are expected. It builds the receiver,
		/// subscribes it to each movie event name handled in OnEvent's switches, and then
		/// initialises the dynamic model manager.
		/// </summary>
		public void Init()
		{
			// Every name registered below is delivered to OnEvent through this receiver.
			mEventReceiver = new EventReceiver(OnEvent);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_COMMON_SPEED);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_COMMON_EVENT);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CREATE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CREATE_WHITCLIP);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_MOVETO);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYSKILL);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTION);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTIONCLIP);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_DELETE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_BEATBACK);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_YUANFEN);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_EFFECT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CHANGECOLOR);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_DIRECTMOVE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CHANGESIZE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_BINDGROUND);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_SET_SHADOWQUAD);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_ROT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_ANIMATORUPDATEMODE);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_VIEW_STATE);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_SHARK);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_ROTATE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_FORCECUT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_PAUSE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_RESUME);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_HELPMAXINFO);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_AUDIO_SCENE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_AUDIO_SCENE_STOP);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_AUDIO_3D);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_AUDIO_New_Music);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_DIANYINGKAIMU1);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_DIANYINGXIEMU1);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_TEXT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_FULLSCREEN_TEX);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_CENTER_TEXT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_CENTER_TEXT2);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_BOSS_DES);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_INTERACTCHAT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_BOOK);
			mEventReceiver.RegisterEvent(EEventName.EN_INTERACT_CHAT_FINISH);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SCENEEFFECT);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SCENEEFFECT_ANIMATOR);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_UI_EVENT_CLOSE);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RESET);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_CREATE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_PLAYSKILL);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_DELETE);
			
			// This scene trigger event is handled in the second switch of OnEvent rather than the
			// first.
			mEventReceiver.RegisterEvent(EEventName.EN_SCENE_JIGUAN_TRIGGER);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_ANI_FOG);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_ANI_DIRLIGHT);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_FOV);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_NEARCLIPPLANE);
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_CAMERA_FARCLIPPLANE);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SHADOW_DIS);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_AMBIENTSOURCE);
			
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SCENE_EFFECT);

			mEventReceiver.RegisterEvent(EEventName.EN_OPEN_SKYBOX);
			mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_SKYBOX);
			
			mEventReceiver.RegisterEvent(EEventName.EN_INVALID_ENVIROMENTNODE);

			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_INVALID_RESUME);


			// Runs after registration; UnInit undoes it after unregistering.
			MovieDynamicModelManager.GetSingleton().Init();
		}

		/// <summary>
		/// Mirrors Init by unregistering the same names and dropping the receiver. It dereferences
		/// mEventReceiver at once, so it needs a prior Init to have created the receiver.
		/// </summary>
		public void UnInit()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_COMMON_SPEED);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_COMMON_EVENT);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_BEATBACK);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_DELETE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CHANGESIZE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_BINDGROUND);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_SET_SHADOWQUAD);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_ROT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_ANIMATORUPDATEMODE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_VIEW_STATE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_DIRECTMOVE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CHANGECOLOR);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_EFFECT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_YUANFEN);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTION);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTIONCLIP);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_PLAYSKILL);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_MOVETO);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CREATE_WHITCLIP);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_DYNAMICMODEL_CREATE);


			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_SHARK);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_ROTATE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_FORCECUT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_PAUSE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_RESUME);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_HELPMAXINFO);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_AUDIO_SCENE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_AUDIO_SCENE_STOP);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_AUDIO_3D);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_AUDIO_New_Music);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_DIANYINGKAIMU1);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_DIANYINGXIEMU1);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_TEXT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_FULLSCREEN_TEX);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_CENTER_TEXT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_CENTER_TEXT2);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_BOSS_DES);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_INTERACTCHAT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_BOOK);
			mEventReceiver.UnregisterEvent(EEventName.EN_INTERACT_CHAT_FINISH);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SCENEEFFECT);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SCENEEFFECT_ANIMATOR);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_UI_EVENT_CLOSE);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RESET);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_CREATE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_PLAYSKILL);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RTDYNAMICMODEL_DELETE);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_SCENE_JIGUAN_TRIGGER);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_ANI_FOG);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_ANI_DIRLIGHT);
			
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_FOV);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_NEARCLIPPLANE);
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_CAMERA_FARCLIPPLANE);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SHADOW_DIS);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_AMBIENTSOURCE);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SCENE_EFFECT);

			mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_SKYBOX);
			mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_SKYBOX);

			mEventReceiver.UnregisterEvent(EEventName.EN_INVALID_ENVIROMENTNODE);

			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_INVALID_RESUME);
			// After this the class holds no receiver, and Init must create a new one before events
			// can arrive again.
			mEventReceiver = null;


			// The dynamic model manager is shut down last, once no more events can reach it
			// through this class.
			MovieDynamicModelManager.GetSingleton().UnInit();
		}

		/// <summary>
		/// Per-frame tick for the movie managers; it does nothing while mIsPlaing is false.
		/// </summary>
		public void Update()
		{
			if (mIsPlaing)
			{
				// The common manager is ticked first, then camera, models, chat, render-texture
				// models, scene effects and UI. The audio and time managers are not ticked here.
				MovieCommonManager.GetSingleton().Update();

				MovieCameraManager.GetSingleton().Update();
				// Models, chat and scene effects receive Time.deltaTime; the other managers take
				// no time argument.
				MovieDynamicModelManager.GetSingleton().Update(Time.deltaTime);
				MovieInteractChatManager.GetSingleton().Update(Time.deltaTime);
				MovieRTDynamicModelManager.GetSingleton().Update();
				MovieSceneEffectManager.GetSingleton().Update(Time.deltaTime);
				MovieUIManager.GetSingleton().Update();


				// The texture is touched only when its state disagrees with mNeedFuzzyBack, so
				// each assignment happens once per change. For example, with the flag set and no
				// texture, the render texture is assigned. With the flag cleared while a texture
				// is set, the texture is removed. Otherwise nothing changes.
				if (mBackGroudEffect != null)
				{
					if (mNeedFuzzyBack && mBackGroudEffect.mainTexture == null)
					{
						mBackGroudEffect.mainTexture = BackGroundEffect.mBackGroundRT;
					}
					else if (!mNeedFuzzyBack && mBackGroudEffect.mainTexture != null)
					{
						mBackGroudEffect.mainTexture = null;
					}
				}
			}
		}

		/// <summary>
		/// Forwards the late tick to the camera manager only, and only while a movie is playing.
		/// </summary>
		public void LateUpdate()
		{
			if (mIsPlaing)
			{
				MovieCameraManager.GetSingleton().LateUpdate();
			}
		}

		/// <summary>
		/// Prepares a playback. It remembers the script name, lets every movie manager prepare in a
		/// fixed order, and then looks up the background texture used by Update.
		/// </summary>
		public void PrePlay(string ScriptName)
		{
			mScriptName = ScriptName;

			// The time manager prepares first and the camera manager last; PostPlay keeps the same
			// order.
			MovieTimeManager.GetSingleton().PrePlay();
			MovieCommonManager.GetSingleton().PrePlay();
			MovieDynamicModelManager.GetSingleton().PrePlay();
			MovieAudioManager.GetSingleton().PrePlay();
			MovieUIManager.GetSingleton().PrePlay();
			MovieInteractChatManager.GetSingleton().PrePlay();
			MovieSceneEffectManager.GetSingleton().PrePlay();
			MovieRTDynamicModelManager.GetSingleton().PrePlay();
			MovieCameraManager.GetSingleton().PrePlay();

			// The child path must exist under UIRoot2D_Movie and carry a UITexture, because the
			// lookup result is used directly.
			mBackGroudEffect = UIManager.GetSingleton().UIRoot2D_Movie.transform.FindChild("BackGroudEffect/BackGroudEffect").GetComponent<UITexture>();
		}

		/// <summary>
		/// Ends a playback. It calls PostPlay on the same managers in the same order as PrePlay,
		/// stops camera shake along the way, and then clears mInValidSomeResume.
		/// </summary>
		public void PostPlay()
		{
			MovieTimeManager.GetSingleton().PostPlay();
			MovieCommonManager.GetSingleton().PostPlay();
			MovieDynamicModelManager.GetSingleton().PostPlay();
			MovieAudioManager.GetSingleton().PostPlay();
			MovieUIManager.GetSingleton().PostPlay();
			MovieInteractChatManager.GetSingleton().PostPlay();
			MovieSceneEffectManager.GetSingleton().PostPlay();
            // Shake is stopped on the shared CameraManager after scene effects finish and before
            // the render-texture and movie camera managers do.
            CameraManager.GetSingleton().StopShark();
			MovieRTDynamicModelManager.GetSingleton().PostPlay();
			MovieCameraManager.GetSingleton().PostPlay();

			// Cleared last, so the flag is still set while the managers' PostPlay calls run.
			mInValidSomeResume = false;
		}

		/// <summary>
		/// Callback for every registered event. The first switch either forwards the whole event to
		/// a manager, or reads named parameters with Convert, builds vectors and colours, and calls
		/// a manager or a model found by GUID. A second switch then handles the scene trigger.
		/// </summary>
		bool OnEvent(Event evt)
		{
			switch (evt.GetName()){
            // Common events are passed through unparsed; the common manager reads their parameters
            // itself.
            case EEventName.EN_MOVIE_COMMON_SPEED:
            case EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE:
            case EEventName.EN_MOVIE_COMMON_EVENT:
                {
                    MovieCommonManager.GetSingleton().OnEvent(evt);
                    break;
                }
            // Creates a dynamic model from its GUID, resource, position, yaw, scale and starting
            // action. Pos and Scale arrive as comma lists such as 0,1.5,3. BackToIdle is true when
            // the parameter is absent.
            case EEventName.EN_MOVIE_DYNAMICMODEL_CREATE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string ResourceName = System.Convert.ToString(evt.GetParam("ResourceName"));
                    Vector3 Pos = ToVector3(System.Convert.ToString(evt.GetParam("Pos")));
                    float Yaw = System.Convert.ToSingle(evt.GetParam("Yaw"));
                    Vector3 Scale = ToVector3(System.Convert.ToString(evt.GetParam("Scale")));
                    string Action = System.Convert.ToString(evt.GetParam("Action"));
                    bool IsSkill = System.Convert.ToBoolean(evt.GetParam("IsSkill"));
                    bool BackToIdle = evt.HasParam("BackToIdle") ? System.Convert.ToBoolean(evt.GetParam("BackToIdle")) : true;

                    MovieDynamicModelManager.GetSingleton().CreateDynamicModel(GUID, ResourceName, Pos, Yaw, Scale, Action, IsSkill, BackToIdle);
                    break;
                }
            // Variant of create that starts the model on an action clip. The clip begin and end
            // times are passed on as the raw strings read from the event.
            case EEventName.EN_MOVIE_DYNAMICMODEL_CREATE_WHITCLIP:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string ResourceName = System.Convert.ToString(evt.GetParam("ResourceName"));
                    Vector3 Pos = ToVector3(System.Convert.ToString(evt.GetParam("Pos")));
                    float Yaw = System.Convert.ToSingle(evt.GetParam("Yaw"));
                    Vector3 Scale = ToVector3(System.Convert.ToString(evt.GetParam("Scale")));
                    string Action = System.Convert.ToString(evt.GetParam("Action"));
                    bool IsSkill = System.Convert.ToBoolean(evt.GetParam("IsSkill"));
                    string ActionName = System.Convert.ToString(evt.GetParam("ActionName"));
                    bool BackToIdle = System.Convert.ToBoolean(evt.GetParam("BackToIdle"));
                    bool IdleIsSkill = System.Convert.ToBoolean(evt.GetParam("IdleIsSkill"));
                    string AllClipBeginTime = System.Convert.ToString(evt.GetParam("AllClipBeginTime"));
                    string AllClipEndTime = System.Convert.ToString(evt.GetParam("AllClipEndTime"));
                    float ActionLength = System.Convert.ToSingle(evt.GetParam("ActionLength"));

                    MovieDynamicModelManager.GetSingleton().CreateDynamicModelWhitClip(
                        GUID, ResourceName, Pos, Yaw, Scale,
                        ActionName, BackToIdle, IdleIsSkill, AllClipBeginTime, AllClipEndTime, ActionLength
                        );
                    break;
                }
            // Moves an existing model, looked up by GUID, to Destination over Time.
            case EEventName.EN_MOVIE_DYNAMICMODEL_MOVETO:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    Vector3 Destination = ToVector3(System.Convert.ToString(evt.GetParam("Destination")));
                    float Time = 1.0f;
                    // Time is parsed with TryParse, so text that is not a number does not throw
                    // here.
                    float.TryParse(System.Convert.ToString(evt.GetParam("Time")), out Time);
                    bool NavRunIsSkill = System.Convert.ToBoolean(evt.GetParam("NavRunIsSkill"));
                    bool IdleIsSkillAfterNav = System.Convert.ToBoolean(evt.GetParam("IdleIsSkillAfterNav"));
                    // Speed falls back to 1 when the event carries no Speed parameter.
                    float Speed = evt.HasParam("Speed") ? System.Convert.ToSingle(evt.GetParam("Speed")) : 1.0f;

                    // The model for this GUID must already exist, because this case and the model
                    // cases below call the lookup result without a check.
                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    dm.MoveTo(Destination, Time, NavRunIsSkill, IdleIsSkillAfterNav, Speed);
                    break;
                }
            // Plays a named skill on an existing model; the three flags are passed through
            // unchanged.
            case EEventName.EN_MOVIE_DYNAMICMODEL_PLAYSKILL:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string SkillName = System.Convert.ToString(evt.GetParam("SkillName"));
                    bool BackToIdle = System.Convert.ToBoolean(evt.GetParam("BackToIdle"));
                    bool IdleIsSkill = System.Convert.ToBoolean(evt.GetParam("IdleIsSkill"));
                    bool SkillSoundEnable = System.Convert.ToBoolean(evt.GetParam("SkillSoundEnable"));
                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.PlaySkill(SkillName, BackToIdle, IdleIsSkill, SkillSoundEnable);
                    }
                    break;
                }
            // Plays an action with optional pause points. The pause point count, times and lengths
            // stay strings and go to the model unchanged. ActionSpeed defaults to 1 when absent.
            case EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTION:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string ActionName = System.Convert.ToString(evt.GetParam("ActionName"));
                    bool BackToIdle = System.Convert.ToBoolean(evt.GetParam("BackToIdle"));
                    bool IdleIsSkill = System.Convert.ToBoolean(evt.GetParam("IdleIsSkill"));
                    float ActionLength = 1.0f;
                    // TryParse keeps a malformed ActionLength from throwing.
                    float.TryParse(System.Convert.ToString(evt.GetParam("ActionLength")), out ActionLength);
                    string PausePointCount = System.Convert.ToString(evt.GetParam("PausePointCount"));
                    string AllPausePointTime = System.Convert.ToString(evt.GetParam("AllPausePointTime"));
                    string AllPausePointLength = System.Convert.ToString(evt.GetParam("AllPausePointLength"));

                    float ActionSpeed = evt.HasParam("ActionSpeed") ? System.Convert.ToSingle(evt.GetParam("ActionSpeed")) : 1.0f;

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.PlayAction(ActionName, BackToIdle, IdleIsSkill, ActionLength, PausePointCount, AllPausePointTime, AllPausePointLength, ActionSpeed);
                    }

                    break;
                }
            // Plays part of an action, bounded by the clip begin and end time strings.
            // ActionLength is converted with Convert.ToSingle, so it must be a valid number.
            // ActionSpeed is optional and defaults to 1.
            case EEventName.EN_MOVIE_DYNAMICMODEL_PLAYACTIONCLIP:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string ActionName = System.Convert.ToString(evt.GetParam("ActionName"));
                    bool BackToIdle = System.Convert.ToBoolean(evt.GetParam("BackToIdle"));
                    bool IdleIsSkill = System.Convert.ToBoolean(evt.GetParam("IdleIsSkill"));
                    string AllClipBeginTime = System.Convert.ToString(evt.GetParam("AllClipBeginTime"));
                    string AllClipEndTime = System.Convert.ToString(evt.GetParam("AllClipEndTime"));
                    float ActionLength = System.Convert.ToSingle(evt.GetParam("ActionLength"));
                    float ActionSpeed = evt.HasParam("ActionSpeed") ? System.Convert.ToSingle(evt.GetParam("ActionSpeed")) : 1.0f;

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.PlayActionClip(ActionName, BackToIdle, IdleIsSkill, AllClipBeginTime, AllClipEndTime, ActionLength, ActionSpeed);
                    }
                    break;
                }
            // Removes a model by GUID; HasEffect is handed to the manager unchanged.
            case EEventName.EN_MOVIE_DYNAMICMODEL_DELETE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    bool HasEffect = System.Convert.ToBoolean(evt.GetParam("HasEffect"));

                    MovieDynamicModelManager.GetSingleton().DeleteDynamicModel(GUID, HasEffect);
                    break;
                }

            // Pushes a model back by Distance over Time; both values must convert to numbers.
            case EEventName.EN_MOVIE_DYNAMICMODEL_BEATBACK:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    float Distance = System.Convert.ToSingle(evt.GetParam("Distance"));
                    float Time = System.Convert.ToSingle(evt.GetParam("Time"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.BeatBack(Distance, Time);
                    }
                    break;
                }
            // Toggles a model feature from a boolean Enable parameter.
            case EEventName.EN_MOVIE_DYNAMICMODEL_YUANFEN:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    bool Enable = false;
                    // bool.TryParse leaves Enable false for any empty or malformed text, so only a
                    // recognised true value enables it.
                    bool.TryParse(System.Convert.ToString(evt.GetParam("Enable")), out Enable);

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.EnableYuanFen(Enable);
                    }
                    break;
                }
            // Plays a named effect on a model at Location for Time; Location is passed on as its
            // string.
            case EEventName.EN_MOVIE_DYNAMICMODEL_EFFECT:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string EffectName = System.Convert.ToString(evt.GetParam("EffectName"));
                    string Location = System.Convert.ToString(evt.GetParam("Location"));
                    float Time = System.Convert.ToSingle(evt.GetParam("Time"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.Effect(EffectName, Location, Time);
                    }
                    break;
                }
            // Color arrives as four components from 0 to 255 and is scaled to Unity's 0 to 1 range
            // before the model fades to it over Time. For example, 255,128,0,255 gives r 1, g
            // about 0.502, b 0 and a 1.
            case EEventName.EN_MOVIE_DYNAMICMODEL_CHANGECOLOR:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    Vector4 Color = ToVector4(System.Convert.ToString(evt.GetParam("Color")));
                    float Time = System.Convert.ToSingle(evt.GetParam("Time"));

                    var rgb = new UnityEngine.Color();
                    rgb.r = Color.x / 255.0f;
                    rgb.g = Color.y / 255.0f;
                    rgb.b = Color.z / 255.0f;
                    rgb.a = Color.w / 255.0f;

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.ChangeColor(rgb, Time);
                    }
                    break;
                }
            // Starts a direct move and, in the same event, optionally an animation. A non-empty
            // ActionName plays that action, and SkillName is then ignored. Only when ActionName is
            // empty does a non-empty SkillName play a skill. With both empty, the model only
            // moves.
            case EEventName.EN_MOVIE_DYNAMICMODEL_DIRECTMOVE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    float Time = System.Convert.ToSingle(evt.GetParam("Time"));
                    Vector3 Destination = ToVector3(System.Convert.ToString(evt.GetParam("Destination")));

                    string ActionName = System.Convert.ToString(evt.GetParam("ActionName"));
                    bool BackToIdle = System.Convert.ToBoolean(evt.GetParam("BackToIdle"));
                    bool IdleIsSkill = System.Convert.ToBoolean(evt.GetParam("IdleIsSkill"));
                    float ActionLength = 1.0f;
                    float.TryParse(System.Convert.ToString(evt.GetParam("ActionLength")), out ActionLength);
                    string PausePointCount = System.Convert.ToString(evt.GetParam("PausePointCount"));
                    string AllPausePointTime = System.Convert.ToString(evt.GetParam("AllPausePointTime"));
                    string AllPausePointLength = System.Convert.ToString(evt.GetParam("AllPausePointLength"));

                    string SkillName = System.Convert.ToString(evt.GetParam("SkillName"));
                    bool SkillBackToIdle = System.Convert.ToBoolean(evt.GetParam("SkillBackToIdle"));
                    bool SkillIdleIsSkill = System.Convert.ToBoolean(evt.GetParam("SkillIdleIsSkill"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        // The move is started before the action or skill, for every DirectMove
                        // event.
                        dm.DirectMove(Time, Destination);

                        if (ActionName != "")
                        {
                            dm.PlayAction(ActionName, BackToIdle, IdleIsSkill, ActionLength, PausePointCount, AllPausePointTime, AllPausePointLength);
                        }
                        else if (SkillName != "")
                        {
                            dm.PlaySkill(SkillName, SkillBackToIdle, SkillIdleIsSkill);
                        }
                    }
                    break;
                }
            // Scales a model from BeginSize to EndSize over Time; both sizes are comma lists of
            // three numbers.
            case EEventName.EN_MOVIE_DYNAMICMODEL_CHANGESIZE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    float Time = System.Convert.ToSingle(evt.GetParam("Time"));
                    Vector3 BeginSize = ToVector3(System.Convert.ToString(evt.GetParam("BeginSize")));
                    Vector3 EndSize = ToVector3(System.Convert.ToString(evt.GetParam("EndSize")));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.ChangeSize(Time, BeginSize, EndSize);
                    }
                    break;
                }
            // Switches ground binding on or off for a model.
            case EEventName.EN_MOVIE_DYNAMICMODEL_BINDGROUND:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    bool Active = System.Convert.ToBoolean(evt.GetParam("Active"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.BindGrand(Active);
                    }
                    break;
                }
            // Shows or hides the model's shadow quad.
            case EEventName.EN_MOVIE_DYNAMICMODEL_SET_SHADOWQUAD:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    bool Active = System.Convert.ToBoolean(evt.GetParam("Active"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.SetShadowQuadState(Active);
                    }
                    break;
                }
            // Rotates a model by Value at Speed; both must convert to numbers.
            case EEventName.EN_MOVIE_DYNAMICMODEL_ROT:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    float Value = System.Convert.ToSingle(evt.GetParam("Value"));
                    float Speed = System.Convert.ToSingle(evt.GetParam("Speed"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.Rot(Value, Speed);
                    }
                    break;
                }
            // Type is an integer handed to the model unchanged; its meaning is defined by
            // SetAnimationUpdateType.
            case EEventName.EN_MOVIE_DYNAMICMODEL_ANIMATORUPDATEMODE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    int Type = System.Convert.ToInt32(evt.GetParam("Type"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.SetAnimationUpdateType(Type);
                    }
                    break;
                }
            // Sets the model's view state from a boolean parameter.
            case EEventName.EN_MOVIE_DYNAMICMODEL_VIEW_STATE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    bool State = System.Convert.ToBoolean(evt.GetParam("State"));

                    MovieDynamicModel dm = MovieDynamicModelManager.GetSingleton().GetDynamicModel(GUID);
                    {
                        dm.SetViewState(State);
                    }
                    break;
                }
            // All camera events, including field of view and clip planes, go to the movie camera
            // manager with their parameters unread.
            case EEventName.EN_MOVIE_CAMERA:
            case EEventName.EN_MOVIE_CAMERA_SHARK:
            case EEventName.EN_MOVIE_CAMERA_ROTATE:
            case EEventName.EN_MOVIE_CAMERA_FORCECUT:
            case EEventName.EN_MOVIE_CAMERA_PAUSE:
            case EEventName.EN_MOVIE_CAMERA_RESUME:
            case EEventName.EN_MOVIE_CAMERA_HELPMAXINFO:
            case EEventName.EN_MOVIE_CAMERA_FOV:
            case EEventName.EN_MOVIE_CAMERA_NEARCLIPPLANE:
            case EEventName.EN_MOVIE_CAMERA_FARCLIPPLANE:
                {
                    MovieCameraManager.GetSingleton().OnEvent(evt);
                    break;
                }
            // Plays scene audio by name; the volume defaults to 1 when absent.
            case EEventName.EN_MOVIE_AUDIO_SCENE:
                {
                        string AudioName = System.Convert.ToString(evt.GetParam("AudioName"));
                        float AudioVolume = evt.HasParam("AudioVolume") ? System.Convert.ToSingle(evt.GetParam("AudioVolume")) : 1.0f;

                        MovieAudioManager.GetSingleton().PlaySceneAudio(AudioName, AudioVolume);
                    break;
                }
            // Stops scene audio; no parameters are read.
            case EEventName.EN_MOVIE_AUDIO_SCENE_STOP:
                {
                    MovieAudioManager.GetSingleton().StopSceneAudio();
                    break;
                }
            // Plays positioned audio. Volume and Loop are required, while AttachCamera is optional
            // and false when absent.
            case EEventName.EN_MOVIE_AUDIO_3D:
                {
                    string AudioName = System.Convert.ToString(evt.GetParam("AudioName"));
                    Vector3 Position = ToVector3(System.Convert.ToString(evt.GetParam("Position")));
                    float Volume = System.Convert.ToSingle(evt.GetParam("Volume"));
                    bool Loop = System.Convert.ToBoolean(evt.GetParam("Loop"));
					bool AttachCamera = evt.HasParam("AttachCamera") ? System.Convert.ToBoolean(evt.GetParam("AttachCamera")) : false;

					MovieAudioManager.GetSingleton().Play3DAudio(AudioName, Position, Volume, Loop, AttachCamera);
                    break;
                }
            // Starts music with volume, loop and FocusScale, all of which are required.
            case EEventName.EN_MOVIE_AUDIO_New_Music:
                {
                    string AudioName = System.Convert.ToString(evt.GetParam("AudioName"));
                    float Volume = System.Convert.ToSingle(evt.GetParam("Volume"));
                    bool Loop = System.Convert.ToBoolean(evt.GetParam("Loop"));
                    float FocusScale = System.Convert.ToSingle(evt.GetParam("FocusScale"));

                    MovieAudioManager.GetSingleton().PlayMusic(AudioName, Volume, Loop, FocusScale);
                    break;
                }
            // Shows a UI by name through the movie UI manager.
            case EEventName.EN_MOVIE_UI:
                {
                    string UIName = System.Convert.ToString(evt.GetParam("UIName"));

                    MovieUIManager.GetSingleton().ShowUI(UIName);
                    break;
                }
            // These UI events are handed whole to CreateUI, which reads their parameters itself.
            case EEventName.EN_MOVIE_UI_DIANYINGXIEMU1:
            case EEventName.EN_MOVIE_UI_DIANYINGKAIMU1:
            case EEventName.EN_MOVIE_UI_TEXT:
            case EEventName.EN_MOVIE_UI_FULLSCREEN_TEX:
            case EEventName.EN_MOVIE_UI_CENTER_TEXT:
            case EEventName.EN_MOVIE_UI_CENTER_TEXT2:
            case EEventName.EN_MOVIE_UI_BOSS_DES:
                {
                    MovieUIManager.GetSingleton().CreateUI(evt);
                    break;
                }
            // Outside the editor, closing the movie UI stops the running script; in the editor
            // this event has no effect here.
            case EEventName.EN_MOVIE_UI_EVENT_CLOSE:
                {
                    if (!mIsEditor)
                    {
                        MovieScriptManager.GetSingleton().Stop();
                    }
                    break;
                }
            // Starts an interact chat by its integer ChatID. Unless PauseMovieTimeLine turns
            // pausing off, it also forwards the same event to the camera manager.
            case EEventName.EN_MOVIE_INTERACTCHAT:
                {
                    int ChatID = System.Convert.ToInt32(evt.GetParam("ChatID"));

                    // Defaults to true, and an empty string keeps that default. Any other text is
                    // parsed, and text that is not a boolean gives false.
                    bool PauseMovieTimeLine = true;
                    string PauseMovieTimeLineEnableStr = System.Convert.ToString(evt.GetParam("PauseMovieTimeLine"));
                    if (PauseMovieTimeLineEnableStr != "")
                    {
                        bool.TryParse(PauseMovieTimeLineEnableStr, out PauseMovieTimeLine);
                    }

                    MovieInteractChatManager.GetSingleton().PlayInteractChat(ChatID);

                    // The camera manager receives this event only when pausing is requested.
                    if (PauseMovieTimeLine)
                    {
                        MovieCameraManager.GetSingleton().OnEvent(evt);
                    }

                    // When the application is not in play mode, a MovieEditorMono object in the
                    // scene, if one is found, is asked to run ValidCheckInteractChatSystem.
                    if (!Application.isPlaying)
                    {
                        GameObject go = GameObject.Find("MovieEditorMono");
                        if (null != go)
                        {
                            go.SendMessage("ValidCheckInteractChatSystem");
                        }
                    }
                    break;
                }
            // Shows a book page, where LeftText is either a numeric id or literal text. For
            // example, 42 is looked up in Movie.txt through StrTable, while non-numeric text is
            // used as it is. Either result then passes through MovieTextFormatConvertToView.
            case EEventName.EN_MOVIE_BOOK:
                {
                    string LeftText = System.Convert.ToString(evt.GetParam("LeftText"));

                    // Uses the same pause parsing as the interact chat case: an empty value keeps
                    // true.
                    bool PauseMovieTimeLine = true;
                    string PauseMovieTimeLineEnableStr = System.Convert.ToString(evt.GetParam("PauseMovieTimeLine"));
                    if (PauseMovieTimeLineEnableStr != "")
                    {
                        bool.TryParse(PauseMovieTimeLineEnableStr, out PauseMovieTimeLine);
                    }

                    string LeftTextConv = "";
                    uint TextID = 0;
                    if (uint.TryParse(LeftText, out TextID))
                    {
                        LeftTextConv = MovieTextFormatConvertToView(StrTable.getStr(TextID, "Movie.txt"));
                    }
                    else
                    {
                        LeftTextConv = MovieTextFormatConvertToView(LeftText);
                    }


                    // Here the pause flag goes to the chat manager rather than to the camera
                    // manager.
                    MovieInteractChatManager.GetSingleton().Book(LeftTextConv, PauseMovieTimeLine);
                    break;
                }
            // Chat completion is forwarded to the camera manager, the same manager that received
            // the pausing chat event.
            case EEventName.EN_INTERACT_CHAT_FINISH:
                {
                    MovieCameraManager.GetSingleton().OnEvent(evt);
                    break;
                }
            // Spawns a scene effect at Position with Rotation, both read as three comma-separated
            // numbers.
            case EEventName.EN_MOVIE_SCENEEFFECT:
                {
                    string ResourceName = System.Convert.ToString(evt.GetParam("ResourceName"));
                    Vector3 Position = ToVector3(System.Convert.ToString(evt.GetParam("Position")));
                    Vector3 Rotation = ToVector3(System.Convert.ToString(evt.GetParam("Rotation")));

                    MovieSceneEffectManager.GetSingleton().CreateSceneEffect(ResourceName, Position, Rotation);
                    break;
                }
            // Sky box, environment node, fog, directional light, shadow distance, ambient source
            // and scene effect events go whole to the scene effect manager.
            case EEventName.EN_OPEN_SKYBOX:
            case EEventName.EN_CLOSE_SKYBOX:
            case EEventName.EN_INVALID_ENVIROMENTNODE:
            case EEventName.EN_MOVIE_ANI_FOG:
            case EEventName.EN_MOVIE_ANI_DIRLIGHT:
            case EEventName.EN_MOVIE_SHADOW_DIS:
            case EEventName.EN_MOVIE_AMBIENTSOURCE:
            case EEventName.EN_MOVIE_SCENE_EFFECT:
                {
                    MovieSceneEffectManager.GetSingleton().OnEvent(evt);
                    break;
                }
            // Returns every movie subsystem to its starting state without ending playback. Each
            // manager resets, chat is stopped before its own reset, and camera shake is stopped on
            // the shared CameraManager.
            case EEventName.EN_MOVIE_RESET:
                {
                    MovieDynamicModelManager.GetSingleton().Reset();
                    MovieCameraManager.GetSingleton().Reset();
                    MovieAudioManager.GetSingleton().Reset();
                    MovieUIManager.GetSingleton().Reset();
                    MovieInteractChatManager.GetSingleton().StopInteractChat();
                    MovieSceneEffectManager.GetSingleton().Reset();
                    CameraManager.GetSingleton().StopShark();
                    MovieRTDynamicModelManager.GetSingleton().Reset();
                    MovieInteractChatManager.GetSingleton().Reset();
                    MovieCommonManager.GetSingleton().Reset();
                    break;
                }
            // Creates a model rendered to a texture, with a render size, texture width and height,
            // and a screen position.
            case EEventName.EN_MOVIE_RTDYNAMICMODEL_CREATE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string ResourceName = System.Convert.ToString(evt.GetParam("ResourceName"));
                    int RTSize = System.Convert.ToInt32(evt.GetParam("RTSize"));
                    int TextureWidth = System.Convert.ToInt32(evt.GetParam("TextureWidth"));
                    int TextureHeight = System.Convert.ToInt32(evt.GetParam("TextureHeight"));
                    float PosX = System.Convert.ToSingle(evt.GetParam("PosX"));
                    float PosY = System.Convert.ToSingle(evt.GetParam("PosY"));
                    // The skill name is read from the ComeSkill parameter, not from SkillName.
                    string SkillName = System.Convert.ToString(evt.GetParam("ComeSkill"));

                    MovieRTDynamicModelManager.GetSingleton().Create(GUID, ResourceName, RTSize, TextureWidth, TextureHeight, PosX, PosY, SkillName);
                    break;
                }
            // Plays a skill on a render-texture model; the GUID lookup is left to that manager.
            case EEventName.EN_MOVIE_RTDYNAMICMODEL_PLAYSKILL:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));
                    string SkillName = System.Convert.ToString(evt.GetParam("SkillName"));

                    MovieRTDynamicModelManager.GetSingleton().PlaySkill(GUID, SkillName);
                    break;
                }
            // Deletes a render-texture model by GUID.
            case EEventName.EN_MOVIE_RTDYNAMICMODEL_DELETE:
                {
                    string GUID = System.Convert.ToString(evt.GetParam("GUID"));

                    MovieRTDynamicModelManager.GetSingleton().Delete(GUID);
                    break;
                }
			// Outside the editor, marks the current playback in mInValidSomeResume until PostPlay
			// clears it.
			case EEventName.EN_MOVIE_INVALID_RESUME:
				{
                    if (!mIsEditor)
                    {
                        mInValidSomeResume = true;
                    }
					break;
				}
			// The cases from here to the end of this switch match their names and do nothing in
			// this method.
			case EEventName.EN_MOVIE_COMMON_DYNAMCIWALL_HIDE:
				{
					break;
				}
			case EEventName.EN_MOVIE_COMMON_FOG_HIDE:
				{
					break;
				}
			case EEventName.EN_MOVIE_COMMON_RESUME_TIMELINE:
				{
					break;
				}
			case EEventName.EN_MOVIE_GAMEMODELVIEW_STATE:
				{
					break;
				}
			case EEventName.EN_MOVIE_SkillEND_CMD:
				{
					break;
				}
			case EEventName.EN_MOVIE_DELETE_EVENT:
				{
					break;
				}
			case EEventName.EN_MOVIE_AUDIO_KEEP_GAME_BACKGROUND:
				{
					break;
				}
			case EEventName.EN_MOVIE_GAMEUIVIEW_STATE:
				{
					break;
				}
			case EEventName.EN_MOVIE_SCENEEFFECT_ANIMATOR:
				{
					break;
				}
			case EEventName.EN_MOVIE_STOP_SWITCH:
				{
					break;
				}
			case EEventName.EN_MOVIE_RESUMSE_SWITCH:
				{
					break;
				}
			case EEventName.EN_MOVIE_STOP_BLINK:
				{
					break;
				}
			case EEventName.EN_MOVIE_RESUMSE_BLINK:
				{
					break;
				}
			case EEventName.EN_MOVIE_STOP_MJ:
				{
					break;
				}
			case EEventName.EN_MOVIE_RESUMSE_MJ:
				{
					break;
				}
			case EEventName.EN_MOVIE_KICKSENCE_BLINK:
				{
					break;
				}
			case EEventName.EN_MOVIE_BLINK_SPECIAL_POS:
				{
					break;
				}
			case EEventName.EN_MOVIE_BLINK:
				{
					break;
				}
			case EEventName.EN_MOVIE_BLINK_SELF:
				{
					break;
				}
			case EEventName.EN_MOVIE_SHOW_MATCHPLAYER_FEI:
				{
					break;
				}
			case EEventName.EN_MOVIE_PVE_EXIT_UIANI:
				{
					break;
				}
			}

			// Runs for every event after the first switch, and only the scene trigger name matches
			// here.
			switch(evt.GetName())
			{
                case EEventName.EN_SCENE_JIGUAN_TRIGGER:
                    {
                        // The Name parameter is a scene object name. Nothing happens when no such
                        // object exists or when it has no EnviromentTrigger.
                        GameObject trigger = GameObject.Find(Convert.ToString(evt.GetParam("Name")));
                        if (null != trigger)
                        {
                            EnviromentTrigger et = trigger.GetComponent<EnviromentTrigger>();
                            if (null != et)
                            {
                                et.ForceTrigger(false);
                            }
                        }
                        break;
                    }
			}

			// Returns false for every event, whether or not it was handled.
			return false;
		}

		/// <summary>
		/// Parses x,y,z into a Vector3; for example, 1.5,0,-2 gives (1.5, 0, -2). Convert.ToSingle
		/// uses the current culture and throws on text that is not a number. Fewer than three parts
		/// throws an index error, and any parts after the third are ignored.
		/// </summary>
		public Vector3 ToVector3(string value)
		{
			Vector3 v = new Vector3();
			char[] separator = new char[]{','};
			string[] vs = value.Split(separator);

			v.x = System.Convert.ToSingle(vs[0]);
			v.y = System.Convert.ToSingle(vs[1]);
			v.z = System.Convert.ToSingle(vs[2]);

			return v;
		}
		/// <summary>
		/// Works like ToVector3 with a fourth component, so it needs at least four comma-separated
		/// numbers, as in the colour list 255,255,255,128.
		/// </summary>
		public Vector4 ToVector4(string value)
		{
			Vector4 v = new Vector4();
			char[] separator = new char[]{','};
			string[] vs = value.Split(separator);
			
			v.x = System.Convert.ToSingle(vs[0]);
			v.y = System.Convert.ToSingle(vs[1]);
			v.z = System.Convert.ToSingle(vs[2]);
			v.w = System.Convert.ToSingle(vs[3]);
			
			return v;
		}
        /// <summary>
        /// Turns saved movie text into display text. The XML character references for carriage
        /// return and line feed, and the escaped sequences backslash-r, backslash-n and
        /// backslash-t, become real control characters. Backslash-b becomes a fixed markup string.
        /// For example, stored text A backslash-n B is shown on two lines.
        /// </summary>
        public static string MovieTextFormatConvertToView(string value)
        {
            return value.Replace("&#xD;", "\r").Replace("\\r", "\r").Replace("&#xA;", "\n").Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\b","[00000000]A[-]");
        }

        /// <summary>
        /// Performs the same conversion as MovieTextFormatConvertToView, except that backslash-t
        /// becomes four spaces instead of a tab character.
        /// </summary>
        public static string MovieTextFormatConvertToViewForWJ(string value)
        {
            return value.Replace("&#xD;", "\r").Replace("\\r", "\r").Replace("&#xA;", "\n").Replace("\\n", "\n").Replace("\\t", "    ").Replace("\\b", "[00000000]A[-]");
        }

        /// <summary>
        /// Reverses the display conversion for carriage return, line feed and tab only, turning
        /// each into its backslash escape so the text stays on one line when saved. Entities and
        /// the backslash-b markup are not restored. For example, a real newline becomes a backslash
        /// followed by n, which MovieTextFormatConvertToView turns back into a newline.
        /// </summary>
        public static string MovieTextFormatConvertToSave(string value)
        {
            return value.Replace("\r", "\\r").Replace("\n", "\\n").Replace("\t", "\\t");
        }
	}
}
