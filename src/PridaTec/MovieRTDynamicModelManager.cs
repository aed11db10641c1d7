/*
 * Keeps the movie's render-texture models keyed by guid and drives them as a group. Create builds
 * the model and its panel, places and sizes the texture, and optionally starts a skill with the
 * texture hidden. Update forwards to every entry so pending textures reappear. Delete removes one
 * entry, and Reset, also run by PostPlay, destroys every entry.
 */
using System.Collections.Generic;
namespace PridaTec
{

	//这个和UI3DModel的区别在于不需要太多性能消耗的绘制
	public class MovieRTDynamicModelManager : Singleton<MovieRTDynamicModelManager>
	{
	    Dictionary<string, MovieRTDynamicModelInfo> mAllRTDynamicModels = new Dictionary<string, MovieRTDynamicModelInfo>();
	    public void PrePlay()
	    {

	    }
	    public void PostPlay()
	    {
		Reset();
	    }

	    public void Update()
	    {
		foreach (KeyValuePair<string, MovieRTDynamicModelInfo> m in mAllRTDynamicModels)
		{
		    m.Value.Update();
		}
	    }
	    public void Create(string guid, string prefabName,int rtSize, int uiWidth,int uiHeight,float x,float y, string comeSkill)
	    {
		MovieRTDynamicModelInfo info = new MovieRTDynamicModelInfo();
		info.mGuid = guid;
		info.mUIModel = Singleton<UIModelManager>.GetSingleton().CreateUIModel(prefabName,null, rtSize,0.0f, true);
		info.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("Movie_RTUI", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
		info.mComeSkill = comeSkill;
		// The panel's first child must carry a UITexture; it displays the model's render texture
		// at uiWidth by uiHeight.
		UITexture tex = info.mUI2DBase.GameObject.transform.GetChild(0).gameObject.GetComponent<UITexture>();
		tex.mainTexture = info.mUIModel.renderTexture;
		tex.width = uiWidth;
		tex.height = uiHeight;   
		info.mUI2DBase.GameObject.transform.GetChild(0).gameObject.transform.localPosition = new UnityEngine.Vector3(x,y,0);
		// Dictionary.Add throws on a guid already present, so a guid must be deleted or reset
		// before it is created again.
		mAllRTDynamicModels.Add(guid, info);
		info.mUI2DBase.Show("");
		if ("" != info.mComeSkill)
		{
			PlaySkill(info.mGuid, info.mComeSkill);
			// Stays hidden until the entry's Update enables it two calls later, so the skill's
			// first frame is not seen.
			tex.enabled = false;
		}
	    }
	    public void PlaySkill(string guid, string skillName)
	    {
		if (mAllRTDynamicModels.ContainsKey(guid))
		{
		    // Stops whatever skill is running before the new one starts; unknown guids are
		    // ignored.
		    mAllRTDynamicModels[guid].mUIModel.mDynamicModel.BreakCurSkillForMovie();
		    mAllRTDynamicModels[guid].mUIModel.PlaySkill(skillName);
		}
	    }
	    public void Delete(string guid)
	    {
		if (mAllRTDynamicModels.ContainsKey(guid))
		{
		    mAllRTDynamicModels[guid].Destory();
		    mAllRTDynamicModels.Remove(guid);
		}
	    }
	    public void Reset()
	    {
		foreach (KeyValuePair<string, MovieRTDynamicModelInfo> m in mAllRTDynamicModels)
		{
		    m.Value.Destory();
		}
		// Cleared only after the loop, because removing entries while enumerating the dictionary
		// would throw.
		mAllRTDynamicModels.Clear();
	    }
	}
}
