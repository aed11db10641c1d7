/*
 * Builds a Lua library of static functions that Lua scripts call to drive guide overlays, to set
 * which heroes or tasks some UI modules list first, to read player state and to set UI flags.
 * Arguments come off the Lua stack by 1-based position. Most Show functions follow one pattern:
 * close or hide the module, store the ID that CoroutineScriptManager.GetFunID returns for the
 * calling Lua state in the module's mUserData, show the module, and push that ID back to the
 * script. The matching Get...Result functions take such an ID and push true.
 */
using System;
using System.Collections.Generic;
using UniLua;
using UnityEngine;


namespace PridaTec
{
    public class API_Guide
    {
        /// <summary>
        /// Library name for this set of functions, kept as a public constant.
        /// </summary>
        public const string LIB_NAME = "API_Guide";

        /// <summary>
        /// Registers every exported function in a new Lua table and leaves that table on the stack,
        /// so the loader receives it as the single return value.
        /// </summary>
        public static int OpenLib(ILuaState lua)
        {
            // The script-side name differs from the C# method name for a few entries:
            // "GuideUseJoyStickSystem", "GetGuideUseJoyStickSystemResult" and "PointGuanKa" map to
            // differently named methods, so search by either name when changing one.
            NameFuncPair[] funcs = {
                new NameFuncPair("ShowGuideClick", ShowGuideClick),
	            new NameFuncPair("ShowPromptGuideClick", ShowPromptGuideClick),
                new NameFuncPair("ShowGuideClickChapterBuild", ShowGuideClickChapterBuild),
                new NameFuncPair("ShowGuideDrag", ShowGuideDrag),
                new NameFuncPair("ShowGuidePrompt", ShowGuidePrompt),
                new NameFuncPair("GetGuideClickResult", GetGuideClickResult),
                new NameFuncPair("GetGuideClickChapterResult", GetGuideClickChapterResult),
                new NameFuncPair("GetGuideDragResult", GetGuideDragResult),
                new NameFuncPair("GetGuidePromptResult", GetGuidePromptResult),
                new NameFuncPair("ShowChoiceMoveWindow", ShowChoiceMoveWindow),
                new NameFuncPair("SetWuJiangContainerFirstWuJiangID", SetWuJiangContainerFirstWuJiangID),
                new NameFuncPair("SetWuJiangContainerFirstWuJiangIDWithTimes", SetWuJiangContainerFirstWuJiangIDWithTimes),
                new NameFuncPair("GetWuJiangIDInWuJiangDetail", GetWuJiangIDInWuJiangDetail),
                new NameFuncPair("SetEmBattleFirstWuJiangID", SetEmBattleFirstWuJiangID),
                new NameFuncPair("SetWuJiangDetailFirstJingYanGoodsOriName", SetWuJiangDetailFirstJingYanGoodsOriName),
                new NameFuncPair("ShowGuideText", ShowGuideText),
                new NameFuncPair("GuidePromptWhitLight", GuidePromptWhitLight),
                new NameFuncPair("GetGuidePromptWhitLightResult", GetGuidePromptWhitLightResult),
                new NameFuncPair("GuideUseJoyStickSystem", GuideUseJoyStickInAutoBattleSystem),
                new NameFuncPair("GetGuideUseJoyStickSystemResult", GetGuideUseJoyStickInAutoBattleSystemResult),
                new NameFuncPair("BindEmbattleClickOperation", BindEmbattleClickOperation),
                new NameFuncPair("CanSaoDangFB", CanSaoDangFB),
				new NameFuncPair("PointGuanKa", PointGuanKaPos),
	            new NameFuncPair("GetGuanKaGuideClickInfo", GetGuanKaGuideClickInfo),
	            new NameFuncPair("OnceTaskCanGet", OnceTaskCanGet),
                new NameFuncPair("GetWuJiangContainerFirstWuJiangIndex", GetWuJiangContainerFirstWuJiangIndex),
                new NameFuncPair("SetOnceTaskTopTaskID", SetOnceTaskTopTaskID),
                new NameFuncPair("SetDailyTaskTopTaskID", SetDailyTaskTopTaskID),
                new NameFuncPair("GetDailyTaskState", GetDailyTaskState),
                new NameFuncPair("DJSHasUseOnceTime", DJSHasUseOnceTime),
                new NameFuncPair("GetTargetBackPos", GetTargetBackPos),
                new NameFuncPair("ShowGuideArenaFightShuomingUI", ShowGuideArenaFightShuomingUI),
                new NameFuncPair("GetUIChildNodeNameByPosX", GetUIChildNodeNameByPosX),
                new NameFuncPair("PauseAllSoundEffect", PauseAllSoundEffect),
                new NameFuncPair("TiaoGuoYinDaoStateBeError", TiaoGuoYinDaoStateBeError),
                new NameFuncPair("CloseViewZhangJieMovie", CloseViewZhangJieMovie),
                new NameFuncPair("CloseAutoFightJingYing", CloseAutoFightJingYing),
                new NameFuncPair("CloseSpecificFightJingYing",CloseSpecificFightJingYing),
                new NameFuncPair("GKPointNormalGKNan",GKPointNormalGKNan),
            };
            // L_NewLib creates the table and fills it with these name/function pairs; the return
            // of 1 below refers to this table.
            lua.L_NewLib(funcs);

            return 1;
        }   

