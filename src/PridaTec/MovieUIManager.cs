/*
 * Builds and tears down the 2D UI shown during a movie. ShowUI and CreateUI create prefabs through
 * UIManager, configure them from event parameters and record each one in mAllUI2DBase; full-screen
 * textures are also recorded by name. In the editor, timed elements get a countdown that Update
 * uses to destroy them after that many real seconds. PostPlay calls Reset, which hides and
 * destroys every recorded element, unloads the recorded textures and sends an event to close the
 * boss description.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// UI管理
    /// </summary>
	public class MovieUIManager:Singleton<MovieUIManager>
	{
        /// <summary>
        /// 所有2DUI的管理
        /// </summary>
        List<UI2DBase> mAllUI2DBase = new List<UI2DBase>();
        /// <summary>
        /// 所有的2DUITexture管理
        /// </summary>
        List<string> mAllTexture = new List<string>();

        /// <summary>
        /// Child paths looked up under created prefabs: the button that gets the click handler in
        /// the tiaoguojuqing UI, and the sprite whose TweenAlpha duration is set for the
        /// DianYingKaiMu1 and DianYingXieMu1 UIs.
        /// </summary>
        private string mTiaoGuoJuQingCloseButton = "XianShi_5_20/AlphaTween/TiaoGuoJuQing";
        private string mDianYingKaiMu1AlphaSprite = "XianShi_3_20/Sprite";
        private string mDianYingXieMu1AlphaSprite = "XianShi_3_20/Sprite";


        /// <summary>
        /// UI生命管理器
        /// </summary>
        private Dictionary<UI2DBase, FloatHelper> mAllUILifeHelper = new Dictionary<UI2DBase, FloatHelper>();

        public MovieUIManager()
		{
		}

        /// <summary>
        /// Needs no setup, because all state is built by ShowUI and CreateUI.
        /// </summary>
        public void PrePlay()
        {
        }

        public void PostPlay()
        {
            Reset();
        }

        /// <summary>
        /// Creates the named movie UI and shows it. The name is compared case-insensitively with
        /// tiaoguojuqing; that UI gets depth level 2000 and a click handler on the button at
        /// mTiaoGuoJuQingCloseButton that posts EN_MOVIE_UI_EVENT_CLOSE. Any other name gets level
        /// 1000 and no handler.
        /// </summary>
        public void ShowUI(string resourceName)
        {
            UI2DBase tmpUI2DBase = null;
            if ("tiaoguojuqing" == resourceName.ToLower())
            {
                tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie(resourceName, UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                UIEventListener.Get(tmpUI2DBase.GameObject.transform.FindChild(mTiaoGuoJuQingCloseButton).gameObject).onClick += (GameObject button) =>
                {
                    Event retEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_UI_EVENT_CLOSE);
                    Singleton<EventManager>.GetSingleton().PostEvent(retEvt);
                };
            }
            else
            {

                tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie(resourceName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                
            }

			tmpUI2DBase.Show ();
			mAllUI2DBase.Add (tmpUI2DBase);
        }

        /// <summary>
        /// Dispatches on the event name. Each handled case reads its settings from the event's
        /// parameters, creates a prefab through UIManager, shows it and records it so Reset can
        /// destroy it. Events not listed return without effect.
        /// </summary>
        public void CreateUI(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch(eventName)
            {

                case EEventName.EN_MOVIE_UI_DIANYINGKAIMU1:
                    {
                        // Time becomes the duration of the TweenAlpha on the sprite at
                        // mDianYingKaiMu1AlphaSprite, so the fade lasts that many seconds. No
                        // editor countdown is registered for this UI.
                        float fTime = Convert.ToSingle(evt.GetParam("Time"));
						UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("DianYingKaiMu1", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                        UITweener tmpTweenAlpha = tmpUI2DBase.GameObject.transform.FindChild(mDianYingKaiMu1AlphaSprite).gameObject.GetComponent<TweenAlpha>();
                        tmpTweenAlpha.duration = fTime;


						tmpUI2DBase.Show ();
						mAllUI2DBase.Add (tmpUI2DBase);
						}
                        break;
                case EEventName.EN_MOVIE_UI_DIANYINGXIEMU1:
                        {
                        // Same as the previous case, but with the DianYingXieMu1 prefab and
                        // mDianYingXieMu1AlphaSprite.
                        float fTime = Convert.ToSingle(evt.GetParam("Time"));
						UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("DianYingXieMu1", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                        

						UITweener tmpTweenAlpha = tmpUI2DBase.GameObject.transform.FindChild(mDianYingXieMu1AlphaSprite).gameObject.GetComponent<TweenAlpha>();
                        tmpTweenAlpha.duration = fTime;

						tmpUI2DBase.Show ();
						mAllUI2DBase.Add (tmpUI2DBase);
						}
                        break;
                case EEventName.EN_MOVIE_UI_TEXT:
                        {
                        string movieText ="";
                        uint nIndex = 0;
                        // A Text value that parses as an unsigned integer is an index into the
                        // Movie.txt string table; anything else is used as literal text. Either
                        // result is passed through MovieTextFormatConvertToView.
                        if (uint.TryParse(Convert.ToString(evt.GetParam("Text")), out nIndex))
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(StrTable.getStr(nIndex, "Movie.txt"));
                        }
                        else
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(Convert.ToString(evt.GetParam("Text")));
                        }
                        
						float posLeft = Convert.ToSingle(evt.GetParam("PosLeft"));
						float posTop = Convert.ToSingle(evt.GetParam("PosTop"));
						float width = Convert.ToSingle(evt.GetParam("Width"));
						int fontSize = Convert.ToInt32(evt.GetParam("FontSize"));
                        bool isNeedTyper = Convert.ToBoolean(evt.GetParam("NeedTyper"));
                        int typerSpeed = Convert.ToInt32(evt.GetParam("TyperSpeed"));
						float fTime = Convert.ToSingle(evt.GetParam("Time"));

						int spacingX = 0;
						int spacingY = 0;
                        // TryParse leaves the spacing at 0 when the value does not parse as an
                        // integer.
                        int.TryParse(Convert.ToString(evt.GetParam("SpacingX")),out spacingX);
                        int.TryParse(Convert.ToString(evt.GetParam("SpacingY")),out spacingY);

                        // Outline is on when the event has no OutLine parameter. A value that is
                        // present but does not parse as a boolean turns it off, because
                        // bool.TryParse sets false on failure.
                        bool outLine = true;
                        if (evt.HasParam("OutLine"))
                        {
                            bool.TryParse(Convert.ToString(evt.GetParam("OutLine")), out outLine);
                        }
						
						UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton ().Create2DUI_Movie ("MovieText", UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                        // DingWei is the child that gets moved, while the label and typewriter are
                        // found anywhere under the prefab with GetComponentInChildren.
                        GameObject tmpGameObject = tmpUI2DBase.GameObject.transform.FindChild("DingWei").gameObject;

                        UILabel tmpUILabel = tmpUI2DBase.GameObject.GetComponentInChildren<UILabel>();
						TypewriterEffect tmpTypewriterEffect = tmpUI2DBase.GameObject.GetComponentInChildren<TypewriterEffect>();

						// Width is a fraction of the screen width in UI units, computed as
						// ManualHeight times the aspect ratio times the fraction. For example,
						// ManualHeight 720 on a 1920x1080 screen gives 1280 units, and Width 0.5
						// gives a label 640 units wide.
						float rate = (float)Screen.width / (float)Screen.height;
						tmpUILabel.width = (int)(ScreenAdapterSystem.ManualHeight * rate * width);


						tmpUILabel.text = movieText;
                        tmpUILabel.fontSize = fontSize;
                        tmpUILabel.effectStyle = outLine ? UILabel.Effect.Outline : UILabel.Effect.None;
                        tmpUILabel.spacingX = spacingX;
                        tmpUILabel.spacingY = spacingY;
                        tmpTypewriterEffect.enabled = isNeedTyper;
						tmpTypewriterEffect.charsPerSecond = typerSpeed;

						// PosLeft and PosTop are fractions measured from the top-left corner,
						// turned into a local position around the screen centre. With the 1280 by
						// 720 example, PosLeft 0.25 gives x = 320 - 640 = -320, and PosTop 0.1
						// gives y = -72 + 360 = 288.
						float standWidth = ScreenAdapterSystem.ManualHeight * rate;

						tmpGameObject.transform.localPosition = new Vector3 (standWidth * posLeft - standWidth / 2.0f,
																			-ScreenAdapterSystem.ManualHeight * posTop + ScreenAdapterSystem.ManualHeight / 2.0f,
																			0);

                        // Time goes to the first DelayTime entry of the prefab's
                        // ActiveOtherGameObject. The typewriter is then restarted so the new text
                        // is revealed from its first character.
                        tmpUI2DBase.GameObject.GetComponent<ActiveOtherGameObject>().DelayTime[0] = fTime;
						tmpUI2DBase.GameObject.GetComponentInChildren<TypewriterEffect>().ResetToBeginning();

						tmpUI2DBase.Show ();
						mAllUI2DBase.Add (tmpUI2DBase);

                        // A countdown of Time seconds is registered only in the editor; when it
                        // runs out, Update hides and destroys the label.
                        if (MovieManager.mIsEditor)
                        {
                            mAllUILifeHelper[tmpUI2DBase] = new FloatHelper(fTime);
                        }
						}
                        break;
                case EEventName.EN_MOVIE_UI_FULLSCREEN_TEX:
                        {
                        string texName = Convert.ToString(evt.GetParam("TextureName"));
                        // OpenGradualTime and CloseGradualTime are fade durations in seconds, and
                        // Time is how long the picture is held before the fade-out begins.
                        float fOpenGradualTime = Convert.ToSingle(evt.GetParam("OpenGradualTime"));
                        float fCloseGradualTime = Convert.ToSingle(evt.GetParam("CloseGradualTime"));
						float fTime = Convert.ToSingle(evt.GetParam("Time"));

						UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton ().Create2DUI_Movie ("MovieFullScreenTex", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
						UITexture tmpUITexture = tmpUI2DBase.GameObject.GetComponentInChildren<UITexture> ();
						// The texture is loaded synchronously, and its name is recorded so Reset
						// can unload it.
						tmpUITexture.mainTexture = ResourceControl.ResourceManager.loadImmediate (texName,typeof(Texture2D),ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as Texture2D;

						mAllTexture.Add (texName);
						// The order of the TweenAlpha components found in the children matters:
						// the first fades in and the second fades out. An OpenGradualTime of 0
						// disables the fade-in and sets the texture colour to white at once;
						// otherwise the fade-in lasts OpenGradualTime seconds.
						TweenAlpha[] tmpTweenAlpha = tmpUI2DBase.GameObject.GetComponentsInChildren<TweenAlpha> ();
						if (0 == fOpenGradualTime) {
							tmpTweenAlpha [0].enabled = false;
							tmpUITexture.color = Color.white;
						} else {
							tmpTweenAlpha [0].duration = fOpenGradualTime;
						}

						// The fade-out starts after Time seconds and lasts CloseGradualTime, so
						// the editor countdown covers both. For example, Time 3 and
						// CloseGradualTime 1 destroy the UI after 4 seconds.
						tmpTweenAlpha [1].delay = fTime;
						tmpTweenAlpha [1].duration = fCloseGradualTime;


						tmpUI2DBase.Show ();
						mAllUI2DBase.Add (tmpUI2DBase);


                        if (MovieManager.mIsEditor)
                        {
                            mAllUILifeHelper[tmpUI2DBase] = new FloatHelper(fCloseGradualTime + fTime);
                        }
						}
                        break;
                case EEventName.EN_MOVIE_UI_CENTER_TEXT:
                        {
                        float fPosX = Convert.ToSingle(evt.GetParam("PosX"));
                        float fPosY = Convert.ToSingle(evt.GetParam("PosY"));
                        float fPosZ = Convert.ToSingle(evt.GetParam("PosZ"));
                        int fontSize = Convert.ToInt32(evt.GetParam("FontSize"));

                        string movieText = "";
                        uint nIndex = 0;
                        if (uint.TryParse(Convert.ToString(evt.GetParam("Text")), out nIndex))
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(StrTable.getStr(nIndex, "Movie.txt"));
                        }
                        else
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(Convert.ToString(evt.GetParam("Text")));
                        }

                        int spacingX = Convert.ToInt32(evt.GetParam("SpacingX"));
                        int spacingY = Convert.ToInt32(evt.GetParam("SpacingY"));
                        int pivotLeft = Convert.ToInt32(evt.GetParam("PivotLeft"));
                        int pivotRight = Convert.ToInt32(evt.GetParam("PivotRight"));
                        int width = Convert.ToInt32(evt.GetParam("Width"));
                        int height = Convert.ToInt32(evt.GetParam("Height"));

                        bool isNeedTyper = Convert.ToBoolean(evt.GetParam("NeedTyper"));
                        int typerSpeed = Convert.ToInt32(evt.GetParam("TyperSpeed"));

                        float fTime = Convert.ToSingle(evt.GetParam("Time"));

                        UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("Movie_Center_Text", UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                        tmpUI2DBase.GameObject.GetComponent<ActiveOtherGameObject>().DelayTime[0] = fTime;

                        // The label is taken from the prefab's first child by position, not by
                        // name.
                        GameObject tmpGameObject = tmpUI2DBase.GameObject.transform.GetChild(0).gameObject;
                        UILabel tmpUILabel = tmpGameObject.GetComponent<UILabel>();
                        // PivotLeft picks the horizontal alignment (1 left, 2 centre, 3 right) and
                        // PivotRight the vertical one (1 top, 2 middle, 3 bottom), so PivotLeft 3
                        // with PivotRight 1 gives TopRight. Any other value leaves the prefab's
                        // pivot unchanged.
                        if (1 == pivotLeft)
                        {
                            //左边对齐
                            if (1 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.TopLeft;
                            }
                            else if (2 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.Left;
                            }
                            else if (3 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.BottomLeft;
                            }
                        }
                        else if (2 == pivotLeft)
                        {
                            //中间对齐
                            if (1 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.Top;
                            }
                            else if (2 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.Center;
                            }
                            else if (3 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.Bottom;
                            }
                        }
                        else if (3 == pivotLeft)
                        {
                            //右对齐 
                            if (1 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.TopRight;
                            }
                            else if (2 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.Right;
                            }
                            else if (3 == pivotRight)
                            {
                                tmpUILabel.pivot = UIWidget.Pivot.BottomRight;
                            }
                        }

                        // Unlike EN_MOVIE_UI_TEXT, position, width and height are applied as given
                        // in UI units rather than as screen fractions.
                        tmpGameObject.transform.localPosition = new Vector3(fPosX, fPosY, fPosZ);
                        tmpUILabel.fontSize = fontSize;
                        tmpUILabel.text = movieText;
                        tmpUILabel.spacingX = spacingX;
                        tmpUILabel.spacingY = spacingY;
                        tmpUILabel.width = width;
                        tmpUILabel.height = height;

                        TypewriterEffect tmpTypewriterEffect = tmpUI2DBase.GameObject.GetComponentInChildren<TypewriterEffect>();
                        tmpTypewriterEffect.enabled = isNeedTyper;
                        tmpTypewriterEffect.charsPerSecond = typerSpeed;
                        tmpTypewriterEffect.ResetToBeginning();





                        tmpUI2DBase.Show();
                        mAllUI2DBase.Add(tmpUI2DBase);

                        if (MovieManager.mIsEditor)
                        {
                            mAllUILifeHelper[tmpUI2DBase] = new FloatHelper(fTime);
                        }
                        }
                        break;
                case EEventName.EN_MOVIE_UI_CENTER_TEXT2:
                        {

                        // PosY is read as an integer because it serves both as the label's y
                        // position and as an offset added to its top anchor.
                        int fPosY = Convert.ToInt32(evt.GetParam("PosY"));                      
                        int fontSize = Convert.ToInt32(evt.GetParam("FontSize"));

                        string movieText = "";
                        uint nIndex = 0;
                        if (uint.TryParse(Convert.ToString(evt.GetParam("Text")), out nIndex))
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(StrTable.getStr(nIndex, "Movie.txt"));
                        }
                        else
                        {
                            movieText = MovieManager.MovieTextFormatConvertToView(Convert.ToString(evt.GetParam("Text")));
                        }

                        int spacingX = Convert.ToInt32(evt.GetParam("SpacingX"));
                        int spacingY = Convert.ToInt32(evt.GetParam("SpacingY"));


                        bool isNeedTyper = Convert.ToBoolean(evt.GetParam("NeedTyper"));
                        int typerSpeed = Convert.ToInt32(evt.GetParam("TyperSpeed"));

                        float fTime = Convert.ToSingle(evt.GetParam("Time"));

                        UI2DBase tmpUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI_Movie("Movie_Center_Text2", UI2DBase.DepthLevel.Level_2000, UI2DBase.IntractiveWhitSceneType.Default);
                        tmpUI2DBase.GameObject.GetComponent<ActiveOtherGameObject>().DelayTime[0] = fTime;

                        GameObject tmpGameObject = tmpUI2DBase.GameObject.transform.GetChild(0).gameObject;
                        UILabel tmpUILabel = tmpGameObject.GetComponent<UILabel>();
                     

                        // x is fixed at 0 and the pivot is forced to TopLeft. The top anchor's
                        // absolute offset is raised by PosY on top of the prefab's own value.
                        tmpGameObject.transform.localPosition = new Vector3(0, fPosY, 0);
                        tmpUILabel.fontSize = fontSize;
                        tmpUILabel.text = MovieManager.MovieTextFormatConvertToView(movieText);
                        tmpUILabel.spacingX = spacingX;
                        tmpUILabel.spacingY = spacingY;
                        tmpUILabel.pivot = UIWidget.Pivot.TopLeft;
                        tmpUILabel.topAnchor.absolute += fPosY;

                        TypewriterEffect tmpTypewriterEffect = tmpUI2DBase.GameObject.GetComponentInChildren<TypewriterEffect>();
                        tmpTypewriterEffect.enabled = isNeedTyper;
                        tmpTypewriterEffect.charsPerSecond = typerSpeed;
                        tmpTypewriterEffect.ResetToBeginning();

                        tmpUI2DBase.Show();
                        mAllUI2DBase.Add(tmpUI2DBase);

                        if (MovieManager.mIsEditor)
                        {
                            mAllUILifeHelper[tmpUI2DBase] = new FloatHelper(fTime);
                        }
                        }
                        break;
                // The boss description is not created through UIManager here and is not recorded
                // in mAllUI2DBase. It is opened through BOSSDescirbeUISystem, and Reset closes it
                // by sending EN_CLOSE_BOSS_DES.
                case EEventName.EN_MOVIE_UI_BOSS_DES:
                        {
                        string bossDesc = "";
                        uint nIndex = 0;
                        if (uint.TryParse(Convert.ToString(evt.GetParam("Des")), out nIndex))
                        {
                            bossDesc = MovieManager.MovieTextFormatConvertToView(StrTable.getStr(nIndex, "Movie.txt"));
                        }
                        else
                        {
                            bossDesc = MovieManager.MovieTextFormatConvertToView(Convert.ToString(evt.GetParam("Des")));
                        }
                        // MonsterID, OffsetY, the description text and Scale are passed on in that
                        // order, together with the movie render mode.
                        Singleton<UIModulesManager>.GetSingleton().BOSSDescirbeUISystem.Open(BossDescirbeRenderMode.MovieRenderMode,
                                                                                        Convert.ToString(evt.GetParam("MonsterID")),
                                                                                        Convert.ToSingle(evt.GetParam("OffsetY")),
                                                                                        bossDesc,
                                                                                        Convert.ToSingle(evt.GetParam("Scale")));

                        // After the description opens, EN_MOVIE_COMMON_PAUSE_TIMELINE is sent with
                        // SendEvent, whereas the button handler in ShowUI uses PostEvent.
                        Event evtTimeLinePause = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_COMMON_PAUSE_TIMELINE);
                        Singleton<EventManager>.GetSingleton().SendEvent(evtTimeLinePause);
                        }
                        break;

              case EEventName.EN_MOVIE_GAMEUIVIEW_STATE:
                        {

                        }
                        break;
              case EEventName.EN_MOVIE_UI_EVENT_CLOSE:
                        {
                        
                        }
                        break;
                default:
                    return;

            }
        }

        /// <summary>
        /// 每帧刷新
        /// </summary>
        public void Update()
        {
            // Each tracked element's remaining seconds drop by the real frame time, and at 0 or
            // less the element is hidden and destroyed. Finished keys are collected and removed
            // only after the loop, because removing entries from a Dictionary while enumerating it
            // throws.
            if (MovieManager.mIsEditor)
            {
                //必须使用真实时间
                List<UI2DBase> tmpKey = new List<global::PridaTec.UI2DBase>();
                foreach (KeyValuePair<UI2DBase, FloatHelper> pair in mAllUILifeHelper)
                {
                    // The decrement persists because FloatHelper is a class: the pair holds a
                    // reference, so the stored object itself is changed.
                    pair.Value.mValue -= Time.unscaledDeltaTime;
                    if (pair.Value.mValue <= 0)
                    {
                        pair.Key.Hide();
                        Singleton<UIManager>.GetSingleton().Destory2DUI(pair.Key);
                        tmpKey.Add(pair.Key);
                    }
                }

                for (int nIndex = 0; nIndex < tmpKey.Count; nIndex++)
                {
                    mAllUILifeHelper.Remove(tmpKey[nIndex]);
                }
        
            }
        }

        /// <summary>
        /// Runs from PostPlay. The countdowns are dropped only in the editor, since only the editor
        /// adds them. Every recorded element is then hidden and destroyed, each recorded texture is
        /// unloaded by name from Resources, and EN_CLOSE_BOSS_DES is sent to close a boss
        /// description opened by CreateUI.
        /// </summary>
        public void Reset()
        {
            if (MovieManager.mIsEditor)
            {
                mAllUILifeHelper.Clear();
            }
            for (int nIndex = 0; nIndex < mAllUI2DBase.Count; nIndex++)
            {
                mAllUI2DBase[nIndex].Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mAllUI2DBase[nIndex]);
                mAllUI2DBase[nIndex] = null;
            }
            mAllUI2DBase.Clear();
            for (int nIndex = 0; nIndex < mAllTexture.Count; nIndex++)
            {
                ResourceControl.ResourceManager.unLoadImmediate(mAllTexture[nIndex], typeof(UnityEngine.Texture2D), "Resources");
             }
            mAllTexture.Clear();

            Event Close = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_BOSS_DES);
            Singleton<EventManager>.GetSingleton().SendEvent(Close);

            
        }

        /// <summary>
        /// A mutable box for a remaining lifetime in seconds, which lets Update change the value
        /// inside mAllUILifeHelper while enumerating it.
        /// </summary>
        class FloatHelper
        {
            public FloatHelper(float value)
            {
                mValue = value;
            }
            public float mValue;
        }

	}
}
