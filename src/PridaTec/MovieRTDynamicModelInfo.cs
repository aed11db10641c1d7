/*
 * Holds one render-texture model shown during a movie: the UI model that renders it and the 2D
 * panel whose first child texture displays it. When a skill name is set, Update re-enables that
 * texture on its second call and clears the name. Destory tears down both halves.
 */
using UnityEngine;
namespace PridaTec
{
	//---------------------------------------------------------------------
	// 【202001031022_10】播放视频的RT活动模型功能(CGIPlayer)
	public class MovieRTDynamicModelInfo
	{
	    public UIModel mUIModel = null;
	    public UI2DBase mUI2DBase = null;
	    public string mGuid = "";
	    public string mComeSkill = "";
	    /// <summary>
	    /// Counts Update calls while a skill name is pending; starts at 1, so the texture reappears
	    /// on the second call.
	    /// </summary>
	    private int mComeOperHelper = 1;
	    public void Update()
	    {
		if ("" != mComeSkill)
		{
			if (mComeOperHelper > 1)
			{
				mUI2DBase.GameObject.transform.GetChild(0).gameObject.GetComponent<UITexture>().enabled = true;
				mComeSkill = "";
				mComeOperHelper = 1;
			}
			else
			{	
				mComeOperHelper++;
			}
		}
	    }
	    public void Destory()
	    {
		mUI2DBase.Hide();
		Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
		mUI2DBase = null;

		Singleton<UIModelManager>.GetSingleton().RemoveUIRender(mUIModel);

	    }
	}
}
