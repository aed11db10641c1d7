/*
 * Keeps every movie model by GUID and fans the movie's calls out to them: Init creates the table
 * and subscribes to the skill-end event, Update steps each model, and Clear deletes them all. In
 * editor mode, creating an existing GUID moves that model; at runtime a duplicate GUID is only
 * logged. A skill-end event goes to the model whose FxDynamicModel matches the event's
 * dynamicModel. The dictionary is null before Init and after UnInit.
 */
using UnityEngine;
using System.Collections.Generic;


namespace PridaTec
{
	public class MovieDynamicModelManager : Singleton<MovieDynamicModelManager> 
	{
		/// <summary>
		/// Keyed by the GUID the movie gives each model.
		/// </summary>
		Dictionary<string, MovieDynamicModel> mAllMovieDynamicModels;
		
		private	EventReceiver			mEventReceiver;
		
		public void Init()
		{
			mAllMovieDynamicModels = new Dictionary<string, MovieDynamicModel>();
			
			// OnEvent receives the registered skill-end event.
			mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
			mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
		}

		public void UnInit()
		{
			mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
			mEventReceiver = null;

			Clear();
			mAllMovieDynamicModels = null;
		}

		public void PrePlay()
		{

		}

		/// <summary>
		/// Deletes all models, then runs one FxDyanmcModelManager update with zero delta so pending
		/// actions take effect at once.
		/// </summary>
		public void PostPlay()
		{
			Clear();
			//提前调用帧更新 提前将动作执行掉
			FxDyanmcModelManager.Instance().Update(0f);
		}

		public void Clear()
		{
			// Each model is deleted without effects, then the table is emptied.
			foreach (var DM in mAllMovieDynamicModels)
			{
				DM.Value.Delete(false);
			}

			mAllMovieDynamicModels.Clear();
		}

		public void Update(float fDeltaTime)
		{
			foreach (var DM in mAllMovieDynamicModels)
			{
				DM.Value.Update(fDeltaTime);
			}
		}

		/// <summary>
		/// Same GUID handling as CreateDynamicModel, but the new model starts in clip playback.
		/// </summary>
		public void CreateDynamicModelWhitClip(string GUID, string ResourceName, Vector3 Position, float Yaw, Vector3 Scale, string actionName, bool BackToIdleAfterAction, bool IdeaIsSkillAfterAction, string allClipBeginTime, string allClipEndTime, float actionLength)
		{
			if (MovieManager.mIsEditor)
			{
				if (mAllMovieDynamicModels.ContainsKey(GUID))
				{
					mAllMovieDynamicModels[GUID].SetAttritube(Position, Yaw, Scale);
				}
				else
				{
					MovieDynamicModel obj = new MovieDynamicModel();
					obj.CreateWhitActionClip(GUID, ResourceName, Position, Yaw, Scale, actionName, BackToIdleAfterAction, IdeaIsSkillAfterAction, allClipBeginTime, allClipEndTime, actionLength);
					mAllMovieDynamicModels.Add(GUID, obj);
				}
			}
			else
			{
				if (mAllMovieDynamicModels.ContainsKey(GUID))
				{
					Debug.Log("MovieDynamicModel already exist!!! And The Model GUID Is : " + GUID);
				}
				else
				{
					MovieDynamicModel obj = new MovieDynamicModel();
					obj.CreateWhitActionClip(GUID, ResourceName, Position, Yaw, Scale, actionName, BackToIdleAfterAction, IdeaIsSkillAfterAction, allClipBeginTime, allClipEndTime, actionLength);
					mAllMovieDynamicModels.Add(GUID, obj);
				}
			}
		}

		public void CreateDynamicModel(string GUID, string ResourceName, Vector3 Position, float Yaw, Vector3 Scale, string action, bool isSkill, bool backToIdle)
		{
			if (MovieManager.mIsEditor)
			{
				if (mAllMovieDynamicModels.ContainsKey(GUID))
				{
					mAllMovieDynamicModels[GUID].SetAttritube(Position, Yaw, Scale);
				}
				else
				{
					MovieDynamicModel obj = new MovieDynamicModel();
					obj.Create(GUID, ResourceName, Position, Yaw, Scale, action, isSkill, backToIdle);
					mAllMovieDynamicModels.Add(GUID, obj);
				}
			}
			else
			{
				if (mAllMovieDynamicModels.ContainsKey(GUID))
				{
					Debug.Log("MovieDynamicModel already exist!!! And The Model GUID Is : " + GUID);
				}
				else
				{
					MovieDynamicModel obj = new MovieDynamicModel();
					obj.Create(GUID, ResourceName, Position, Yaw, Scale, action, isSkill, backToIdle);
					mAllMovieDynamicModels.Add(GUID, obj);
				}
			}
		}

		public MovieDynamicModel GetDynamicModel(string GUID)
		{
			if (!mAllMovieDynamicModels.ContainsKey(GUID))
			{
				Debug.Log("Can Not Find MovieDynamicModel,And The Model GUID Is : " + GUID);
			}

			return mAllMovieDynamicModels[GUID];
		}

		public void DeleteDynamicModel(string GUID, bool hasEffect)
		{
			if (!mAllMovieDynamicModels.ContainsKey(GUID))
			{
				Debug.Log("Can Not Find MovieDynamicModel,And The Model GUID Is : " + GUID);
			}

			mAllMovieDynamicModels[GUID].Delete(hasEffect);
			mAllMovieDynamicModels.Remove(GUID);
		}

		bool OnEvent(Event evt)
		{
			var name = evt.GetName();

			if (EEventName.EN_MOVIE_SkillEND_CMD == name)
			{
				string skillName = System.Convert.ToString(evt.GetParam("SkillName"));

				foreach (var DM in mAllMovieDynamicModels)
				{
					MovieDynamicModel obj = DM.Value;
					// Reference comparison against the event's parameter; only the first matching
					// model receives SkillEnd.
					if ((object)obj.mFxDynamicModel == evt.GetParam("dynamicModel"))
					{
						obj.SkillEnd(skillName);
						break;
					}
				}
			}

			// Returns true for every event.
			return true;
		}

		public void Reset()
		{
			Clear();
		}
	}
}
