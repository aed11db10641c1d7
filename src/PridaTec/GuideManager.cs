/*
 * Exposes guide audio to Lua as the API_GuideManager library and holds settings GuideLineManager
 * reads: the name marker for guide UIs and the voice volume scale. ForceCloseAllGuide closes the
 * guide UIs and exits the state trigger manager.
 */
using System;
using UniLua;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 新版引导的lua功能
    /// </summary>
    public class GuideManager : Singleton<GuideManager>
    {
        public const string LIB_NAME = "API_GuideManager";

        /// <summary>
        /// 去除字符列表
        /// </summary>
        public static string ExcludeKeyName = @"G|u|i|d|e|E|x|c|l|u|d|e";

        /// <summary>
        /// 引导语音播放衰减缩放
        /// </summary>
        public static float GuideVoiceFocusScale = 0.25f;

        /// <summary>
        /// Static, so one Lua-driven guide sound is tracked across all Lua states; it is separate
        /// from GuideLineManager.mLastGuideVoice.
        /// </summary>
        public static string mLastGuideAudioResourceName = "";

        private EventReceiver mEventReceiver;

        public void Init()
        {
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
        }

        public void UnInit()
        {
            mEventReceiver = null;
        }

        /// <summary>
        /// Accepts every event without acting on it.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            return true;
        }

        /// <summary>
        /// 强制关闭所有引导类界面
        /// </summary>
        public void ForceCloseAllGuide()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>().Close(true, false);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaFightShuomingUI>().Close();
            Singleton<StateTriggerMgr>.GetSingleton().Exit();
        }

        public void Update()
        {

        }

        #region API
        /// <summary>
        /// 打开语言函数库
        /// </summary>
        /// <param name="lua">lua虚拟机</param>
        static public int OpenLib(ILuaState lua)
        {
            // Registers the two functions; returning 1 leaves the new library table as the single
            // result for Lua.
            var regs = new NameFuncPair[]
            {
                new NameFuncPair("GuideAudio",GuideAudio),
                new NameFuncPair("StopGuideAudio",StopGuideAudio),
        };
            lua.L_NewLib(regs);
            return 1;
        }

        /// <summary>
        /// 播放引导声音
        /// API_GuideManager.GuideAudio("Sound_GuideUIApear_2")
        /// </summary>
        /// <param name="lua"></param>
        /// <returns></returns>
        static private int GuideAudio(ILuaState lua)
        {
            // Stops the previous Lua guide sound before starting the one named by the first
            // argument.
            if (!mLastGuideAudioResourceName.Equals(""))
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mLastGuideAudioResourceName, null);
            }
            mLastGuideAudioResourceName = lua.ToString(1);
            Singleton<SoundManager>.GetSingleton().PlayMusic(mLastGuideAudioResourceName, 1.0f, false, GuideVoiceFocusScale, true, null);
            return 0;
        }

        /// <summary>
        /// 停止引导声音
        /// API_GuideManager.StopGuideAudio()
        /// </summary>
        /// <param name="lua"></param>
        /// <returns></returns>
        static private int StopGuideAudio(ILuaState lua)
        {
            if (!mLastGuideAudioResourceName.Equals(""))
            {
                Singleton<SoundManager>.GetSingleton().StopSound(mLastGuideAudioResourceName, null);
            }
            // Resetting the tracked name keeps a later call from stopping this sound again.
            mLastGuideAudioResourceName = "";
            return 0;
        }
        #endregion
    }
}
