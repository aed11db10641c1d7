/*
 * Shows the same selection overlay as the monster version, but over a WuJiang handed in by the
 * caller, and resumes the Lua coroutine on EN_JIHUO_SELF_SUCCESS. A null WuJiang instead makes the
 * trigger post EN_STATETRIGGER_RETURN to itself, which ends it through the same Triggered path.
 * While the overlay is shown, Update advances its particles, and Destory hides and frees it.
 */
using UnityEngine;
namespace PridaTec
{
    public class SelectSpecialWuJiangJiHuoTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        UI2DBase mUI2DBase;
        public SelectSpecialWuJiangJiHuoTrigger(TriggerStateType triggerStateType, int luaID, string describe, WuJiang specialWj)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_SELF_SUCCESS);

            // The caller's WuJiang is used as given, with no death or visibility check made on it.
            WuJiang wj = specialWj;
            if (wj != null)
            {
                GameObject gameObj = GameObject.Find(string.Format("GameModelNode/{0}", wj.GetDynamicModel().GetGameObject().name));
                // If the model is not found under GameModelNode, no overlay appears and no return
                // event is posted, so only EN_JIHUO_SELF_SUCCESS can end the trigger.
                if (null != gameObj)
                {
                    mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI("GuideUI_JiHuo_SelectWJ", UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
                    Vector3 pos = Singleton<CameraManager>.GetSingleton().Camera.WorldToViewportPoint(gameObj.transform.position);
                    pos.z = 0;
                    // The viewport x and y from the game camera are reused in the 2D camera, which
                    // places EffectNode over the WuJiang on screen. z was cleared so that the game
                    // camera's depth does not carry over.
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
                    // Unscaled delta time keeps the guide effects animating while the game's time
                    // scale is reduced, and restart false continues each system from its current
                    // state.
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
            // The null check covers the paths where no overlay was ever created.
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }
        }
    }
}
