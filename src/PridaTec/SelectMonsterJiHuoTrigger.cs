/*
 * Shows a guide overlay pointing at a chosen monster and resumes the Lua coroutine when an
 * EN_JIHUO_SELF_SUCCESS event arrives. The constructor takes the first living, visible monster
 * with the given mGKGlobalID. It projects that monster's model position from the game camera into
 * the 2D UI camera and places an arrow and a description label there. If no such monster exists,
 * it posts EN_STATETRIGGER_RETURN to its own receiver, which ends the trigger through the same
 * path. Update keeps the overlay's particles running, and Destory hides and frees the overlay.
 */
using UnityEngine;
namespace PridaTec
{
    public class SelectMonsterJiHuoTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        UI2DBase mUI2DBase;
        public SelectMonsterJiHuoTrigger(TriggerStateType triggerStateType, int luaID, int monsterGKID, string describe)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);

            PlayState state = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState);
            BattleController controller = state.BattleController as BattleController;

            Monster monster = null;
            foreach (var unitPair in Singleton<UnitManager>.GetSingleton().GetAllUnits())
            {
                if (unitPair.Value.GetType() == UnitType.UT_Monster)
                {
                    Monster findMonster = unitPair.Value as Monster;
                    // Dead monsters and monsters whose dynamic model is inactive are skipped, so
                    // only a visible target can be picked.
                    if (findMonster.IsDie == false && findMonster.GetDynamicModel().GetActive() == true)
                    {
                        if (monsterGKID == findMonster.mGKGlobalID)
                        {
                            monster = findMonster;
                            break;
                        }
                    }
                }
            }

            if (monster != null)
            {
                // The model is looked up by name under GameModelNode. If it is not found, no
                // overlay is built and no return event is posted, so only EN_JIHUO_SELF_SUCCESS
                // can end the trigger.
                GameObject gameObj = GameObject.Find(string.Format("GameModelNode/{0}", monster.GetDynamicModel().GetGameObject().name));
                if (null != gameObj)
                {
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("GuideUI_JiHuo_SelectWJ", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                    Vector3 pos = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(gameObj.transform.position);
                    // The depth from the game camera is cleared so that only the viewport x and y
                    // carry over. The 2D camera's ViewportToWorldPoint then places EffectNode at
                    // the matching spot on screen.
                    pos.z = 0;
                    CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.position = Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(pos);

                    GameObject jiantou = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/JianTouNode");
                    // The arrow sits at a fixed offset from EffectNode and is turned -90 degrees
                    // about the z axis.
                    jiantou.transform.localPosition = new Vector3(90, 0, 0);
                    jiantou.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    jiantou.SetActive(true);

                    GameObject miaoshu = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/MiaoShuDown");
                    miaoshu.transform.localPosition = new Vector3(304, 37, 0);
                    miaoshu.SetActive(true);
                    miaoshu.transform.FindChild("Label").GetComponent<UILabel>().text = describe;
                    mUI2DBase.Show("");
                    
                }
            }
            else
            {
                // The event is posted with this trigger's own receiver, so OnEvent receives
                // EN_STATETRIGGER_RETURN and finishes the trigger without a selection.
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STATETRIGGER_RETURN), mEventReceiver);
            }
        }
        public override void Update()
        {
            if (mUI2DBase != null)
            {
                var particles = mUI2DBase.GameObject.GetComponentsInChildren<ParticleSystem>();
                foreach (var ps in particles)
                {
                    // Advancing by unscaled time without restarting keeps the effects moving even
                    // when the game's time scale is slowed or zero. GetComponentsInChildren
                    // already returns each child system, so children are not simulated a second
                    // time through withChildren.
                    ps.Simulate(Time.unscaledDeltaTime, false, false);
                }
            }
        }
        protected override void Triggered()
        {
            mTriggered = true;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }
        protected bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_STATETRIGGER_RETURN:
                case EEventName.EN_JIHUO_SELF_SUCCESS:
                    {
                        Triggered();
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        protected override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);
            mEventReceiver = null;
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }

            PlayState state = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState);
            BattleController controller = state.BattleController as BattleController;
        }
    }
}
