/*
 * Turns EN_MAP_PLAYER_TALK events for one player into EN_MAP_TIP events aimed at this unit's
 * minimap sprite. The receiver is registered in the constructor and unregistered in Destory before
 * the base clears it.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class MapPlayerUnit : MapBaseUnit
    {
        /// <summary>
        /// Matched against the event's GUID parameter; it is not set by the constructor, so the
        /// caller must set it.
        /// </summary>
        public int mPlayerGuid;

        public MapPlayerUnit(MapUI parent, GameObject root, GameObject gameObject, MapUnitType unitType) 
            : base(parent, root, gameObject, unitType)
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAP_PLAYER_TALK);
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Destory()
        {
            // The null check lets Destory run a second time, after the base has cleared the
            // receiver, without throwing.
            if (mEventReceiver != null)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_MAP_PLAYER_TALK);
            }
            base.Destory();
        }
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MAP_PLAYER_TALK:
                    {
                        // Events for other players are ignored; the GUID parameter is converted
                        // with Convert.ToInt32 before comparing.
                        if (Convert.ToInt32(evt.GetParam("GUID")) == this.mPlayerGuid)
                        {
                            Event mapTipEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                            // MapUnitKey is this unit's instance ID, which MapTipMgr passes to
                            // MapUI.GetMapUnit so the tip can follow this sprite.
                            mapTipEvent.AddParam("ID", 1);
                            mapTipEvent.AddParam("MapUnitKey", mInstanceID);
                            Singleton<EventManager>.GetSingleton().PostEvent(mapTipEvent);
                        }
                    }
                    break;
            }
            return true;
        }
    }
}
