/*
 * Defers putting images on sprites and textures until their atlas or texture is loaded, spreading
 * the loads over frames. SetDelayIcon and SetDelayTexture apply the image at once when CommonUtils
 * already holds the resource. Otherwise they build a command, file it in mDelayCommands under the
 * resource name and append it to mLoadQueue. Each Update call first executes the commands filed
 * under one loaded name, then starts loading at most one due command and queues its name. A
 * resource's commands therefore run on a later Update than its load, and queued images appear only
 * as Update keeps being called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace PridaTec
{
	/// <summary>
	/// 延迟资源加载命令的基类
	/// </summary>
	abstract class BaseDelayCommand
	{
		/// <summary>
		/// Records the creation frame so the manager's Update loads the command once
		/// Time.frameCount reaches mFreamCount + mWaitFrameCount; e.g. created on frame 100 with a
		/// wait of 2, it becomes due on frame 102.
		/// </summary>
		public BaseDelayCommand(BaseUI baseUI, int waitFrameCount)
		{
			mFreamCount = Time.frameCount;
			mWaitFrameCount = waitFrameCount;
			mBaseUI = baseUI;
		}
		
		public BaseUI mBaseUI;
		public int mFreamCount = -1;
		public int mWaitFrameCount = 2;
		/// <summary>
		/// Resource name that groups commands in mDelayCommands and is queued for execution after
		/// LoadCmd; both subclasses set it to the atlas or texture name.
		/// </summary>
		public string mKey = "";
		/// <summary>
		/// The manager's clear methods match pending commands against this widget by reference, so
		/// a newer request for the same widget drops older ones.
		/// </summary>
		public UIWidget mBaseWidget = null;
		
		public abstract void LoadCmd();
		public abstract void Execute();
	}

	/// <summary>
	/// 加载UIAtlas的延迟加载的命令
	/// </summary>
	class UIAtlasDelayCommand : BaseDelayCommand
	{
		public UIAtlasDelayCommand(BaseUI baseUI, UISprite _sprite, 
		  string _atlasName, string _spriteName, 
		  int waitFrameCount, DelayAtlasCallBack callback) : base(baseUI, waitFrameCount)
		{
			sprite = _sprite;
			atlasName = _atlasName;
			spriteName = _spriteName;
			mDelayAtlasCallBack = callback;
			// Commands for the same atlas share this key, so a single load runs all of them
			// together.
			mKey = atlasName;
			mBaseWidget = _sprite;
		}

		public DelayAtlasCallBack mDelayAtlasCallBack;
		public UISprite sprite = null;
		public string atlasName;
		public string spriteName;
		public override void LoadCmd ()
		{
			CommonUtils.LoadAtlas (atlasName);
		}

		public override void Execute ()
		{	
			// A null sprite, or an owner UI that closed or was never initialised while the command
			// waited, drops the command without setting the icon or calling back.
			if (null != sprite)
			{
				// 此处为打开新的UI，关闭当前UI导致
				if (mBaseUI.mState != UIModulesState.close && mBaseUI.mState != UIModulesState.unInit)
				{
					CommonUtils.SetIcon(sprite, atlasName, spriteName);
					
					if(mDelayAtlasCallBack != null)
					{
						mDelayAtlasCallBack(sprite);
					}
				}
			}
		}
	}

	/// <summary>
	/// 加载UITexture的延迟加载的命令
	/// </summary>
	class UITextureDelayCommand : BaseDelayCommand
	{
		public UITextureDelayCommand(BaseUI baseUI, UITexture _texture, string _textureName, string _textureAlphaName,
		                             int waitFrameCount, DelayTextureCallBack callback): base(baseUI, waitFrameCount)
		{
			texture = _texture;
			textureName = _textureName;
			textureAlphaName = _textureAlphaName;
			mDelayTextureCallBack = callback;
			mKey = textureName;
			mBaseWidget = _texture;
		}

		public DelayTextureCallBack mDelayTextureCallBack;
		public UITexture texture = null;
		public string textureName;
		public string textureAlphaName;
		
		public override void LoadCmd ()
		{
			CommonUtils.LoadUITexture (textureName);
		}
		
		public override void Execute ()
		{	
			if (null != texture)
			{
				// 此处为打开新的UI，关闭当前UI导致
				if (mBaseUI.mState != UIModulesState.close && mBaseUI.mState != UIModulesState.unInit)
				{
					CommonUtils.SetUIMainTexture(texture, textureName);
					// The alpha texture is applied only when the shader name contains this text;
					// other shaders get the main texture alone.
					if(texture.shader.name.Contains("Unlit/Transparent Colored"))
					{
						CommonUtils.SetUIAlphaTexture(texture, textureAlphaName);
					}
					
					if(mDelayTextureCallBack != null)
					{
						mDelayTextureCallBack(texture);
					}
				}
			}
		}
	}

	/// <summary>
	/// 异步加载资源处理类
	///     1. 如果资源已经加载，则直接加载
	///     2. 如果资源未加载,添加该命令进入队列
	///         2.1 主线程进行计数，如果大于2帧，则开始加载
	///         2.2 加载资源（已经加载则直接返回，否则加载）
	///         2.3 调用命令的加载
	///     3. 加载资源的逻辑为，同一atlas平均加帧，不同atlas同时加载，减少卡顿
	/// </summary>
	public class UIAssetDelayCommandMgr : Singleton<UIAssetDelayCommandMgr>
	{
		/// <summary>
		/// Frames a delayed icon waits before its atlas loads (SetDelayIcon's waitFrameCount).
		/// </summary>
		public static class Priority
		{
			public const int NguiHigh = 1;
			public const int Middle = 2;
		}

		/// <summary>
		/// Commands waiting for their frame delay, in request order; Update loads only the first
		/// due one it finds on each call.
		/// </summary>
		List<BaseDelayCommand> mLoadQueue = new List<BaseDelayCommand>();
		/// <summary>
		/// Names whose load has started; Update takes one name per call and executes its commands.
		/// </summary>
		Queue<string> mExecuteCommand = new Queue<string>();
		/// <summary>
		/// ExecuteCommand removes a whole entry when it runs it, while the clear methods remove
		/// single commands and leave the list, possibly empty, in place.
		/// </summary>
		Dictionary<string, List<BaseDelayCommand>> mDelayCommands = new Dictionary<string, List<BaseDelayCommand>>();

		// Names the screens give waitFrameCount: sooner for what shows first, 2 is the default.
		public static class Level { public const int Normal = 2; }
		public static class QualityType { public const int QT_IconBig = 2; }
		public static class DelayOption { public const int HighPriority = 1, Normal = 2, LowPriority = 3; }
		public static class ePriority { public const int HighPriority = 1; }
		public static class DelayFactor { public const int Factor2 = 2; }

		/// <summary>
		/// 异步加载UIAtlas的图片
		/// </summary>
		/// <param name="baseUI">Base UI.</param>
		/// <param name="sprite">Sprite.</param>
		/// <param name="atlasName">Atlas name.</param>
		/// <param name="spriteName">Sprite name.</param>
		/// <param name="waitFrameCount">Wait frame count.</param>
		public void SetDelayIcon(BaseUI baseUI, UISprite sprite, string atlasName, string spriteName, int waitFrameCount = 2, DelayAtlasCallBack callback = null)
		{
			// Clearing on the immediate path too keeps an older pending command for this sprite
			// from overwriting the icon set here when its atlas arrives.
			if(CommonUtils.mAllAtlas.ContainsKey(atlasName))
			{
				CleareSpriteDelayCommand (sprite);
				CommonUtils.SetIcon(sprite, atlasName, spriteName);

				if(callback != null)
				{
					callback(sprite);
				}
			}
			else
			{
				CleareSpriteDelayCommand (sprite);
				// 当前UIAtlas未加载，走下列逻辑
				UIAtlasDelayCommand command = new UIAtlasDelayCommand (baseUI, sprite, atlasName, spriteName, waitFrameCount, callback);
				if (mDelayCommands.ContainsKey (command.mKey))
				{
					mDelayCommands [command.mKey].Add(command);
				}
				else
				{
					mDelayCommands.Add(command.mKey, new List<BaseDelayCommand>{ command });
				}
				
				// The command sits in both collections: mDelayCommands decides what runs and
				// mLoadQueue decides when the load starts. A command removed by a clear method
				// stays in mLoadQueue and still starts its load.
				mLoadQueue.Add(command);
			}
		}

		/// <summary>
		/// 清除除了当前sprite指定的延时加载的资源
		/// </summary>
		/// <param name="sprite">Sprite.</param>
		void CleareSpriteDelayCommand(UISprite sprite)
		{
			// Scans every resource name, because an earlier request for this sprite may have named
			// a different atlas.
			foreach(KeyValuePair<string, List<BaseDelayCommand>> lists in mDelayCommands)
			{
				List<BaseDelayCommand> clearCommands = lists.Value.FindAll(delegate(BaseDelayCommand value) 
			    {
					return value.mBaseWidget == sprite;
				});

				// Removing after FindAll avoids changing a list while it is searched; only list
				// contents change, not the dictionary, so the foreach stays valid.
				for(int i = 0; i < clearCommands.Count; i++)
				{
					lists.Value.Remove(clearCommands[i]);
				}
			}
		}

		/// <summary>
		/// 异步加载UITexture的图片
		/// </summary>
		/// <param name="baseUI">Base UI.</param>
		/// <param name="texture">Texture.</param>
		/// <param name="textureName">Texture name.</param>
		/// <param name="alphaTextureName">Alpha texture name.</param>
		/// <param name="waitFrameCount">Wait frame count.</param>
		public void SetDelayTexture(BaseUI baseUI, UITexture texture, string textureName, string alphaTextureName = null, int waitFrameCount = 2, DelayTextureCallBack callback = null)
		{
			// E.g. a textureName of "bg" with no alpha name gives "bg_Alpha".
			if (alphaTextureName == null) {
				// 默认切换到_Alpha分支
				alphaTextureName = textureName + "_Alpha";
			}

			// On this immediate path the alpha texture is set before the main one, while the
			// delayed command sets the main texture and then the alpha.
			if(CommonUtils.mAllUITexture.ContainsKey(textureName))
			{
				CleareTextureDelayCommand (texture);
				if (texture.shader.name.Contains ("Unlit/Transparent Colored")) {
					CommonUtils.SetUIAlphaTexture (texture, alphaTextureName);
				}
				CommonUtils.SetUIMainTexture (texture, textureName);
				if(callback != null)
				{
					callback(texture);
				}
			}
			else
			{
				CleareTextureDelayCommand (texture);
				// 当前UIAtlas未加载，走下列逻辑
				UITextureDelayCommand command = new UITextureDelayCommand (baseUI, texture, textureName, alphaTextureName, waitFrameCount, callback);
				if (mDelayCommands.ContainsKey (command.mKey))
				{
					mDelayCommands [command.mKey].Add(command);
				}
				else
				{
					mDelayCommands.Add(command.mKey, new List<BaseDelayCommand>{command});
				}
				
				mLoadQueue.Add(command);
			}
		}

		/// <summary>
		/// 清除除了当前texture指定的延时加载的资源
		/// </summary>
		/// <param name="texture">Texture.</param>
		void CleareTextureDelayCommand(UITexture texture)
		{
			foreach(KeyValuePair<string, List<BaseDelayCommand>> lists in mDelayCommands)
			{
				List<BaseDelayCommand> clearCommands = lists.Value.FindAll(delegate(BaseDelayCommand value) 
			                                                             {
				                                                             return value.mBaseWidget == texture;
				});
				
				for(int i = 0; i < clearCommands.Count; i++)
				{
					lists.Value.Remove(clearCommands[i]);
				}
			}
		}

		public void Update()
		{
			// 优先加载先前已经返回的数据
			if(mExecuteCommand.Count > 0)
			{
				// Executing before loading means a name queued during this call runs on the next
				// call at the earliest; with several names queued, one runs per call.
				ExecuteCommand(mExecuteCommand.Dequeue());
			}
			// 加载下一条指令
			for(int i = 0; i < mLoadQueue.Count; i++)
			{
				BaseDelayCommand command = mLoadQueue[i];
				// Example: a command created on frame 100 with a wait of 1 is skipped on frame 100
				// and loaded on frame 101.
				if(command.mFreamCount + command.mWaitFrameCount <= Time.frameCount)
				{
					// RemoveAt followed by break keeps the index valid and limits loading to one
					// command per call; other due commands wait for later calls.
					mLoadQueue.RemoveAt(i);
					command.LoadCmd();
					mExecuteCommand.Enqueue(command.mKey);
					break ;
				}
			}
		}

		/// <summary>
		/// 执行对应的命令
		/// </summary>
		/// <param name="atlas">Atlas.</param>
		void ExecuteCommand(string atlas)
		{
			if(mDelayCommands.ContainsKey(atlas))
			{
				// The entry is removed before running, so each name is consumed once. A later
				// command for the same name still in mLoadQueue only reloads and finds no entry
				// here, unless a new request has recreated it.
				List<BaseDelayCommand> commands = mDelayCommands[atlas];
				mDelayCommands.Remove(atlas);
				
				for(int i = 0; i < commands.Count; i++)
				{
					commands[i].Execute ();		
				}
			}
		}
	}
}
