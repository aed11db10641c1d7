/*
 * Base for objects a UIModelRoom can show: the virtual members default to doing nothing or
 * returning null, and SetRoom stores the owning room.
 */
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class UIRender
    {
        public UIModelRoom mUIModelRoom;

        virtual public void Destory()
        {
        }

        virtual public void Update()
        {
        }

        virtual public Transform GetTransform()
        {
            return null;
        }

        virtual public void SetRoom(UIModelRoom room)
        {
            mUIModelRoom = room;
        }
    }
}
