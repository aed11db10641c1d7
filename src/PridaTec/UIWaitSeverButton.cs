using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A button that sends a request: WaitSever takes it out of touch until SeverReturn, when the
    /// reply has come (or the request was never sent), so a second tap cannot send it twice.
    /// </summary>
    public class UIWaitSeverButton : MonoBehaviour
    {
        private bool mWaiting = false;

        public void WaitSever()
        {
            mWaiting = true;
            SetTouchable(false);
        }

        public void SeverReturn()
        {
            if (mWaiting)
            {
                mWaiting = false;
                SetTouchable(true);
            }
        }

        private void SetTouchable(bool touchable)
        {
            Collider col = GetComponent<Collider>();
            if (null != col)
            {
                col.enabled = touchable;
            }
        }
    }
}
