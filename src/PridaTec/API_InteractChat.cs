/*
 * Gives Lua scripts Play and Stop for guided chat, which drive the chat UI only through events.
 * Play first ends any running chat, then stores a value from the coroutine script manager and the
 * UI flag on the chat module before announcing the new id, so the module can read them when the
 * play event arrives.
 */
namespace PridaTec
{
    using UniLua;

    /// <summary>
    /// 导学
    /// 
    /// 用于导学播对话
    /// </summary>
    public class API_InteractChat
    {
        public const string LIB_NAME = "API_InteractChat";

        
        /// <summary>
        /// 打开库
        /// </summary>
        /// <param name="lua"></param>
        /// <returns></returns>
        public static int OpenLib(ILuaState lua)
        {

            NameFuncPair[] funcs = new NameFuncPair[]
            {
				// 开始播放对应的对话(播放id，是否显示游戏UI)
				new NameFuncPair("Play", Play),
                // 结束当前正在播放的对话
				new NameFuncPair("Stop", Stop),
			};

            lua.L_NewLib(funcs);

            return 1;
        }


		/// <summary>
		/// Reads the chat id from argument 1 and the game-UI flag from argument 2; returns no
		/// values to Lua.
		/// </summary>
		private static int Play(ILuaState lua)
		{
			int playId = lua.ToInteger(1);
            bool needViewGameUI = lua.ToBoolean(2);

			// 先结束正在播放的对话
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_END_INTERACT_CHAT);
			Singleton<EventManager>.GetSingleton().SendEvent(evt);

            // Both module fields are set before the play event is sent so its handler sees the
            // current values.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<InteractChatSystem>().mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<InteractChatSystem>().mNeedViewGameUI = needViewGameUI;
            
            // 通知开始播放对应的导学
			evt = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_PLAY_INTERACT_CHAT );
			evt.AddParam( InteractChatSystem.playIDParam, playId );
			Singleton<EventManager>.GetSingleton().SendEvent( evt );

			return 0;
		}

		/// <summary>
		/// Sends only the end event; no module fields are changed.
		/// </summary>
		private static int Stop(ILuaState lua)
		{
			// 立即结束导学播放
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_END_INTERACT_CHAT);
			Singleton<EventManager>.GetSingleton().SendEvent(evt);

			return 0;
		}
    }
}
