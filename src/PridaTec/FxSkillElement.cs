/*
 * Base for a timed track inside a skill phase: it holds events kept sorted by triggerTime,
 * advances its own clock in Update, and fires each event once through the virtual OnEvent when the
 * clock reaches its trigger time. A static counter shared by every element limits how many events
 * are processed while NGUITools.mOptimalRebuild is on. Reset rewinds the clock and handled flags.
 * dispose resets, disposes the events and drops the parent and comparer.
 */
namespace PridaTec
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class FxSkillElement : FxSkillBase
    {
        [NonSerialized]
        private FxSkillPhase mParent;
        [XmlAttribute]
        public string type;
        public List<FxSkillEvent> eventList = new List<FxSkillEvent>();
        [XmlIgnore]
        public FxSkillEventCompare eventCompare = new FxSkillEventCompare();
        [XmlIgnore]
        public bool isDead;
        [NonSerialized]
        private FxSkillElemDrawData m_drawData;

        /// <summary>
        /// Shared by every element and only raised in this class. Once it exceeds
        /// maxProcessEventCount (4) while mOptimalRebuild is on, no element fires events until it
        /// is lowered again.
        /// </summary>
        public static int curProcessEventCount = 0;
        [XmlIgnore]
        public float currentTime;
        private static int maxProcessEventCount = 4;
        /// <summary>
        /// Time after which Update marks the element dead. -1 means it never dies.
        /// </summary>
        [XmlIgnore]
        public float lifeTime;

        /// <summary>
        /// Sets the event's parent and re-sorts on every add, so the list stays ordered by
        /// triggerTime.
        /// </summary>
        public virtual void AddEvent(FxSkillEvent evnt)
        {
            evnt.parent = this;
            this.eventList.Add(evnt);
            this.eventList.Sort(this.eventCompare);
        }

        /// <summary>
        /// mDrawData should be set first, because each event's new draw data links to it. Any
        /// earlier event draw data is replaced.
        /// </summary>
        public void BuildDrawData()
        {
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                skillEvent.mDrawData = new FxSkillEventDrawData();
                skillEvent.mDrawData.mParent = this.mDrawData;
            }
        }

        public void DeleteEvent(FxSkillEvent evnt)
        {
            if (this.eventList.Contains(evnt))
            {
                this.eventList.Remove(evnt);
            }
        }

        /// <summary>
        /// Reset runs first, while the parent links still exist. After this, eventCompare is null,
        /// so AddEvent and SortEvent need a new comparer before they can be used.
        /// </summary>
        public override void dispose()
        {
            this.Reset();
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                skillEvent.dispose();
            }
            this.eventList.Clear();
            this.mParent = null;
            this.eventCompare = null;
        }

        public override void Draw(float width, float height)
        {
        }

        public bool HasEvent(string evntName)
        {
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                if (skillEvent.name == evntName)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void OnEvent(FxSkillEvent evnt)
        {
        }

        public virtual void Reset()
        {
            this.currentTime = 0f;
            this.isDead = false;
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                skillEvent.isHandled = false;
            }
        }

        public virtual void SortEvent()
        {
            if (this.eventList.Count > 0)
            {
                this.eventList.Sort(this.eventCompare);
            }
        }

        public virtual void Update(float deltaTime)
        {
            if (!this.isDead)
            {
                this.currentTime += deltaTime;
                // With the optimization off, every due event fires. With it on, nothing fires once
                // the shared counter is over the cap.
                if (!global::NGUITools.mOptimalRebuild || (curProcessEventCount <= maxProcessEventCount))
                {
                    for (int i = 0; i < this.eventList.Count; i++)
                    {
                        if (!this.eventList[i].isHandled && (this.currentTime >= this.eventList[i].triggerTime))
                        {
                            // An "effect" element's events are skipped when the skill's
                            // doEffectEvent is off, but they are still marked handled and counted.
                            if (this.parent.parent.doEffectEvent || (this.type != "effect"))
                            {
                                this.OnEvent(this.eventList[i]);
                            }
                            this.eventList[i].isHandled = true;
                            curProcessEventCount++;
                            // Example: with the counter at 3 and two due events, both fire, the
                            // counter reaches 5 and the loop stops. The cap can be passed by one.
                            if (global::NGUITools.mOptimalRebuild && (curProcessEventCount > maxProcessEventCount))
                            {
                                break;
                            }
                        }
                    }
                }
                // Death is checked after firing, so events due in the final frame still run.
                if ((this.currentTime >= this.lifeTime) && (this.lifeTime != -1f))
                {
                    this.isDead = true;
                }
            }
        }

        [XmlIgnore]
        public FxSkillPhase parent
        {
            get
            {
                return this.mParent;
            }
            set
            {
                this.mParent = value;
            }
        }

        [XmlIgnore]
        public FxSkillElemDrawData mDrawData
        {
            get
            {
                return this.m_drawData;
            }
            set
            {
                this.m_drawData = value;
            }
        }
    }
}
