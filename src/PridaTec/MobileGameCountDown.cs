/*
 * Counts down timers of whole seconds and renders them as text, draws screen-space lines and
 * rectangles with immediate-mode GL, and holds the data and per-frame timing for a skill made of
 * ordered phases. CountDownManager owns two lists: plain CountDown objects and CountDownWithLabel
 * wrappers. Each call to its Update advances every entry, and labeled entries also rewrite their
 * label text. FxSkill keeps its phases in one list and its hit phases in a second list. It
 * accumulates frame time before handing it to the active phase, and lays its phases end to end on
 * a timeline that FxSkillLevelsDrawData maps to pixel positions.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public static class ExtensionClass
    {
        /// <summary>
        /// Both bounds are exclusive: 5.5f.InRange(5f) is false because 5.5 is not less than 5 +
        /// 0.5, while 5.49f is in range.
        /// </summary>
        public static bool InRange(this float self, float center, float range=0.5f)
        {
            if (self>center-range && self<center + range)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Nothing here ticks on its own: a CountDown only moves when Update runs, and each countdown
    /// runs in whichever of the two lists its Create method put it into.
    /// </summary>
    public class CountDownManager : Singleton<CountDownManager>
    {
        public delegate void VoidDelegate();

        /// <summary>
        /// Keeps the remaining time twice: as day, hour, minute and second fields that Update
        /// borrows between, and as mRestTotalSecond, which Update and AddTime keep equal to the
        /// same amount and which time events are compared against.
        /// </summary>
        public class CountDown
        {
            public delegate void OnTimeEvent(float time);

            /// <summary>
            /// Keys are remaining-total-second thresholds; delegates added under an equal key are
            /// combined into one entry, so they fire together.
            /// </summary>
            private Dictionary<float, OnTimeEvent> mAllTimeEvent;

            public bool mPause;
            public int mRestDay;
            public int mRestHour;
            public int mRestMinute;
            public int mRestSecond;
            public int mRestTotalSecond;
            /// <summary>
            /// Holds the part of a second collected since the last one-second tick; Update carries
            /// the remainder over instead of dropping it.
            /// </summary>
            private float mTimeDelta;

            public bool mcontrol;
            //以xx：XX：XX：XX显示,该参数表示要显示的级别（本例可为1,2,3,4）
            private VoidDelegate mFinishHandle;
            private string mLabelFormat = "";
            private int mViewLevel = 2;

            /// <summary>
            /// Selects the ToString layout: 1 gives colon-separated fields, 2 gives text built from
            /// StrTable entries, and any other value gives an empty string.
            /// </summary>
            public int mToStringType = 1;

            /// <summary>
            /// The parts are stored as given and not normalized: passing second = 90 keeps
            /// mRestSecond at 90 and the total at 90, and Update then counts that field down from
            /// 90.
            /// </summary>
            public CountDown(int day, int hour, int minute, int second, VoidDelegate finishHandle = null, string labelFormat = "{0}", int viewLevel = 2, bool control = false)
            {
                this.mRestDay = day;
                this.mRestHour = hour;
                this.mRestMinute = minute;
                this.mRestSecond = second;
                this.mRestTotalSecond = this.mRestSecond + this.mRestMinute * 60 + this.mRestHour * 3600 + this.mRestDay * 24 * 3600;
                this.mFinishHandle = finishHandle;
                this.mLabelFormat = labelFormat;
                this.mViewLevel = viewLevel;
                this.mAllTimeEvent = new Dictionary<float, OnTimeEvent>();
                this.mcontrol = control;
            }

            /// <summary>
            /// Adds number seconds to the total, caps it at max unless max is -1, then splits the
            /// total back into parts. Example: a total of 3725 plus 100 is 3825, which gives 1
            /// hour, 3 minutes and 45 seconds. mTimeDelta is left unchanged, so the partial second
            /// in progress still counts.
            /// </summary>
            public void AddTime(int number, int max)
            {
                this.mRestTotalSecond += number;
                if ((max != -1) && (this.mRestTotalSecond > max))
                {
                    this.mRestTotalSecond = max;
                }
                this.mRestDay = this.mRestTotalSecond / (24 * 3600);
                this.mRestHour = (this.mRestTotalSecond - (this.mRestDay * 24 * 3600)) / 3600;
                this.mRestMinute = (this.mRestTotalSecond - (this.mRestDay * 24 * 3600) - (this.mRestHour * 3600)) / 60;
                this.mRestSecond = ((this.mRestTotalSecond - (this.mRestDay * 24 * 3600)) - (this.mRestHour * 3600)) - (this.mRestMinute * 60);
            }

            /// <summary>
            /// cont picks the clock: true uses scaled Time.deltaTime, so the countdown follows
            /// Time.timeScale, and false uses Time.unscaledDeltaTime. A paused countdown collects
            /// no time and fires neither events nor its finish handler.
            /// </summary>
            public void Update(bool cont = false)
            {
                if (this.mPause)
                {
                    return;
                }
                // Only the four parts are tested, not mRestTotalSecond, so the countdown runs
                // until every part is zero.
                if ((((this.mRestDay != 0) || (this.mRestHour != 0)) || (this.mRestMinute != 0)) || (this.mRestSecond != 0))
                {
                    this.mTimeDelta += cont
                        ? Time.deltaTime
                        : Time.unscaledDeltaTime;
                    // At most one second is taken off per call. A frame of 2.5 s still removes one
                    // second and leaves 1.5 in mTimeDelta, so the next call ticks again.
                    if (this.mTimeDelta > 1f)
                    {
                        this.mTimeDelta--;
                        // Borrows down the units when the smaller one is zero. Example: 1:00:00
                        // becomes 0:59:59, because the minutes and seconds are reset to 0x3b and
                        // the hour is decremented.
                        if (this.mRestSecond == 0)
                        {
                            if (this.mRestMinute == 0)
                            {
                                if (this.mRestHour == 0)
                                {
                                    // Reached only when hour, minute and second are all zero but
                                    // the day is not. Example: 1 day 00:00:00 becomes 0 days
                                    // 23:59:59.
                                    this.mRestDay--;
                                    this.mRestHour = 0x17;
                                    this.mRestMinute = 0x3b;
                                    this.mRestSecond = 0x3b;
                                }
                                else
                                {
                                    this.mRestHour--;
                                    this.mRestMinute = 0x3b;
                                    this.mRestSecond = 0x3b;
                                }
                            }
                            else
                            {
                                this.mRestMinute--;
                                this.mRestSecond = 0x3b;
                            }
                        }
                        else
                        {
                            this.mRestSecond--;
                        }
                        this.mRestTotalSecond--;
                        // Fires the first event found whose threshold is at or above the new
                        // remaining total, so at most one event entry fires per tick. The event
                        // receives its own key, not the current remaining time.
                        foreach (KeyValuePair<float, OnTimeEvent> pair in this.mAllTimeEvent)
                        {
                            if (pair.Key >= this.mRestTotalSecond)
                            {
                                pair.Value(pair.Key);
                                // The entry is removed while the dictionary is being enumerated,
                                // so the break right after it is what ends the loop before
                                // enumeration would go on.
                                this.mAllTimeEvent.Remove(pair.Key);
                                break;
                            }
                        }
                    }
                }
                else if (this.mFinishHandle != null)
                {
                    // Runs on the first Update after every part reaches zero; clearing the handler
                    // makes it fire once, even though Update keeps being called.
                    this.mFinishHandle();
                    this.mFinishHandle = null;
                }
            }

            /// <summary>
            /// A second call with the same time combines the new delegate into the existing entry
            /// instead of replacing it.
            /// </summary>
            public void AddTimeEvent(float time, OnTimeEvent timeEvent)
            {
                if (this.mAllTimeEvent.ContainsKey(time))
                {
                    this.mAllTimeEvent[time] = (OnTimeEvent) Delegate.Combine(this.mAllTimeEvent[time], timeEvent);
                }
                else
                {
                    this.mAllTimeEvent.Add(time, timeEvent);
                }
            }

            /// <summary>
            /// Tests the same four-part zero condition that Update uses to decide on calling the
            /// finish handler.
            /// </summary>
            public bool Finish()
            {
                return ((((this.mRestDay == 0) && (this.mRestHour == 0)) && (this.mRestMinute == 0)) && (this.mRestSecond == 0));
            }

            public override string ToString()
            {
				// Each view level includes all the lower ones. Example: with level 2, 1 h 5 m 3 s
				// shows "05:03", and the hour is hidden but still counted. With level 3, the same
				// time shows "01:05:03".
				if(1 == mToStringType)
				{
		                string timeText = "";
		                if (this.mViewLevel >= 4)
		                {
		                    if (this.mRestDay < 10)
		                    {
		                        timeText = timeText + "0" + this.mRestDay + ":";
		                    }
		                    else
		                    {
		                        // This branch assigns instead of appending. That is fine only
		                        // because days come first and timeText is still empty here.
		                        timeText = this.mRestDay + ":";
		                    }
		                }
		                // Values under 10 get a leading "0". A value of 10 or more is appended as
		                // it is, so days can take more than two digits.
		                if (this.mViewLevel >= 3)
		                {
		                    if (this.mRestHour < 10)
		                    {
		                        timeText = timeText + "0" + this.mRestHour + ":";
		                    }
		                    else
		                    {
		                        timeText = timeText + this.mRestHour + ":";
		                    }
		                }
		                if (this.mViewLevel >= 2)
		                {
		                    if (this.mRestMinute < 10)
		                    {
		                        timeText = timeText + "0" + this.mRestMinute + ":";
		                    }
		                    else
		                    {
		                        timeText = timeText + this.mRestMinute + ":";
		                    }
		                }
		                if (this.mViewLevel >= 1)
		                {
		                    if (this.mRestSecond < 10)
		                    {
		                        timeText = timeText + "0" + this.mRestSecond;
		                    }
		                    else
		                    {
		                        timeText = timeText + this.mRestSecond;
		                    }
		                }
		                // mLabelFormat gets the time string as {0}, so a format such as "Left {0}"
		                // wraps it in other text.
		                return string.Format(this.mLabelFormat, timeText);
				}
				else if(2 == mToStringType)
				{
					// Each unit is written only when it or the next larger unit is nonzero.
					// Example: 1 day 0 h 0 m 5 s at level 4 gives the day text, an hour text of
					// "00" because the day is nonzero, no minute text, and the second text.
					string timeText ="";
				
					if (this.mViewLevel >= 4)
                    {
						if(this.mRestDay > 0)
						{
				            // The day count is passed unpadded; the hour, minute and second values
				            // below get a leading "0" when under 10.
				            timeText = string.Format(StrTable.getStr(100089,"Code.txt"), this.mRestDay);
						}
                    }
                    if (this.mViewLevel >= 3)
                    {
						if(this.mRestHour > 0||this.mRestDay > 0)
						{
		                    timeText = timeText + string.Format(StrTable.getStr(100090,"Code.txt"), ((mRestHour < 10) ? "0" : "") + this.mRestHour.ToString());
						}
                    }
                    if (this.mViewLevel >= 2)
                    {
						// Minutes are not shown just because days are nonzero; only a nonzero
						// minute or hour brings them in.
						if(this.mRestMinute > 0||this.mRestHour >0)
						{
		                    timeText = timeText + string.Format(StrTable.getStr(100067,"Code.txt"), ((mRestMinute < 10) ? "0" : "") + this.mRestMinute.ToString());
						}
                    }
                    if (this.mViewLevel >= 1)
                    {
						if(this.mRestSecond > 0||this.mRestMinute >0)
						{
		                    timeText = timeText + string.Format(StrTable.getStr(100068,"Code.txt"), ((mRestSecond < 10) ? "0" : "") + this.mRestSecond.ToString());
						}
                    }
					// Once everything reaches zero, timeText is empty and the label shows only the
					// format's own text.
					return string.Format(mLabelFormat,  timeText);
				}
				else
				{
					return "";
				}
            }

            /// <summary>
            /// Clears only the finish handler, so a countdown handled this way never calls it
            /// again. Time events and the remaining time are kept.
            /// </summary>
            public void Destory()
            {
                this.mFinishHandle = null;
            }
        }

        /// <summary>
        /// Pairs a countdown with a UILabel that is rewritten on every Update, including while the
        /// countdown is paused or finished.
        /// </summary>
        public class CountDownWithLabel
        {
            public CountDown mCountDown;

            private UILabel mText;

            /// <summary>
            /// Passed as the cont argument of CountDown.Update, so true makes this countdown follow
            /// scaled game time.
            /// </summary>
            public bool mcontrol;

            public CountDownWithLabel(CountDown cd, UILabel text, bool control = false)
            {
                this.mCountDown = cd;
                this.mText = text;
                this.mcontrol = control;
            }

            public void Update()
            {
                this.mCountDown.Update(this.mcontrol);
                // Text is taken from ToString after the tick, so the label shows the time left
                // after this frame's step.
                this.mText.text = this.mCountDown.ToString();
            }
        }

        /// <summary>
        /// Plain countdowns are always updated with cont = false, so they run on unscaled time.
        /// </summary>
        private List<CountDown> mAllCD = new List<CountDown>();
        private List<CountDownWithLabel> mAllCDL = new List<CountDownWithLabel>();

        public CountDownManager()
        {
        }

        /// <summary>
        /// Plain countdowns are advanced before labeled ones; each list is walked by index in
        /// insertion order.
        /// </summary>
        public void Update()
        {
            for (int i = 0; i < mAllCD.Count; i++)
            {
                mAllCD[i].Update(false);
            }
            for (int j = 0; j < mAllCDL.Count; j++)
            {
                mAllCDL[j].Update();
            }
        }

        /// <summary>
        /// Splits a raw second count into parts. Example: 90061 gives 1 day (86400), 1 hour (3600),
        /// 1 minute and 1 second.
        /// </summary>
        public CountDown CreateCountDown(int second, VoidDelegate finishHandle = null, int viewLevel = 2)
        {
            // A negative count is logged as an exception, but creation still goes on with the
            // negative parts that the division produces.
            if (second < 0)
            {
                Debug.LogException(new Exception("you are stupid!!!"));
            }
            int day = second/(3600*24);
            int hour = (second - day*3600*24)/3600;
            int minute = (second - day * 3600 * 24 - hour * 3600) / 60;
            int sec = second - day * 3600 * 24 - hour * 3600 - minute * 60;
            // labelFormat keeps its "{0}" default here, so ToString returns the bare time text.
            CountDown item = new CountDown(day,hour,minute,sec,finishHandle,viewLevel:viewLevel);
            this.mAllCD.Add(item);
            return item;
        }
        //传入时，分，秒
        public CountDown CreateCountDown(int hour, int minute, int second, VoidDelegate finishHandle = null, int viewLevel = 2)
        {
            // The parts are not normalized: minute = 75 is kept as 75 minutes, while the total
            // still counts 4500 seconds.
            CountDown item = new CountDown(0, hour, minute, second, finishHandle, viewLevel:viewLevel);
            this.mAllCD.Add(item);
            return item;
        }
        //传入天，时，分，秒
        public CountDown CreateCountDown(int day, int hour, int minute, int second, VoidDelegate finishHandle = null, int viewLevel = 2)
        {
            CountDown item = new CountDown(day, hour, minute, second, finishHandle, viewLevel: viewLevel);
            this.mAllCD.Add(item);
            return item;
        }

        /// <summary>
        /// The same split as CreateCountDown(int second), but the countdown goes into the labeled
        /// list. control is given to both the CountDown and the wrapper, and only the wrapper's
        /// copy picks the clock on each tick.
        /// </summary>
        public CountDownWithLabel CreateCountDownLabel(int second, UILabel text = null, UILabel shadow = null, VoidDelegate finishHandle = null, string labelFormat = "{0}", int viewLevel = 2, bool control = false)
        {
            if (second < 0)
            {
                Debug.LogException(new Exception("you are stupid!!!"));
            }
            int day = second / (3600 * 24);
            int hour = (second - day * 3600 * 24) / 3600;
            int minute = (second - day * 3600 * 24 - hour * 3600) / 60;
            int sec = second - day * 3600 * 24 - hour * 3600 - minute * 60;
            CountDownWithLabel item = new CountDownWithLabel(new CountDown(day, hour, minute, sec, finishHandle
                                                                           , labelFormat, viewLevel, control)
                                                             , text
                                                             , control);
            this.mAllCDL.Add(item);
            return item;
        }

        public CountDownWithLabel CreateCountDownLabel(int hour, int minute, int second, UILabel text = null, UILabel shadow = null, VoidDelegate finishHandle = null, string labelFormat = "{0}", int viewLevel = 2)
        {
            // No control argument is passed, so this countdown runs on unscaled time.
            CountDownWithLabel item = new CountDownWithLabel(new CountDown(0, hour, minute, second, finishHandle, labelFormat, viewLevel), text);
            this.mAllCDL.Add(item);
            return item;
        }

        /// <summary>
        /// 带天数的倒计时
        /// </summary>
        public CountDownWithLabel CreateCountDownLabelHasDay(int day, int hour, int minute, int second, UILabel text = null, UILabel shadow = null, VoidDelegate finishHandle = null, string labelFormat = "{0}", int viewLevel = 2)
        {
            // Day, hour, minute and second are stored as given; a viewLevel of at least 4 is
            // needed for the day to appear in the text.
            CountDownWithLabel item = new CountDownWithLabel(new CountDown(day, hour, minute, second, finishHandle, labelFormat, viewLevel), text);
            this.mAllCDL.Add(item);
            return item;
        }

        /// <summary>
        /// Clearing the finish handler first means a deleted countdown never fires it, even if some
        /// other code keeps a reference and calls Update.
        /// </summary>
        public void Delete(CountDown cd)
        {
            cd.Destory();
            this.mAllCD.Remove(cd);
        }

        public void Delete(CountDownWithLabel cw)
        {
            cw.mCountDown.Destory();
            this.mAllCDL.Remove(cw);
        }

        /// <summary>
        /// Walks the subtree depth first in child order and appends every GameObject named name,
        /// the starting node included. The caller's list is added to and never cleared, so repeated
        /// calls collect duplicates.
        /// </summary>
        public void FindChilds(GameObject node, string name, ref List<GameObject> findChilds)
        {
            if (node.name == name)
            {
                findChilds.Add(node);
            }
            int childCount = node.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                this.FindChilds(node.transform.GetChild(i).gameObject, name, ref findChilds);
            }
        }
    }

    /// <summary>
    /// Draws colored lines and rectangles in screen pixel coordinates with Unity's immediate-mode
    /// GL, using one material created when the object is constructed.
    /// </summary>
    public class EditDrawer : BaseComponent
    {
        private Material mMaterial;

        /// <summary>
        /// The material uses the built-in hidden colored shader and is marked HideAndDontSave, so
        /// it is not saved with a scene and is not unloaded with one. Its blend, cull and
        /// depth-write properties are set through the shader's integer properties.
        /// </summary>
        public EditDrawer()
        {
            Shader shader = Shader.Find("Hidden/Internal-Colored");
            mMaterial = new Material(shader);
            mMaterial.hideFlags = HideFlags.HideAndDontSave;
            mMaterial.SetInt("_SrcBlend", 5);
            mMaterial.SetInt("_DstBlend", 10);
            mMaterial.SetInt("_Cull", 0);
            mMaterial.SetInt("_ZWrite", 0);
            mType = FxComponentType.GLDraw_CMT;
        }

        /// <summary>
        /// Begin pushes a matrix and End pops it, so the two must be called in pairs. Each draw
        /// method below also pushes and pops its own matrix and pass, so it can run outside such a
        /// pair.
        /// </summary>
        public void Begin()
        {
            GL.PushMatrix();
            mMaterial.SetPass(0);
            // GL.LoadPixelMatrix maps vertex x and y to screen pixels with the origin at the
            // bottom left, which is why every vertex below uses z = 0.
            GL.LoadPixelMatrix(); 
        }

        public void End()
        {
            GL.PopMatrix();
        }

        /// <summary>
        /// Every draw method follows the same order: push matrix, set pass 0, load the pixel
        /// matrix, emit vertices, end and pop. Emitting vertices before SetPass would draw them
        /// without this material.
        /// </summary>
        public void DrawLine(Color color, Vector2 start, Vector2 end)
        {
            GL.PushMatrix(); 
            mMaterial.SetPass(0); 
            GL.LoadPixelMatrix(); 
 
            GL.Begin(GL.LINES); 
            GL.Color(color); 
            GL.Vertex3(start.x, start.y,0);
            GL.Vertex3(end.x, end.y,0); 
            GL.End(); 
            GL.PopMatrix(); 
        }

        /// <summary>
        /// GL.LINES takes vertices in pairs, so the outline is four segments, eight vertices, going
        /// corner to corner around the box given by two opposite corners.
        /// </summary>
        public void DrawRect(Color color, Vector2 start, Vector2 end)
        {
            GL.PushMatrix();
            mMaterial.SetPass(0);
            GL.LoadPixelMatrix();

            GL.Begin(GL.LINES);
            GL.Color(color);
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, start.y, 0);

            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);

            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, end.y, 0);

            GL.Vertex3(start.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);  
            GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// The Rect is turned into corners (x, y) and (x + width, y + height), then drawn the same
        /// way as the Vector2 overload.
        /// </summary>
        public void DrawRect(Color color,Rect rect)
        {
            Vector2 start = new Vector2();
            Vector2 end = new Vector2();
            start.x = rect.x;
            start.y = rect.y;
            end.x = rect.x + rect.width;
            end.y = rect.y + rect.height;
 
            GL.PushMatrix();
            mMaterial.SetPass(0);
            GL.LoadPixelMatrix();

            GL.Begin(GL.LINES);
            GL.Color(color);
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, start.y, 0);

            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);

            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, end.y, 0);

            GL.Vertex3(start.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);
            GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// Fills the box as two triangles: (start.x, end.y), start, end, and then (end.x, start.y),
        /// end, start. Together they cover both halves of the diagonal from start to end.
        /// </summary>
        public void FillRect(Color color, Vector2 start, Vector2 end)
        {
            GL.PushMatrix();
            mMaterial.SetPass(0);
            GL.LoadPixelMatrix();

            GL.Begin(GL.TRIANGLES);
            GL.Color(color);
            GL.Vertex3(start.x, end.y,0);
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);
            GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// Converts the Rect to corners in the same way as DrawRect(Color, Rect), then emits the
        /// same two triangles as the Vector2 FillRect.
        /// </summary>
        public void FillRect(Color color,Rect rect)
        {
            Vector2 start = new Vector2();
            Vector2 end = new Vector2();
            start.x = rect.x;
            start.y = rect.y;
            end.x = rect.x + rect.width;
            end.y = rect.y + rect.height;
    
            GL.PushMatrix();
            mMaterial.SetPass(0);
            GL.LoadPixelMatrix();

            GL.Begin(GL.TRIANGLES);
            GL.Color(color);
            GL.Vertex3(start.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(end.x, start.y, 0);
            GL.Vertex3(end.x, end.y, 0);
            GL.Vertex3(start.x, start.y, 0);
            GL.End();
            GL.PopMatrix();
        }
    }

    /// <summary>
    /// Only level and skillPhaseList are written to XML. Every other field carries XmlIgnore, and
    /// several also carry NonSerialized, so runtime state such as timers, flags and the hit list
    /// has to be rebuilt after loading.
    /// </summary>
    public class FxSkill : FxSkillBase
    {
        [System.Xml.Serialization.XmlAttributeAttribute]
        public int level;
        public List<FxSkillPhase> skillPhaseList = new List<FxSkillPhase>();
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public uint skillId;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public EUNIT_SKILL_INDEX skillIndex;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool fromRemote; 


        [System.Xml.Serialization.XmlIgnoreAttribute]
        public static int hitId = 0;
        [NonSerialized]
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private int mHitIndex = 0;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public float mCurTime;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public float mSkillWuDiTime;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public bool mInSkillWuDi;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public float mSkillMianYiShouKongStartTime; //免疫眩晕的开始时间
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public bool mInMianYiShouKong;
        /// <summary>
        /// Shared by every FxSkill instance; the constructor and Reset each increment it and copy
        /// it into mID, so every construction or reset gets a new number.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private static int mGuid;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int mID;
        [NonSerialized]
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public int mSkillGuid;

        public  bool SkillENDed;

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public SkillPhaseType activePhaseType;

        [System.Xml.Serialization.XmlIgnoreAttribute]
		public Unit mSkillBeginTarget;

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public FxSkillPhase activePhase;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool setActive;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isMovieSkill;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isDead;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isDestoryEffect;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public SkillType skillType;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public FxDynamicModel sourceFxDynamicModel;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public FxDynamicModel desFxDynamicModel;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool followUpSkill=false;
        //---Edit Feature-------------------------------------------------------
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public string skillName = "";
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool hasSpecialEvent = true;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isMovieEnableSoundEffect = true;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool doEffectEvent = true;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int sourceActorId = -1; 
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Vector3 followUpSkillDestPos = Vector3.zero;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Quaternion followUpSkillDestRotate = Quaternion.identity;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Vector3 followUpSkillSrcPos = Vector3.zero;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Quaternion followUpSkillSrcRotate = Quaternion.identity;
        /// <summary>
        /// While playing outside a movie, Update adds each frame's time here and returns early
        /// until the sum reaches 0.09 s, then runs once with the whole sum.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        private float AllowUpdateTime = 0;//动作累积的时间，如果前一帧没来得及刷新，会计算下一帧的并成
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public float mSpeed = 1;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool canBreak;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public bool enableBreak;
		[System.Xml.Serialization.XmlIgnoreAttribute]
		public bool activePhaseEnd;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isBreak;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isSkillWuDi;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool isSkillMianKong;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool mUseDefaultRootMotion = true;

        [System.Xml.Serialization.XmlIgnoreAttribute]
        public Quaternion mHitEffectQuaternion = Quaternion.identity;//强制受击施法方向，用于点地面释放技能
        [System.NonSerialized]
        private FxSkillLevels mParent;
        [System.NonSerialized]
        private FxSkillDrawData m_drawData;
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public FxSkillLevels parent
        {
            set 
            { 
                this.mParent = value;
            }
            get
            { 
                return this.mParent;
            }
        }
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public FxSkillDrawData mDrawData
        {
            set
            {
                m_drawData = value;
            }
            get
            {
                return m_drawData;
            }
        }
        /// <summary>
        /// Holds the hit-type phases of skillPhaseList. It is ignored by XML and filled only by
        /// AddSkillPhase and CloneTo, so phases loaded some other way must be added through one of
        /// those for GetSkillPhase(hit) to find them.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public List<FxSkillPhase> skillHitPhaseList = new List<FxSkillPhase>();
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public bool mHadRetrived=false;

        public FxSkill()
        {
            mGuid++;
            mID = mGuid;
        }

        /// <summary>
        /// A null phase is ignored. Otherwise the phase gets this skill as its parent and is
        /// appended to skillPhaseList, and also to skillHitPhaseList when it is a hit phase.
        /// </summary>
        public void AddSkillPhase(FxSkillPhase skillPhase)
        {
            if (skillPhase != null)
            {
                skillPhase.parent = this;
                if (skillPhase.name == SkillPhaseType.hit)
                {
                    skillHitPhaseList.Add(skillPhase);
                }
                skillPhaseList.Add(skillPhase);
            }
        }

        /// <summary>
        /// Removes the phase from both lists; calling Remove on a list that does not hold it does
        /// nothing.
        /// </summary>
        public void DeleteSkillPhase(FxSkillPhase skillPhase)
        {
            if (skillPhase != null)
            {
                skillPhaseList.Remove(skillPhase);
                skillHitPhaseList.Remove(skillPhase);
            }
        }

        /// <summary>
        /// Hit phases are handed out in turn. Example: with three hit phases, successive calls
        /// return indexes 0, 1, 2, and then 0 again. For any other type, the first phase in list
        /// order with that name is returned, or null if there is none.
        /// </summary>
        public FxSkillPhase GetSkillPhase(SkillPhaseType phasetype)
        {
            FxSkillPhase ret = null;
            if (phasetype == SkillPhaseType.hit)
            {
                // mHitIndex belongs to this FxSkill, so each skill keeps its own round-robin over
                // its hit phases.
                if (mHitIndex >= skillHitPhaseList.Count)
                { 
                    mHitIndex = 0; 
                }
                // With no hit phases, this returns null and leaves mHitIndex at 0.
                if (mHitIndex < skillHitPhaseList.Count)
                {
                    ret = skillHitPhaseList[mHitIndex]; 
                    mHitIndex++; 
                }
            }
            else
            {
                foreach (FxSkillPhase skillPhase in skillPhaseList)
                {
                    if (skillPhase.name == phasetype)
                    {
                        ret = skillPhase;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Returns the name of the first action element of the perform phase, or an empty string
        /// when there is no perform phase or it has no actions.
        /// </summary>
        public string GetActionName()
        {
            FxSkillPhase phase = GetSkillPhase(SkillPhaseType.perform);
            if (phase != null && phase.actionElemList.Count != 0)
            {
                return phase.actionElemList[0].name;
            }
            return "";
        }
        /// <summary>
        /// deltaTime is scaled by mSpeed first and then passed through SceneEffectManager for the
        /// source actor's GameObject, and only that result is accumulated. The order matters,
        /// because the 0.09 s hold below is measured in adjusted time.
        /// </summary>
        public void Update(float deltaTime)
        {
            deltaTime *= mSpeed;

            FxDynamicModel dynaModel = FxDyanmcModelManager.Instance().GetDynamicModel(this.sourceActorId);
            if (null != dynaModel)
            {
                deltaTime = Singleton<SceneEffectManager>.GetSingleton().adjustedDeltaTime(deltaTime, dynaModel.GetGameObject());
            }
            //因为有了客户端预施法，所以防止第一帧来了，第二帧没来的情况下。逻辑错乱，我们叠加前一帧的时间
            if (Application.isPlaying && !MovieManager.mIsPlaing)
            {
                // Example with 0.033 s frames: the first two calls return after holding 0.033 and
                // 0.066, and the third runs with 0.099. A deltaTime of zero or less skips the hold
                // and releases whatever has piled up at once.
                AllowUpdateTime += deltaTime;
                if (deltaTime > 0 && AllowUpdateTime > 0 && AllowUpdateTime < 0.09f)
                {
                    return;
                }
                deltaTime = AllowUpdateTime;
                AllowUpdateTime = 0;
            }

            // The dead and inactive check comes after the accumulator has been emptied, so time
            // released while the skill is dead or inactive is dropped rather than kept.
            if (isDead || setActive == false)
            {
                return;
            }

            if (activePhase != null)
            {
                activePhase.Update(deltaTime);
            }

            // During play, a source model whose unit is gone marks the skill dead, but only when
            // hasSpecialEvent is set; the phase has already been updated on this frame.
            if (Application.isPlaying && sourceFxDynamicModel != null && sourceFxDynamicModel.mUnit == null && hasSpecialEvent)
            {
                isDead = true;
            }

			mCurTime += deltaTime;

			// The WuDi state ends once mCurTime reaches mSkillWuDiTime, for any time of 0 or more.
			if(mInSkillWuDi && mCurTime >= mSkillWuDiTime && mSkillWuDiTime >= 0)
			{
				mInSkillWuDi = false;
			}

			// This turns on only for a start time above 0, so a start time of 0 never switches it
			// on.
			if(!mInMianYiShouKong && mCurTime >= mSkillMianYiShouKongStartTime && mSkillMianYiShouKongStartTime > 0)
			{
				mInMianYiShouKong = true;
			}
        }

        /// <summary>
        /// Restores the skill for reuse: it resets every phase, unlinks itself as the source
        /// model's current skill, takes a new mID and sets the runtime flags back, with setActive
        /// set to true.
        /// </summary>
        public void Reset()
        {
            enableBreak = false;

            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.Reset();
            }

            FxDynamicModel dynaModel = FxDyanmcModelManager.Instance().GetDynamicModel(this.sourceActorId);
            if (null != dynaModel)
            {
                if (dynaModel.mCurSkill == this)
                {
                    dynaModel.mCurSkill = null;
                }
            }

            mGuid++;
            mID = mGuid; 
			mCurTime	= 0;
			mSkillWuDiTime = 0;
			mInSkillWuDi = false;
			mSkillMianYiShouKongStartTime = 0;
			mInMianYiShouKong = false;
            skillId = 0;
            isDead = false;
            isDestoryEffect = false;
            setActive = true;
            isBreak = false;
            sourceActorId = -1;
			canBreak = false;
			activePhaseEnd = false;
			activePhase = null;
            fromRemote = false; 
            doEffectEvent = true;
			mSkillBeginTarget = null;
            SkillENDed = false;
            skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
        }

        /// <summary>
        /// Disposes every phase and drops the active phase and the parent link, but keeps both
        /// phase lists.
        /// </summary>
        public override void dispose()
        {
            enableBreak = false;

            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.dispose();
            }

            activePhase = null;
            mParent = null;
        }

        public void SortEvent()
        {
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.SortEvent();
            }
        }

        /// <summary>
        /// Appends deep copies of each phase to the target's lists and rebuilds its hit list from
        /// the copies. The target must already exist; only level, skillName and the phases are
        /// copied. The copies get no parent here, and BuildRelation sets it.
        /// </summary>
        public void CloneTo(ref FxSkill skill)
        {
            skill.level = level;
            skill.skillName = skillName;
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                FxSkillPhase newPhase = new FxSkillPhase();
                phase.CloneTo(ref newPhase);
                skill.skillPhaseList.Add(newPhase);
                if (newPhase.name == SkillPhaseType.hit)
                {
                    skill.skillHitPhaseList.Add(newPhase);
                }
            }
        }
        
        /// <summary>
        /// Sets this skill as the parent of every phase and lets each phase link its own children;
        /// skillHitPhaseList is not refilled here.
        /// </summary>
        public void BuildRelation()
        {
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.parent = this;
                phase.BuildRelation();
            }
        }

        /// <summary>
        /// Lays the phases end to end on a timeline, and a lifeTime of -1 counts as 10. Example:
        /// lifetimes 2, -1 and 3 give the spans [0,2], [2,12] and [12,15]. The same -1 to 10 rule
        /// is repeated in GetTotalPhaseTime and GetSkillPhaseFromTime, so all three must change
        /// together.
        /// </summary>
        public void BuildDrawData()
        {
            float beginTime = 0;
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.mDrawData = new FxSkillPhaseDrawData();
                phase.mDrawData.mParent = mDrawData;
                phase.BuildDrawData();
                float lifeTime = 0;
                if (phase.lifeTime == -1)
                {
                    lifeTime = 10;
                }
                else
                {
                    lifeTime = phase.lifeTime;
                }
                beginTime += lifeTime;
                phase.mDrawData.mStartTime = (beginTime - lifeTime);
                phase.mDrawData.mEndTime = beginTime;
            }
        }

        /// <summary>
        /// Returns the largest number of action, effect and sound elements in any one unfolded
        /// phase, or 0 if all are folded. It reads phase.mDrawData, so BuildDrawData must have run
        /// first.
        /// </summary>
        public int GetMaxElemNum()
        {
            int count = 0;
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                int elemCount = 0;
                elemCount += phase.actionElemList.Count;
                elemCount += phase.effectElemList.Count;
                elemCount += phase.soundElemList.Count;
          
                if (count < elemCount && !phase.mDrawData.mIsFold)
                {
                    count = elemCount;
                }
            }
            return count;
        }

        /// <summary>
        /// With lifetimes 2, -1 and 3 this returns 15, the end of the last span that BuildDrawData
        /// lays out.
        /// </summary>
        public float GetTotalPhaseTime()
        {
            float time = 0;
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                if (phase.lifeTime == -1)
                {
                    time += 10;
                }
                else
                {
                    time += phase.lifeTime;
                }
            }
            return time;
        }

        /// <summary>
        /// Both ends of each span are inclusive and phases are checked in order, so a time on a
        /// boundary goes to the earlier phase. Example: with spans [0,2] and [2,12], time 2 returns
        /// the first phase; a time past the end returns null.
        /// </summary>
        public FxSkillPhase GetSkillPhaseFromTime(float time)
        {
            float start = 0;
            float end = 0;
            float beginTime = 0;
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                float lifeTime = 0;
                if (phase.lifeTime == -1)
                {
                    lifeTime = 10;
                }
                else
                {
                    lifeTime = phase.lifeTime;
                }
                beginTime += lifeTime;
                start = beginTime - lifeTime;
                end = beginTime;
                if (time >= start && time <= end)
                {
                    return phase;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the fold flag of every phase's draw data, so BuildDrawData must have run first.
        /// </summary>
        public void ExpandAllSkillPhase(bool expand)
        {
            foreach (FxSkillPhase phase in skillPhaseList)
            {
                phase.mDrawData.mIsFold = !expand;
            }
        }

		public override void Draw(float width, float height)
		{
			
		}
    }

    /// <summary>
    /// Requires subclasses to supply Draw; dispose does nothing unless a subclass overrides it, as
    /// FxSkill does.
    /// </summary>
    public abstract class FxSkillBase : BaseComponent
    {
        public abstract void Draw(float width,float height);

        public virtual void dispose()
        {
        }
    }

	public abstract class FxDrawDataBase
	{
		public bool mSelected;
		    #region Utils

        /// <summary>
        /// The base returns SDDT_Empty for every point; subclasses override it to hit-test their
        /// own regions.
        /// </summary>
        public virtual SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            return SkillDrawDataType.SDDT_Empty;
        }
		#endregion
	}

	/// <summary>
	/// Maps skill time to horizontal pixel positions: mScaleValue is pixels per unit of time, and
	/// mBasePos.x plus mTransValue is the offset.
	/// </summary>
	public class FxSkillLevelsDrawData : FxDrawDataBase
	{
        public Vector2 mBasePos = new Vector2(20, 10);
		

	    public float mScaleValue = 200;
		
		public float mWidth = 100;
		
		public float mHeight = 18;
		
		public float mTransValue = 0;

		public float mTotalHeight = 200;

        #region Utils
        /// <summary>
        /// With the defaults (scale 200, base x 20, offset 0), time 1.5 maps to 200 × 1.5 + 20 =
        /// 320.
        /// </summary>
        public float TimeToPos(float time)
        {
            return mScaleValue * time + mBasePos.x + mTransValue;
        }

        /// <summary>
        /// This is the inverse of TimeToPos: 320 maps back to (320 − 20) / 200 = 1.5. A mScaleValue
        /// of 0 would divide by zero.
        /// </summary>
        public float PosToTime(float pos)
        {
            return (pos - (mBasePos.x + mTransValue)) / mScaleValue;
        }

        public override SkillDrawDataType GetSelectRegionType(Vector2 pt)
        {
            // With the defaults, the main box runs from (60, 60) to (160, 78) and the fold box
            // from (50, 55) to (60, 65).
            Vector2 basepos = new Vector2(mBasePos.x + 40, mBasePos.y + 50);
			Vector2 start = new Vector2( basepos.x , basepos.y);
			Vector2 end = new Vector2(basepos.x + mWidth, basepos.y + mHeight);
			Vector2 start2 = new Vector2(basepos.x - 10, basepos.y - 5);
			Vector2 end2 = new Vector2(basepos.x, basepos.y + 5);

			// The main box is tested first, so it wins on any point the two boxes share.
			if (CommonUtils.IsPointInRect(pt, start, end))
			{
				return SkillDrawDataType.SDDT_SkillLevels;
			}
			if (CommonUtils.IsPointInRect(pt, start2, end2))
			{
				return SkillDrawDataType.SDDT_SkillLevelsFold;
			}

            return SkillDrawDataType.SDDT_Empty;
        }
        #endregion
	}
}
