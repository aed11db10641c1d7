/*
 * Queues server announcements and scrolls them one at a time across a banner. OnEvent turns each
 * EN_ADD_SYSTEM_ANNOUNCEMENT into a timestamped item and keeps the queue sorted. Update is
 * registered in Init, so it runs even while the banner is closed. It opens the panel when items
 * are waiting, then moves the head of the queue into the label and starts a position tween. When
 * the tween ends, TweenPositionEnd hides the label so Update can take the next item, and it closes
 * the panel once the queue is empty.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// One queued announcement. time is taken at construction and breaks ties between items of the
    /// same level.
    /// </summary>
    internal class SysAnnonceItem
    {
        public int prioLevel{ get; private set; }
        public string content{ get; private set; }
        public DateTime time {get;private set;}

        public SysAnnonceItem(int level, string Content)
        {
            prioLevel = level;
            content = Content;
            time = System.DateTime.Now;
        }
    }
    public class SystemAnnouncement : BaseUI
    {
        private static string xiTongGongGaoPrefab = "XiTongGongGao";
        private static string content = "beiJing/clip/rongQi/content";
        public override void Init()
        {
            eventReciver = new EventReceiver(OnEvent);
            eventReciver.RegisterEvent(EEventName.EN_ADD_SYSTEM_ANNOUNCEMENT);

            mState = UIModulesState.init;
            // Update is removed only in UnInit, so the queue is polled for the whole life of the
            // module, not just while the banner is open.
            RegistUpdate();
        }

        public override void UnInit()
        {
            // Close runs while the event receiver and queue still exist. UnInit then drops any
            // announcements not yet shown.
            Close();
            eventReciver.UnregisterEvent(EEventName.EN_ADD_SYSTEM_ANNOUNCEMENT);

            mState = UIModulesState.unInit;

            mContentItems.Clear();
            mCurItem = null;
            UnRegistUpdate();
        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(xiTongGongGaoPrefab, UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.InValid);

            mContent = mUI2DBase.GameObject.transform.FindChild(content).GetComponent<UILabel>();
            mContent.text = "";
            // The label starts hidden. Update treats a hidden label as the sign that the banner is
            // free for the next item.
            mContent.gameObject.SetActive(false);

            mContentTweener = mContent.GetComponent<TweenPosition>();
            // TweenPositionEnd is called each time a scroll finishes.
            mContentTweener.onFinished.Add(new EventDelegate(TweenPositionEnd));

            // mBgWidth is the width of the label's parent widget. It sets how far the label must
            // travel to leave the banner.
            mBgWidth = mContent.transform.parent.transform.GetComponent<UIWidget>().width;

            mUI2DBase.Show("");

            mState = UIModulesState.open;
        }

        private void TweenPositionEnd()
        {
            // A tween that finishes after Close does nothing.
            if (UIModulesState.open != mState)
            {
                return;
            }
            if (null != mContent)
            {
                mContent.gameObject.SetActive(false);
            }
            mCurItem = null;

            // With nothing left queued, the panel closes. Update reopens it when the next
            // announcement arrives.
            if (mContentItems.Count == 0)
            {
                Close();
            }
        }

        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                mCurItem = null;
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName _eventName = evt.GetName();
            if (_eventName == EEventName.EN_ADD_SYSTEM_ANNOUNCEMENT)
            {
                CCMsg_SysAnnouncement systemAnnouncement = evt.GetParam("content") as CCMsg_SysAnnouncement;
                if (systemAnnouncement != null)
                {
                    // A notify_id of 0 means the message carries its own level. Any other id takes
                    // the level from the notify config, which is read with the dictionary indexer,
                    // so the id must be present there.
                    if (systemAnnouncement.notify_id == 0)
                    {
                        mContentItems.Add(new SysAnnonceItem(systemAnnouncement.level, systemAnnouncement.content));
                        // Sorts ascending by level and then by arrival time, so index 0 holds the
                        // lowest level and, among equal levels, the oldest. For example, items
                        // queued as level 2 then level 1 end up ordered level 1, level 2.
                        mContentItems.Sort((SysAnnonceItem a, SysAnnonceItem b) =>
                            {
                                if (a.prioLevel > b.prioLevel) return 1; 
                                else if (a.prioLevel < b.prioLevel) return -1; 
                                else
                                {
                                    if (a.time > b.time) return 1; 
                                    else if (a.time < b.time) return -1; 
                                    else return 0; 
                                } 
                            });
                    }
                    else
                    {
                        NotifyCfg notifyCfg = Singleton<NotifyCfgMgr>.GetSingleton().mNotifyCfgDictionary[systemAnnouncement.notify_id];
                        mContentItems.Add(new SysAnnonceItem(notifyCfg.mLevel, systemAnnouncement.content));
                        mContentItems.Sort((SysAnnonceItem a, SysAnnonceItem b) =>
                            {
                                if (a.prioLevel > b.prioLevel) return 1; 
                                else if (a.prioLevel < b.prioLevel) return -1; 
                                else
                                {
                                    if (a.time > b.time) return 1; 
                                    else if (a.time < b.time) return -1; 
                                    else return 0;
                                }
                            });
                    }
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
            if (mContentItems.Count == 0)
            {
                return;
            }

            // While the game reports IsJJCLike, the queue is held and nothing scrolls.
            if (GameManager.GetSingleton().IsJJCLike())
            {
                return;
            }

            if (UIModulesState.open != mState)
            {
                // Opening uses up this whole frame; the first item is shown on the next Update.
                Open();
                return;
            }

            // An active label means a scroll is still running.
            if (mContent.gameObject.activeSelf)
            {
                return;
            }
            mContent.text = mContentItems[0].content;
            mCurItem = mContentItems[0];
            // The item leaves the queue as soon as it is shown, so a Close during the scroll
            // discards it.
            mContentItems.RemoveAt(0);


            mContentTweener.from.x = 0;
            // The label travels from x 0 to minus the banner width plus its own width, so it ends
            // fully past the left edge. Duration is that distance divided by 60, giving 60 units
            // per second. For example, a 600-wide banner and a 300-wide text give to.x of -900 and
            // a 15 second scroll, after a 1.5 second delay.
            mContentTweener.to.x = -(mBgWidth + mContent.width);
            mContentTweener.duration = System.Math.Abs(mContentTweener.to.x - mContentTweener.from.x) / (60);
            mContentTweener.delay = 1.5f;
            // ResetToBeginning rewinds the tween. SetStartToCurrentValue then takes the start
            // position from where the label now is, before the label is shown and the tween
            // played.
            mContentTweener.ResetToBeginning();
            mContentTweener.SetStartToCurrentValue();
            mContent.gameObject.SetActive(true);

            mContentTweener.PlayForward();
        }

        private UILabel mContent;
        private TweenPosition mContentTweener;
        private EventReceiver eventReciver;
        private SysAnnonceItem mCurItem;
        /// <summary>
        /// Pending announcements, kept sorted so index 0 is the next to scroll.
        /// </summary>
        private List<SysAnnonceItem> mContentItems = new List<SysAnnonceItem>();

        private int mBgWidth;

    }
}