        /// <summary>
        /// Expects ten arguments, from guide type to isDelayHide, in this order. Closes the GuideUI
        /// module, stores a fresh function ID in mUserData, reopens it with those arguments at
        /// depth Level_2000, and returns the ID as the only result.
        /// </summary>
        private static int ShowGuideClick(ILuaState lua)
        {
            string guideType = lua.ToString(1);
            string resIconName = lua.ToString(2);
            string resDesc = lua.ToString(3);
            int corssNameID = lua.ToInteger(4);
            bool isUseParent = lua.ToBoolean(5);
            bool isUseMask = lua.ToBoolean(6);
            bool isUseAnim = lua.ToBoolean(7);
            float offset = (float)lua.ToNumber(8);
            bool isCheckVisible = lua.ToBoolean(9);
            bool isDelayHide = lua.ToBoolean(10);
            GuideUI GuideSys = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GuideUI>();
            // The module is closed before the new ID is stored and it is reopened, so the new
            // guide replaces any that is already on screen.
            GuideSys.Close(true, false);
            GuideSys.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            GuideSys.Open(guideType, resIconName, resDesc, corssNameID, isUseParent, isUseMask, isUseAnim, offset, isCheckVisible, false, UI2DBase.DepthLevel.Level_2000, null, null, isDelayHide, true);
            // The script keeps this ID and can pass it to GetGuideClickResult.
            lua.PushInteger(GuideSys.mUserData);
			return 1;
		}

        /// <summary>
        /// Takes the first eight arguments of ShowGuideClick and reopens PromptGuideUI with them.
        /// Unlike the other Show functions it stores no function ID and returns nothing to the
        /// script.
        /// </summary>
        private static int ShowPromptGuideClick(ILuaState lua)
        {
            string guideType = lua.ToString(1);
            string resIconName = lua.ToString(2);
            string resDesc = lua.ToString(3);
            int corssNameID = lua.ToInteger(4);
            bool isUseParent = lua.ToBoolean(5);
            bool isUseMask = lua.ToBoolean(6);
            bool isUseAnim = lua.ToBoolean(7);
            float offset = (float)lua.ToNumber(8);
            PromptGuideUI GuideSys = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PromptGuideUI>();
            GuideSys.Close(true);
            GuideSys.Open(guideType, resIconName, resDesc, corssNameID, isUseParent, isUseMask, isUseAnim, offset);
            return 0;
        }

