/*
 * Passes its single object argument to the assigned delegate and does nothing while no delegate is
 * set.
 */
using UnityEngine;
using System;
using PridaTec;

namespace PridaTec
{
    public class EventDelegateHelper : MonoBehaviour
    {
        public delegate void Delegate(object param);
        public Delegate mDelegate;
        public void Handle(object param)
        {
            if (mDelegate != null)
            {
                mDelegate(param);
            }
        }
    }
}
