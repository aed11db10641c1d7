/*
 * Opens a chain of UI screens in a fixed order, so the player can be taken straight to a nested
 * screen. Each BaseSubSeries subclass wraps one screen-opening call, and HandleOpenSeriesUIMoudle
 * keeps named queues of these steps. A builder method such as BattlefieldReplay clears its named
 * queue, enqueues steps from the outer screen to the inner one, calls Open with that name and
 * clears it again. Open dequeues and runs every step in turn and then removes the queue, so each
 * build runs once.
 */
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// One step of a series. The base Open does nothing, so a plain instance adds an empty step.
    /// </summary>
    public class BaseSubSeries
    {
        public BaseSubSeries()
        {
        }

        public virtual void Open()
        {

        }
    }

    public class JJCMainSeries: BaseSubSeries
    {
        public JJCMainSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaMainUI>().Open(false);
        }
    }

    /// <summary>
    /// Second step of Example, run after the arena main screen has been opened.
    /// </summary>
    public class JJCMainBuZhenSeries : BaseSubSeries
    {
        public JJCMainBuZhenSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1), -1, null);
        }
    }

    public class BuZhenWJDetialSeries : BaseSubSeries
    {
        /// <summary>
        /// Slot to open. It is cast to eFormationJob and also used as the index into mEmWuJiang,
        /// and defaults to 1.
        /// </summary>
        public int index = 1;

        public BuZhenWJDetialSeries()
        {
        }

        public override void Open()
        {
            // Reads the current battle formation from BuZhenUI's state and sets
            // PlayState.CurKengwei before opening. In a series this step is queued after the step
            // that opens BuZhenUI, as Example does.
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)index);
            PlayState.CurKengwei = (eFormationJob)index;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().Open(
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().mNonPersistenLogicMember.mCurEmBattle.mType,
                (eFormationJob)index,
                PlayState.mainPlayer.GetWuJiangDataByID(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[index]),
                ChangeWuJiangUI.TabType.PeiZhi,
                kengweiInfo);
        }
    }

    public class RiChangSeries : BaseSubSeries
    {
        public RiChangSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<RiChangActivityUI>().Open();
        }
    }
    

    public class BattlefieldEnterSeries : BaseSubSeries
    {
        public BattlefieldEnterSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
        }
    }

    public class NierEnterSeries : BaseSubSeries
    {
        public NierEnterSeries ()
        {
        }

        public override void Open()
        {
            // Refresh runs on the same module right after Open.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Open();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
        }
    }
    
    public class OutDoorEnterSeries : BaseSubSeries
    {
        public OutDoorEnterSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().Open(-1);
        }
    }

    public class BattlefieldSeries : BaseSubSeries
    {
        public BattlefieldSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Open();
        }
    }

    public class XiaGuSeries : BaseSubSeries
    {
        public XiaGuSeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Open();
        }
    }

    public class UnionMainSeries : BaseSubSeries
    {
        public UnionMainSeries()
        {
        }

        public override void Open()
        {
            // Looks up opening condition 14. If the player does not reach it, this step opens
            // nothing, but later steps in the same series still run.
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
            {
                return;
            }
            // A player who has a union gets the union scene; otherwise the create-union screen
            // opens.
            if (PlayState.mainPlayer.Attribute.mHaveUnion)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
            }
        }
    }

    public class UnionTaskUISeries : BaseSubSeries
    {
        public UnionTaskUISeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Open();
        }
    }

    public class YangChengMainUISeries : BaseSubSeries
    {
        public YangChengMainUISeries()
        {

        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiPeiYang>().Open(1, PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
        }
    }
    public class UpgredeUISeries : BaseSubSeries
    {
        public UpgredeUISeries()
        {
        }

        public override void Open()
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HunSiCaoZuo>().Open(HunSiCaoZuo.OpenTypeForHunSi.ShengJi, eFormationJob.EFJ_MainCommander, PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL));
        }
    }
    /// <summary>
    /// Singleton registry of named step queues. Every builder method calls GetSingleton() rather
    /// than using this, so each one acts on the shared instance.
    /// </summary>
    public class HandleOpenSeriesUIMoudle: Singleton<HandleOpenSeriesUIMoudle>
    {
        /// <summary>
        /// Keys for the named series, one for each builder method. They are mutable static fields,
        /// so changing one changes the key its builder uses.
        /// </summary>
        public static string mExampleViewWJDetial = "ExampleViewWJDetial";
        public static string mBattlefieldReplayDetial = "BattlefieldReplayDetial";
        public static string mUpgredeUIReplayDetial = "UpgredeUIReplayDetial";
        public static string mOpenTaskPanelDetial = "OpenTaskPanelDetial";
        public static string mOpenXiaGuReplayDetial = "OpenXiaGuReplayDetial";
        public static string mOpenNierReplayDetial = "OpenNierReplayDetial";
        public static string mOutDoorReplayDetial = "OutDoorReplayDetial";

        /// <summary>
        /// Maps a series name to its steps in opening order. A name is absent once its series has
        /// run or been cleared.
        /// </summary>
        private Dictionary<string, Queue<BaseSubSeries>> mAllSeries = new Dictionary<string, Queue<BaseSubSeries>>();

        public HandleOpenSeriesUIMoudle()
        {
        }

        /// <summary>
        /// Removing a name that is not present does nothing.
        /// </summary>
        public void ClearSeries(string name)
        {
            if (mAllSeries.ContainsKey(name))
            {
                mAllSeries.Remove(name);
            }
        }

        public void ClearSeries()
        {
            mAllSeries.Clear();
        }

        /// <summary>
        /// Creates the queue the first time a name is used. Steps run in the order they were added,
        /// and duplicates are not checked, so a step added twice opens its screen twice.
        /// </summary>
        public void AddSeries(string name, BaseSubSeries subSeries)
        {
            if (!mAllSeries.ContainsKey(name))
            {
                mAllSeries.Add(name, new Queue<BaseSubSeries>());
            }

            mAllSeries[name].Enqueue(subSeries);
        }
        
        /// <summary>
        /// An unknown name does nothing. A step added to the same name while the loop runs goes
        /// into the same queue and also runs, because Count is checked on each pass. If a step
        /// throws, the remaining steps stay queued under the name until it is cleared.
        /// </summary>
        public void Open(string seriesName)
        {
            if (mAllSeries.ContainsKey(seriesName))
            {
                Queue<BaseSubSeries> series = mAllSeries[seriesName];
                while (series.Count > 0)
                {
                    BaseSubSeries serie = series.Dequeue();
                    serie.Open();
                }

                mAllSeries.Remove(seriesName);
            }
        }
        
        /// <summary>
        /// Goes from the arena main screen to its formation screen, then to the detail of slot 1,
        /// the default index.
        /// </summary>
        public void Example()
        {
            // Clearing first drops any steps left under this name by an earlier build that was
            // never opened.
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mExampleViewWJDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mExampleViewWJDetial, new JJCMainSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mExampleViewWJDetial, new JJCMainBuZhenSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mExampleViewWJDetial, new BuZhenWJDetialSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mExampleViewWJDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mExampleViewWJDetial);
        }
        
        /// <summary>
        /// Opens the daily activity screen, then the battlefield entry screen, then battlefield
        /// matching.
        /// </summary>
        public void BattlefieldReplay()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mBattlefieldReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mBattlefieldReplayDetial, new RiChangSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mBattlefieldReplayDetial, new BattlefieldEnterSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mBattlefieldReplayDetial, new BattlefieldSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mBattlefieldReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mBattlefieldReplayDetial);
        }

        /// <summary>
        /// Same first two steps as BattlefieldReplay, ending on XiaGuXianFengMatchUI instead of
        /// battlefield matching.
        /// </summary>
        public void XiaGuReplay()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenXiaGuReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenXiaGuReplayDetial, new RiChangSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenXiaGuReplayDetial, new BattlefieldEnterSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenXiaGuReplayDetial, new XiaGuSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mOpenXiaGuReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenXiaGuReplayDetial);
        }

        /// <summary>
        /// Opens the daily activity screen, then NELYSystemUI, which is opened and refreshed.
        /// </summary>
        public void NierReplay()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenNierReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenNierReplayDetial, new RiChangSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenNierReplayDetial, new NierEnterSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mOpenNierReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenNierReplayDetial);
        }

        /// <summary>
        /// Opens the daily activity screen, then OutDoorMainUI.
        /// </summary>
        public void OutDoorReplay()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOutDoorReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOutDoorReplayDetial, new RiChangSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOutDoorReplayDetial, new OutDoorEnterSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mOutDoorReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOutDoorReplayDetial);
        }
        /// <summary>
        /// Opens the union step first, which is gated by opening condition 14, then UnionTaskUI.
        /// The task screen opens even when the union step returns early.
        /// </summary>
        public void OpenUnionTaskPanle()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenTaskPanelDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenTaskPanelDetial, new UnionMainSeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mOpenTaskPanelDetial, new UnionTaskUISeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mOpenTaskPanelDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mOpenTaskPanelDetial);
        }
        /// <summary>
        /// Opens KengWeiPeiYang for the normal formation, then HunSiCaoZuo in ShengJi mode for the
        /// main commander slot.
        /// </summary>
        public void UpgredeUIReplay()
        {
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mUpgredeUIReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mUpgredeUIReplayDetial, new YangChengMainUISeries());
            HandleOpenSeriesUIMoudle.GetSingleton().AddSeries(mUpgredeUIReplayDetial, new UpgredeUISeries());
            HandleOpenSeriesUIMoudle.GetSingleton().Open(mUpgredeUIReplayDetial);
            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries(mUpgredeUIReplayDetial);
        }
    }
}