        /// <summary>
        /// Reads seventeen positional arguments: the guide start point, distance, scale, timing and
        /// Z values, then manual position overrides, flags and a GameObject name. Every argument
        /// must be in the order shown, because Show takes them in the same order.
        /// </summary>
        private static int ShowGuideDrag(ILuaState lua)
        {
            float guideStdX = (float)lua.ToNumber(1);
            float guideStdY = (float)lua.ToNumber(2);
            float guideStdDistX = (float)lua.ToNumber(3);
            float guideStdDistY = (float)lua.ToNumber(4);
            float guideStdScaleX = (float)lua.ToNumber(5);
            float guideStdScaleY = (float)lua.ToNumber(6);
            float guideDuration = (float)lua.ToNumber(7);
            float guideDelay = (float)lua.ToNumber(8);
            float guideStdZ = (float)lua.ToNumber(9);
            float manualStdZ = (float)lua.ToNumber(10);
            bool isOrderByGuideZ = lua.ToBoolean(11);
            bool isUseParent = lua.ToBoolean(12);
            float manualPosX = (float)lua.ToNumber(13);
            float manualPosY = (float)lua.ToNumber(14);
            float manualEffectOffset = (float)lua.ToNumber(15);
            bool isActiveByNewUI = lua.ToBoolean(16);
            string strGoName = lua.ToString(17);

            // Hides GuideDragSystem before the new ID is stored and Show is called, so each call
            // starts the drag guide fresh.
            Singleton<UIModulesManager>.GetSingleton().GuideDragSystem.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuideDragSystem.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<UIModulesManager>.GetSingleton().GuideDragSystem.Show(guideStdX, guideStdY, guideStdDistX, guideStdDistY
                , guideStdScaleX, guideStdScaleY, guideDuration, guideDelay, guideStdZ, manualStdZ
                , isOrderByGuideZ, isUseParent, manualPosX, manualPosY, manualEffectOffset, isActiveByNewUI, strGoName);
            lua.PushInteger(Singleton<UIModulesManager>.GetSingleton().GuideDragSystem.mUserData);
            return 1;
        }

        /// <summary>
        /// Shows the prompt guide with position, size, delay, parent flag, object name and X
        /// offset. It uses the same hide, store ID, show and push ID order as ShowGuideDrag.
        /// </summary>
        private static int ShowGuidePrompt(ILuaState lua)
        {
            float guideStdX = (float)lua.ToNumber(1);
            float guideStdY = (float)lua.ToNumber(2);
            float guideWidth = (float)lua.ToNumber(3);
            float guideHeight = (float)lua.ToNumber(4);
            float guideDelay = (float)lua.ToNumber(5);
            bool isUseParent = lua.ToBoolean(6);
            string strGoName = lua.ToString(7);
            float offsetX = (float)lua.ToNumber(8);

            Singleton<UIModulesManager>.GetSingleton().GuidePromptSystem.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuidePromptSystem.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<UIModulesManager>.GetSingleton().GuidePromptSystem.Show(guideStdX, guideStdY,guideWidth,guideHeight,guideDelay,isUseParent,strGoName,offsetX);
            lua.PushInteger(Singleton<UIModulesManager>.GetSingleton().GuidePromptSystem.mUserData);
            return 1;
        }   

