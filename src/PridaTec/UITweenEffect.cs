/*
 * Tween helpers for opening and closing UI panels. TweenAniUtils adds scale or alpha tween
 * components to named children of a UI2DBase for "born" animations, and the matching "die" methods
 * play those same components in reverse while handing the UI to UIManager for destruction.
 * AddAniFinishDo queues objects to switch on or off, and Update polls the queue and applies each
 * state once the tween on its animating object is disabled. UILabelColor turns packed RGB integers
 * into colors and applies them to a label. The IsPlayAnimation flag turns every animated path into
 * an immediate one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{	
	// Base for all DTween interpolators
	public abstract class Interpolator : IInterpolator
	{
		public abstract void Interpolate(float deltaTime);
	}

	// TweenAniUtils 组 动画参数
	public class TweenAniUtils : Singleton<TweenAniUtils>
	{
		/// <summary>
		/// When this is false, the born methods do nothing. The die methods hide and destroy the UI
		/// at once, and AddAniFinishDo applies its state at once.
		/// </summary>
		static public bool	IsPlayAnimation = true;

		static public float BornDurationFadeInAlpha = 0.15f;
		static public float AlphaDuration			= 0.1f;
		
		/// <summary>
		/// TweenScale、TweenAlpha 动画
		/// </summary>
		/// <param name="ui2DBase"></param>
		/// <param name="rootName"></param>
		/// <param name="alphaRoot"> 背景板动画 </param>
		/// <param name="finishDelegate"> 动画完成 回调修改 模型状态 </param>
		/// <param name="bornDuration"></param>
		public void PlayBornAniPop(UI2DBase ui2DBase, string rootName, string alphaRoot = null, EventDelegate finishDelegate = null, float bornDuration = 0.25f)
		{
			if (ui2DBase == null || rootName == null || !IsPlayAnimation)
			{
				return;
			}
			// rootName must name an existing child, because the lookup result is dereferenced
			// directly. Each call adds a new TweenScale instead of reusing one.
			TweenScale tweenScale = ui2DBase.GameObject.transform.FindChild(rootName).gameObject.AddComponent<TweenScale>();
			if (tweenScale != null)
			{
				tweenScale.duration = bornDuration;

				tweenScale.from = new Vector3(0.0f, 0.0f, 0.0f);
				tweenScale.to = new Vector3(1.0f, 1.0f, 1.0f);
				Keyframe[] keys = new Keyframe[4];
				keys[0] = new Keyframe(0.0f, 0.0f, 2.3899858f, 0.0f);
				keys[0].tangentMode = 17;
				keys[1] = new Keyframe(0.2f, 1.0f, 0.0f, 0.24949254f);
				keys[1].tangentMode = 21;
				keys[2] = new Keyframe(0.6f, 1.1f, 0.1372207f, -0.14398305f);
				keys[2].tangentMode = 1;
				keys[3] = new Keyframe(1.0f, 1.0f, -0.2515032f, -0.49652454f);
				keys[3].tangentMode = 5;
				// The curve's last key has value 1, so the pop ends at full scale.
				tweenScale.animationCurve = new AnimationCurve(keys);
				if (finishDelegate != null)
				{
					// finishDelegate is attached only to the scale tween, not to the alpha tween.
					tweenScale.onFinished.Add(finishDelegate);
				}
			}
			if (alphaRoot != null)
			{

				TweenAlpha tweenrootAlpha = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.AddComponent<TweenAlpha>();

				if (tweenrootAlpha != null)
				{
					tweenrootAlpha.duration = AlphaDuration;
					tweenrootAlpha.from = 0.0f;
					tweenrootAlpha.to = 1.0f;
					UISprite sprite = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.GetComponent<UISprite>();
					if (sprite != null)
					{
						sprite.alpha = 1.0f;
					}
				}
			}
		}

		/// <summary>
		/// TweenScale、TweenAlpha
		/// </summary>
		/// <param name="ui2DBase"></param>
		/// <param name="rootName"></param>
		/// <param name="alphaRoot"></param>
		/// <param name="DestoryUI"></param>
		public void PlayDieAniPop(UI2DBase ui2DBase, string rootName, string alphaRoot = null, bool DestoryUI=true)
		{
			if (ui2DBase == null || rootName == null)
			{
				return;
			}
			// With animations on, destruction is handed to UIManager together with rootName, and
			// the reverse tweens below still run. With animations off, the UI is hidden and
			// destroyed now, and the next check returns before ui2DBase is used again.
			if( DestoryUI )
			{
				if( IsPlayAnimation )
				{
					Singleton<UIManager>.GetSingleton().Destory2DUIDelay( ui2DBase, rootName );
				}
				else
				{
					ui2DBase.Hide();
					Singleton<UIManager>.GetSingleton().Destory2DUI( ui2DBase );
					ui2DBase = null;
				}
			}
			if (!IsPlayAnimation)
			{
				return;
			}
			// This reverses the TweenScale left by PlayBornAniPop. If the child has none, nothing
			// plays for it.
			TweenScale tweenScale = ui2DBase.GameObject.transform.FindChild(rootName).gameObject.GetComponent<TweenScale>();
			if (tweenScale != null)
			{
				tweenScale.PlayReverse();
				// ResetToBeginning runs after PlayReverse, so it resets relative to the reversed
				// direction.
				tweenScale.ResetToBeginning();
				tweenScale.duration = tweenScale.duration;
			}
			if (alphaRoot != null)
			{
				TweenAlpha tweenrootAlpha = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.GetComponent<TweenAlpha>();
				if (tweenrootAlpha != null)
				{
					tweenrootAlpha.PlayReverse();
					tweenrootAlpha.ResetToBeginning();
				}
			}
		}

		/// <summary>
		/// TweenAlpha
		/// </summary>
		/// <param name="ui2DBase"></param>
		/// <param name="rootName"></param>
		/// <param name="alphaRoot"></param>
		/// <param name="finishDelegate"></param>
		public void PlayBornAniFadeIn(UI2DBase ui2DBase, string rootName, string alphaRoot = null, EventDelegate finishDelegate = null)
		{
			if (ui2DBase == null || rootName == null || !IsPlayAnimation)
			{
				return;
			}

			GameObject go = ui2DBase.GameObject.transform.FindChild(rootName).gameObject;
			UIWidget uiWidget = go.AddComponent<UIWidget>();
			TweenAlpha tweenAlpha = go.AddComponent<TweenAlpha>();

			if (tweenAlpha != null && uiWidget != null)
			{
				uiWidget.alpha = 0.0f;
				tweenAlpha.from = 0.0f;
				tweenAlpha.to = 1.0f;
				tweenAlpha.duration = BornDurationFadeInAlpha;
			}
			// When the count is above 1, the background gets no tween and keeps its current alpha.
			if (alphaRoot != null && GreyBackScreenControl.AllNeedActiveCount()<=1)
			{

				tweenAlpha = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.AddComponent<TweenAlpha>();

				if (tweenAlpha != null)
				{
					tweenAlpha.duration = AlphaDuration;
					tweenAlpha.from = 0.0f;
					tweenAlpha.to = 1.0f;
					UISprite sprite = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.GetComponent<UISprite>();
					if (sprite != null)
					{
						sprite.alpha = 1.0f;
					}
				}
			}
		}
		/// <summary>
		/// TweenAlpha 
		/// </summary>
		public void PlayDieAniFadeIn(UI2DBase ui2DBase, string rootName, string alphaRoot = null, bool DestoryUI = true)
		{
			if (ui2DBase == null || rootName == null)
			{
				return;
			}
			if (DestoryUI)
			{
				if (IsPlayAnimation)
				{
					Singleton<UIManager>.GetSingleton().Destory2DUIDelay(ui2DBase, rootName);
				}
				else
				{
					ui2DBase.Hide();
					Singleton<UIManager>.GetSingleton().Destory2DUI(ui2DBase);
					ui2DBase = null;
				}
			}
			if( !IsPlayAnimation )
			{
				return;
			}
			// This expects the TweenAlpha added by PlayBornAniFadeIn. The root fade and the
			// background fade are both reversed in the same way as in PlayDieAniPop.
			TweenAlpha tweenAlpha = ui2DBase.GameObject.transform.FindChild(rootName).gameObject.GetComponent<TweenAlpha>();
			if (tweenAlpha != null)
			{
				tweenAlpha.PlayReverse();
				tweenAlpha.ResetToBeginning();
			}

			if (alphaRoot != null)
			{
				tweenAlpha = ui2DBase.GameObject.transform.FindChild(alphaRoot).gameObject.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.PlayReverse();
					tweenAlpha.ResetToBeginning();
				}
			}
		}


		/// <summary>
		/// 动画效果关闭gameobject
		/// </summary>
		public class CloseGo
		{
			/// <summary>
			/// goAni is the object whose tween marks completion. go is the object set to the active
			/// value once that tween finishes.
			/// </summary>
			public GameObject goAni;
			public GameObject go;
			public bool active;
		}

		public List<CloseGo> listCloseGo = new List<CloseGo>();

		/// <summary>
		/// 添加动画 效果关闭物件
		/// </summary>
		/// <param name="goAni"></param>
		/// <param name="go"></param>
		/// <param name="active"></param>
		public void AddAniFinishDo(GameObject goAni, GameObject go, bool active)
		{
			if (!IsPlayAnimation)
			{
				// With animations off, the state is applied at once and no entry is queued,
				// because Update ignores the list in that mode.
				go.SetActive(active);
				return;
			}
			CloseGo cg = new CloseGo();
			cg.goAni = goAni;
			cg.go = go;
			cg.active = active;
			listCloseGo.Add(cg);
		}

		public void Update()
		{
			//只有在有动画播放，列表不为空的情况下检查
			//如果动画播放完毕就关闭相关的GameObject
			//并把此Obj从列表中删除
			if (listCloseGo.Count == 0 || !IsPlayAnimation)
			{
				return;
			}
			// The loop walks backwards so that RemoveAt never shifts entries not yet visited.
			// Unity's == null is true for destroyed objects, so a destroyed go drops its entry and
			// a destroyed goAni applies the state at once.
			for (int i = listCloseGo.Count - 1; i >= 0; i--)
			{
				if (listCloseGo[i].go == null)
				{
					listCloseGo.RemoveAt(i);
					continue;
				}
				if (listCloseGo[i].goAni == null)
				{
					listCloseGo[i].go.SetActive(listCloseGo[i].active);
					listCloseGo.RemoveAt(i);
					continue;
				}
				// A TweenScale takes precedence, and a TweenAlpha is checked only when none is
				// present. A disabled tween counts as finished: its component is destroyed and the
				// state is applied. An entry whose goAni has neither tween stays queued.
				TweenScale ts = listCloseGo[i].goAni.GetComponent<TweenScale>();
				if (ts != null)
				{
					if (!ts.enabled)
					{
						GameObject.Destroy(listCloseGo[i].goAni.GetComponent<TweenScale>());
						listCloseGo[i].go.SetActive(listCloseGo[i].active);
						listCloseGo.RemoveAt(i);
					}
				}
				else
				{
					TweenAlpha ta = listCloseGo[i].goAni.GetComponent<TweenAlpha>();
					if (ta != null)
					{
						if (!ta.enabled)
						{
							GameObject.Destroy(ta);
							listCloseGo[i].go.SetActive(listCloseGo[i].active);
							listCloseGo.RemoveAt(i);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// 渐变图片色
	/// </summary>
	public class UILabelColor
	{//declare label color for UILabel


		private Color mGradientTop;
		private Color mGradientButtom;
		private Color mEffectColor;
		private Color mColorTint;

		public UILabelColor(int top, int buttom, int effect, int colorTint)
		{
			// Each int is 0xRRGGBB. Masking and then dividing by 65536 or 256 extracts one byte,
			// and dividing by 255 scales it to 0..1. For example, 0xFF8000 gives red 1, green
			// 128/255 ≈ 0.502 and blue 0. Bits above 24 are ignored, and alpha is 1.
			mGradientTop = new Color((float)((top & 0xff0000) / 65536) / 255.0f, (float)((top & 0x00ff00) / 256) / 255.0f, (float)((top & 0x0000ff)) / 255.0f);
			mGradientButtom = new Color((float)((buttom & 0xff0000) / 65536) / 255.0f, (float)((buttom & 0x00ff00) / 256) / 255.0f, (float)((buttom & 0x0000ff)) / 255.0f);
			mEffectColor = new Color((float)((effect & 0xff0000) / 65536) / 255.0f, (float)((effect & 0x00ff00) / 256) / 255.0f, (float)((effect & 0x0000ff)) / 255.0f);
			mColorTint = new Color((float)((colorTint & 0xff0000) / 65536) / 255.0f, (float)((colorTint & 0x00ff00) / 256) / 255.0f, (float)((colorTint & 0x0000ff)) / 255.0f);
		}
		public void ApplyColor(UILabel label)
		{
			// applyGradient is switched on so that the top and bottom colors take effect.
			label.applyGradient = true;
			label.gradientTop = mGradientTop;
			label.gradientBottom = mGradientButtom;
			label.effectColor = mEffectColor;
			label.color = mColorTint;
		}
	}
}
