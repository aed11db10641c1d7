/*
 * Picks the living WuJiang with the lowest ratio of current to maximum HP from the arena
 * controller's matchWuJiang list, points the guide overlay at it, and resumes the Lua coroutine on
 * EN_JIHUO_SELF_SUCCESS. If no WuJiang is alive, it posts EN_STATETRIGGER_RETURN to its own
 * receiver and ends through Triggered. Update keeps the overlay's particles moving, and Destory
 * tears the overlay down.
 */
using UnityEngine;
namespace PridaTec
{
    public class SelectWuJiangJiHuoTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        UI2DBase mUI2DBase;
        public SelectWuJiangJiHuoTrigger(TriggerStateType triggerStateType, int luaID,string describe)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);


            PlayState state = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState);
            // The current state's battle controller is read as an ArenaController, whose
            // matchWuJiang list supplies the candidates.
            ArenaController controller = state.BattleController as ArenaController;

            WuJiang wj = null;
            foreach (WuJiang temp in controller.matchWuJiang)
            {
                // Null and dead entries are skipped, and the first living entry becomes the
                // starting pick.
                if (temp != null && temp.IsDie == false)
                {
                    if (wj == null)
                        wj = temp;
                    else 
                    {
                        // The ratios are compared as floats. For example, 300/1000 gives 0.3,
                        // which beats an earlier 500/1000 at 0.5. The test is strictly less-than,
                        // so when two ratios are equal the earlier WuJiang stays.
                        float curHp = (float)(temp.Attribute.mCurHp) / (float)(temp.Attribute.mMaxHp);
                        float oldHp = (float)(wj.Attribute.mCurHp) / (float)(wj.Attribute.mMaxHp);
                        if (curHp < oldHp)
                            wj = temp;
                    }
                }
            }
            if (wj != null)
            {
                GameObject gameObj = GameObject.Find(string.Format("GameModelNode/{0}", wj.GetDynamicModel().GetGameObject().name));
                // If no matching model is found under GameModelNode, nothing is shown and nothing
                // is posted, so only EN_JIHUO_SELF_SUCCESS can finish the trigger.
                if (null != gameObj)
                {
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("GuideUI_JiHuo_SelectWJ", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                    Vector3 pos = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(gameObj.transform.position);
                    // Clearing z keeps only the viewport position, which the 2D camera maps back
                    // into UI space so that EffectNode lands over the chosen WuJiang.
                    pos.z = 0;
                    CommonUtils.GetGameObject(mUI2DBase, "EffectNode").transform.position = Singleton<UIManager>.GetSingleton()._2DCamera.ViewportToWorldPoint(pos);

                    GameObject jiantou = CommonUtils.GetGameObject(mUI2DBase, "EffectNode/JianTouNode");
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
                // The event is posted with this trigger's own receiver, so OnEvent handles it and
                // the Lua coroutine resumes without a selection.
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
                    // This uses unscaled time without restarting, so the effects keep playing even
                    // if the game's time scale is paused.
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
        }
    }
}