        /// <summary>
        /// Reads the ID in position 1 but pushes true whatever value was passed. The three result
        /// functions below behave the same way.
        /// </summary>
        private static int GetGuideClickResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1; 
        }
        private static int GetGuideClickChapterResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1;
        }

        private static int GetGuideDragResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1;
        }
        private static int GetGuidePromptResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1;
        }
        /// <summary>
        /// Opens a two-button message box whose texts come from string IDs in "Code.txt". Its three
        /// callbacks each hide the box: the first also turns joystick mode on, the second turns it
        /// off, and the third only closes the box.
        /// </summary>
        private static int ShowChoiceMoveWindow(ILuaState lua)
        {
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100157u, "Code.txt"), StrTable.getStr(100229u, "Code.txt"), "", StrTable.getStr(100230u, "Code.txt"), StrTable.getStr(100231u, "Code.txt"),
               (self) =>
               {
                   Singleton<InputManager>.GetSingleton().EnableJoyStickMode(true);
                   Singleton<MsgBox>.GetSingleton().Hide(self);
               },
               (self) =>
               {
                   Singleton<InputManager>.GetSingleton().EnableJoyStickMode(false);
                   Singleton<MsgBox>.GetSingleton().Hide(self);
               },
               (self) =>
               {
                   Singleton<MsgBox>.GetSingleton().Hide(self);
               }
               , "YiDongFangShi", false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");

            return 0;
        }

        /// <summary>
        /// Writes argument 1 into the static WuJiangRongQi.opentype field and returns nothing.
        /// </summary>
        public static int SetWuJiangContainerFirstWuJiangID(ILuaState lua)
        {
            WuJiangRongQi.opentype = Convert.ToInt32(lua.ToInteger(1));

            return 0;
        }

        /// <summary>
        /// Stores a hero ID and a count in the container module's persistent logic.
        /// Convert.ToUInt32 throws OverflowException if the script passes a negative number for
        /// either value.
        /// </summary>
        public static int SetWuJiangContainerFirstWuJiangIDWithTimes(ILuaState lua)
        {
            uint WuJiangID = Convert.ToUInt32(lua.ToInteger(1));
            uint times = Convert.ToUInt32(lua.ToInteger(2));

            Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.mPersistenLogicMember.mSpecifiedWuJiangID = WuJiangID;
            Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.mPersistenLogicMember.mSpecifiedWuJiangContainsTime = times;

            return 0;
        }

        /// <summary>
        /// Pushes the hero ID of WuJiangDetailSystem.CurrentInfo, cast to int, as the only result.
        /// </summary>
        public static int GetWuJiangIDInWuJiangDetail(ILuaState lua)
        {
            lua.PushInteger((int)WuJiangDetailSystem.CurrentInfo.WuJiangID);

            return 1;
        }

        /// <summary>
        /// Argument 1 is a count n, and positions 2 to n+1 hold the hero IDs. For example, (2, 101,
        /// 205) puts 101 and 205 in the list in that order. The list is cleared first, so each call
        /// replaces the previous selection, and a count of 0 or less leaves it empty.
        /// </summary>
        public static int SetEmBattleFirstWuJiangID(ILuaState lua)
        {
            // This holds a reference to BuZhenUI's own list, so Clear and Add below change the
            // module's state directly.
            List<uint> SpecifiedWuJiangIDlist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().mPersistenLogicMember.mSpecifiedWuJiangID;
            SpecifiedWuJiangIDlist.Clear();

            int luanum = lua.ToInteger(1);

            for (int i = 1; i <= luanum; ++i)
            {
                SpecifiedWuJiangIDlist.Add(lua.ToUnsigned(i + 1));
            }

            return 0;
        }

        /// <summary>
        /// Stores the string in argument 1 in WuJiangDetailSystem's persistent member
        /// mJingYanFirstItemOriganName.
        /// </summary>
        public static int SetWuJiangDetailFirstJingYanGoodsOriName(ILuaState lua)
        {
            string OriName = lua.ToString(1);

            Singleton<UIModulesManager>.GetSingleton().WuJiangDetailSystem.mPersistenLogicMember.mJingYanFirstItemOriganName = OriName;

            return 0;
        }

        /// <summary>
        /// Shows the guide text at a position, with a parent flag, an object name and a Y offset.
        /// It stores a function ID in mUserData like the other Show functions, but does not push
        /// that ID.
        /// </summary>
        private static int ShowGuideText(ILuaState lua)
        {
            float guideStdX = (float)lua.ToNumber(1);
            float guideStdY = (float)lua.ToNumber(2);
            bool isUseParent = lua.ToBoolean(3);
            string strGoName = lua.ToString(4);
            float offsetY = (float)lua.ToNumber(5);
            Singleton<UIModulesManager>.GetSingleton().GuideText.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuideText.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<UIModulesManager>.GetSingleton().GuideText.Show(guideStdX, guideStdY, isUseParent, strGoName, offsetY);
            return 1;
        }
        /// <summary>
        /// Reads nine arguments. Note the order: offsetY comes before offsetX, and both come before
        /// isUseParent and the object name. Show receives them in that same order.
        /// </summary>
        private static int GuidePromptWhitLight(ILuaState lua)
        {
            float guideStdX = (float)lua.ToNumber(1);
            float guideStdY = (float)lua.ToNumber(2);
            float guideWidth = (float)lua.ToNumber(3);
            float guideHeight = (float)lua.ToNumber(4);
            float guideDelay = (float)lua.ToNumber(5);
            float offsetY = (float)lua.ToNumber(6);
            float offsetX = (float)lua.ToNumber(7);
            bool isUseParent = lua.ToBoolean(8);
            string strGoName = lua.ToString(9);

            Singleton<UIModulesManager>.GetSingleton().GuidePromptWhitLightSystem.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuidePromptWhitLightSystem.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            Singleton<UIModulesManager>.GetSingleton().GuidePromptWhitLightSystem.Show(guideStdX, guideStdY, guideWidth, guideHeight, guideDelay,offsetY,offsetX, isUseParent, strGoName);
            lua.PushInteger(Singleton<UIModulesManager>.GetSingleton().GuidePromptWhitLightSystem.mUserData);
            return 1;
        }
        private static int GetGuidePromptWhitLightResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1; 
        }
        /// <summary>
        /// Unlike the other Show functions, this one hides the module and stores the function ID
        /// before it reads its four arguments. Reading from the stack does not change the stack, so
        /// that order has no effect on the values read.
        /// </summary>
        private static int GuideUseJoyStickInAutoBattleSystem(ILuaState lua)
        {
            Singleton<UIModulesManager>.GetSingleton().GuideUseJoyStickInAutoBattleSystem.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuideUseJoyStickInAutoBattleSystem.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            string resDesc = lua.ToString(1);
            float offsetX = (float)lua.ToNumber(2);
            float offsetY = (float)lua.ToNumber(3);
            float mengbanOffsetY = (float)lua.ToNumber(4);
            Singleton<UIModulesManager>.GetSingleton().GuideUseJoyStickInAutoBattleSystem.Show(resDesc, offsetX, offsetY, mengbanOffsetY);
            lua.PushInteger(Singleton<UIModulesManager>.GetSingleton().GuideUseJoyStickInAutoBattleSystem.mUserData);
            return 1;
        }
        private static int GetGuideUseJoyStickInAutoBattleSystemResult(ILuaState lua)
        {
            int funNum = lua.ToInteger(1);
            lua.PushBoolean(true);
            return 1; 
        }

        /// <summary>
        /// Position 9 is read as the effect path and position 10 as isDelayHide, so each comes
        /// from its own script argument.
        /// </summary>
        private static int ShowGuideClickChapterBuild(ILuaState lua)
        {
            float guideBtnOriX = (float)lua.ToNumber(1);
            float guideBtnOriY = (float)lua.ToNumber(2);
            float guideModelOriX = (float)lua.ToNumber(3);
            float guideModelOriY = (float)lua.ToNumber(4);
            float guideModelOriZ = (float)lua.ToNumber(5);
            float guideModelOriScale = (float)lua.ToNumber(6);
            float guideBtnCameraModeScaleScale = (float)lua.ToNumber(7);
            bool isUseFX = lua.ToBoolean(8);
            string strGuideFXPath = lua.ToString(9);
            // The ID is stored between the two argument reads; positions 1 to 10 are still read
            // from the stack unchanged.
            Singleton<UIModulesManager>.GetSingleton().GuideClickChapterBuildSystem.Hide();
            Singleton<UIModulesManager>.GetSingleton().GuideClickChapterBuildSystem.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            bool isDelayHide = lua.ToBoolean(10);

            Singleton<UIModulesManager>.GetSingleton().GuideClickChapterBuildSystem.Show(guideBtnOriX, guideBtnOriY, guideModelOriX,
                                guideModelOriY, guideModelOriZ, guideModelOriScale,
                                guideBtnCameraModeScaleScale, isUseFX, strGuideFXPath, isDelayHide);
            lua.PushInteger(Singleton<UIModulesManager>.GetSingleton().GuideClickChapterBuildSystem.mUserData);
            return 1;
        }

        /// <summary>
        /// Sets the static flag EmBattleSystem.mBindClickDropOperation from the boolean in argument
        /// 1.
        /// </summary>
        private static int BindEmbattleClickOperation(ILuaState lua)
        {
            EmBattleSystem.mBindClickDropOperation = lua.ToBoolean(1);
            return 1;
        }

        /// <summary>
        /// Pushes the main player's answer to CanSaoDangFB for the integer ID in argument 1.
        /// </summary>
        private static int CanSaoDangFB(ILuaState lua)
        {
            lua.PushBoolean(PlayState.mainPlayer.CanSaoDangFB(lua.ToInteger(1)));
            return 1;
        }

		private static int PointGuanKaPos(ILuaState lua)
		{
			return 1;
		}

		private static int GetGuanKaGuideClickInfo(ILuaState lua)
		{
			return 1;
		}

        /// <summary>
        /// Pushes whether the main player can claim the one-time task whose ID is in argument 1.
        /// </summary>
        private static int OnceTaskCanGet(ILuaState lua)
        {
            int OnceTaskID = lua.ToInteger(1);

            lua.PushBoolean(PlayState.mainPlayer.OnceTaskCanGet(OnceTaskID));

            return 1;
        }

        /// <summary>
        /// Fills three lists through WuJiangContainerSystem.GetWuJiang and pushes only the first
        /// entry of the first list, cast to int. The call expects that list to hold at least one
        /// ID.
        /// </summary>
        private static int GetWuJiangContainerFirstWuJiangIndex(ILuaState lua)
        {
            List<uint> allListHeroIDList = new List<uint>();
            List<uint> currentListHeroIDList = new List<uint>();
            List<uint> acquireConditionList = new List<uint>();

            WuJiangContainerSystem.GetWuJiang(allListHeroIDList, currentListHeroIDList, acquireConditionList);

            lua.PushInteger((int)allListHeroIDList[0]);

            return 1;
        }

        /// <summary>
        /// Same layout as SetEmBattleFirstWuJiangID: a count, then that many task IDs. The IDs go
        /// into a queue after it is cleared, so they keep the order the script gave them.
        /// </summary>
        private static int SetOnceTaskTopTaskID(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mPersistenLogicMember.mAllNeedSetTopOnceTaskID.Clear();

            int luanum = lua.ToInteger(1);

            for (int i = 1; i <= luanum; ++i)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mPersistenLogicMember.mAllNeedSetTopOnceTaskID.Enqueue(lua.ToInteger(i + 1));
            }

            return 0;
        }

        /// <summary>
        /// Daily-task version of SetOnceTaskTopTaskID. It fills mAllNeedSetTopDailyTaskID with the
        /// same count-then-IDs layout.
        /// </summary>
        private static int SetDailyTaskTopTaskID(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mPersistenLogicMember.mAllNeedSetTopDailyTaskID.Clear();

            int luanum = lua.ToInteger(1);

            for (int i = 1; i <= luanum; ++i)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mPersistenLogicMember.mAllNeedSetTopDailyTaskID.Enqueue(lua.ToInteger(i + 1));
            }

            return 0;
        }

        /// <summary>
        /// Passes the ID in argument 1 as an unsigned value and pushes the integer state that the
        /// main player reports for it.
        /// </summary>
        private static int GetDailyTaskState(ILuaState lua)
        {
            uint DailyTaskID = lua.ToUnsigned(1);

            lua.PushInteger(PlayState.mainPlayer.GetDailyTaskState(DailyTaskID));

            return 1;
        }

        /// <summary>
        /// Pushes true only if the player has at least one gold purchase left today and can pay for
        /// the next one. For example, with a daily maximum of 5 and 5 bought, 5 - 5 = 0 &lt; 1
        /// gives false. With 2 bought, the price is taken from the config for 3 and compared with
        /// mCurRMB.
        /// </summary>
        private static int DJSHasUseOnceTime(ILuaState lua)
        {
            if (Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday >= 1)
            {
                // The purchase count plus 1 picks the config of the next purchase, not the one
                // already made.
                if (Singleton<BuyXXXInRMBProperty>.GetSingleton().GetJinBiCfgByDay(PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1).RMB <= PlayState.mainPlayer.Attribute.mCurRMB)
                    lua.PushBoolean(true);
                else
                    lua.PushBoolean(false);
            }
            else
            {
                lua.PushBoolean(false);
            }

            return 1;
        }

        /// <summary>
        /// Finds a point behind targetUnit, at a distance of both body radii plus 0.3 plus
        /// inner_radius. For example, radii 0.5 and 1.0 with inner_radius 2 give 3.8 units. It then
        /// asks CommonUtils.GetAroundRandomPos for a random position between obj's position and
        /// that point.
        /// </summary>
        private static int GetTargetBackPos(ILuaState lua)
        {
            Unit obj = lua.ToUserData(1) as Unit;
            Unit targetUnit = lua.ToUserData(2) as Unit;
            float inner_radius = (float)lua.ToNumber(3);

            // Negating the model's forward vector gives the direction straight behind the target.
            Vector3 targetFront = -targetUnit.GetDynamicModel().mGameObject.transform.forward;
            targetFront = targetFront.normalized;
            Vector3 objPos = targetUnit.GetPosition() + targetFront * (obj.GetBodyRadius() + targetUnit.GetBodyRadius() + 0.3f + inner_radius);
            Vector3 randomPos = Vector3.zero;

            Vector3 posOne = obj.GetPosition();
            Vector3 posTwo = objPos;
            // If the first call returns false, it is called again with 3 as its fifth argument
            // instead of 0. The result of the second call is not checked.
            if (!CommonUtils.GetAroundRandomPos(posOne, posTwo, ref randomPos, 0, 0, 0, default(Vector3), 180))
                CommonUtils.GetAroundRandomPos(posOne, posTwo, ref randomPos, 0, 3f, 0, default(Vector3), 180);
            // The position goes back as a "(x,y,z)" string rather than as three numbers, so the
            // script has to parse it.
            lua.PushString(string.Format("({0},{1},{2})", randomPos.x, randomPos.y, randomPos.z));
            return 1;
        }

        /// <summary>
        /// Same close, store ID, open and push ID order as the Show functions, applied to
        /// ArenaFightShuomingUI.
        /// </summary>
        private static int ShowGuideArenaFightShuomingUI(ILuaState lua)
        {
            ArenaFightShuomingUI ui = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaFightShuomingUI>();
            ui.Close();
            ui.mUserData = Singleton<CoroutineScriptManager>.GetSingleton().GetFunID(lua);
            ui.Open();
            lua.PushInteger(ui.mUserData);

            return 1;
        }


        /// <summary>
        /// Finds parentName anywhere under the 2D UI root, sorts its direct children by local X,
        /// and returns the name of the leftmost, rightmost or middle child. It returns nil if the
        /// parent is not found, has no children, or argument 2 is not "left", "right" or "middle".
        /// </summary>
        private static int GetUIChildNodeNameByPosX(ILuaState lua)
        {
            string rtnName = null;
            //区分左中右
            string parentName = lua.ToString(1); //(Template1_4_4 , Template1_4_5)
            string TLRSign = lua.ToString(2); //(Template1_4_*)
            GameObject parentGo = CommonUtils.GetGameObject(Singleton<UIManager>.GetSingleton().UIRoot2D, parentName);

            if (null != parentGo)
            {
                List<Transform> childArrayList = new List<Transform>();
                for (int i = 0; i < parentGo.transform.childCount; i++)
                {
                    childArrayList.Add(parentGo.transform.GetChild(i));
                }
                if (childArrayList.Count > 0)
                {
                    childArrayList.Sort(GetUIChildNodePathByPosSort);
                    if (TLRSign.Equals("left"))
                    {
                        rtnName = childArrayList[0].name;
                    }
                    else if (TLRSign.Equals("right"))
                    {
                        rtnName = childArrayList[childArrayList.Count - 1].name;
                    }
                    else if (TLRSign.Equals("middle"))
                    {
                        // For an odd count this picks the true middle, since 3 children give
                        // (3+1)/2-1 = 1. For an even count it picks the left one of the two
                        // central children, since 4 give (4+1)/2-1 = 1.
                        rtnName = childArrayList[(childArrayList.Count + 1) / 2 - 1].name;
                    }
                }
            }

            if (rtnName != null)
            {
                lua.PushString(rtnName);
            }
            else
            {
                lua.PushNil();
            }

            return 1;
        }


        /// <summary>
        /// Sorts children from left to right by localPosition.x. Children at the same X are ordered
        /// by instance ID, so their relative order does not depend on the order they were found in.
        /// </summary>
        private static int GetUIChildNodePathByPosSort(Transform LeftTransform, Transform RightTransform)
        {
            if (LeftTransform.transform.localPosition.x > RightTransform.transform.localPosition.x)
            {
                return 1;
            }
            else if (LeftTransform.transform.localPosition.x < RightTransform.transform.localPosition.x)
            {
                return -1;
            }
            else
            {
                return LeftTransform.GetInstanceID() - RightTransform.GetInstanceID();
            }
        }

        /// <summary>  引导文字背景音效处理接口
        /// </summary>
        private static int PauseAllSoundEffect(ILuaState lua)
        {
            // Argument 1 goes straight to SoundManager.PauseSoundEffect as its boolean.
            Singleton<SoundManager>.GetSingleton().PauseSoundEffect(lua.ToBoolean(1));
            return 0;
        }

        private static int TiaoGuoYinDaoStateBeError(ILuaState lua)
        {
            // Writes the static flag GuideUI.TiaoGuoYinDaoStateBeError from argument 1, so the
            // value is shared by all GuideUI users.
            GuideUI.TiaoGuoYinDaoStateBeError = lua.ToBoolean(1);  // 设置跳过状态
            return 0;
        }

        /// <summary>
        /// Sets a persistent flag on NewZhangJieUI. This function and the next two only ever set
        /// their flags to true; nothing in this library clears them.
        /// </summary>
        private static int CloseViewZhangJieMovie(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().mPersistenLogicMember.mCloseViewZhangJieMovie = true;
            return 0;
        }

        private static int CloseAutoFightJingYing(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().mPersistenLogicMember.mCloseAutoFightJingYing = true;
            return 0;
        }

        private static int CloseSpecificFightJingYing(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().mPersistenLogicMember.mCloseSpecificFightJingYing = true;
            return 0;
        }

        /// <summary>
        /// Calls NewZhangJieUI's NanDuOnClick handler with the "PuTong" key, the same entry a click
        /// on that option would use.
        /// </summary>
        private static int GKPointNormalGKNan(ILuaState lua)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().NanDuOnClick("PuTong");
            return 0;
        }
    }
}
