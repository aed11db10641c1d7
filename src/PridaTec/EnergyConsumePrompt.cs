/*
 * Shows floating energy-change numbers on a 2D UI layer and reuses the prompt objects through a
 * pool. Init creates the UI and takes its "Prompt" child both as the clone template and as the
 * first free object. PopEnergyPromptInScene turns a world position into UI coordinates and passes
 * it to PopEnergyPrompt. PopEnergyPrompt formats the amount, takes a free object or clones the
 * template, and tweens it 100 units upward. Update returns one finished prompt per frame to the
 * free list. RetriveAll returns all of them at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace PridaTec
{
    public class EnergyConsumePrompt : Singleton<EnergyConsumePrompt>
    {
        private string mUIName = "EnergyPrompt";
        private UI2DBase mUI2DBase;
        private GameObject mGo;
        private string mPromptName = "Prompt";
        /// <summary>
        /// Each clone is named from this counter, which is incremented before use, so the first
        /// clone is named "2".
        /// </summary>
        private int count = 1;//避免被和谐

        private List<GameObject> mUsed = new List<GameObject>();
        private List<GameObject> mNoUsed = new List<GameObject>();


        public void Init()
        {
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_9000000, UI2DBase.IntractiveWhitSceneType.InValid);
            mGo = mUI2DBase.FindChild(mPromptName).gameObject;
            // The template is the first pooled object, so the first prompt is shown without
            // cloning.
            mNoUsed.Add(mGo);
            mUI2DBase.Show("");
        }

        public void UnInit()
        {
            mUI2DBase.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
            mUI2DBase = null;
            // The lists are only emptied here; Init must run again before the next pop, because
            // the template and pool come from the new UI.
            mUsed.Clear();
            mNoUsed.Clear();
        }
        
        public void RetriveAll()
        {
            for (int i = 0; i < mUsed.Count; ++i)
            {
                mUsed[i].SetActive(false);
                // The check keeps an object from entering the free list twice.
                if (!mNoUsed.Contains(mUsed[i]))
                {
                    mNoUsed.Add(mUsed[i]);
                }
            }
            mUsed.Clear();
        }

        public void PopEnergyPromptInScene(float count, Vector3 pos)
        {
            // The result is converted from camera pixels to UI units by scaling with the ratio of
            // the UI's active size to the camera's pixel size, then shifting so the screen centre
            // becomes (0,0).
            pos = CameraManager.GetSingleton().Camera.WorldToScreenPoint(pos);
            pos.x *= UIManager.GetSingleton().activeWidth / CameraManager.GetSingleton().Camera.pixelWidth;
            pos.x -= UIManager.GetSingleton().activeWidth / 2f;

            pos.y *= UIManager.GetSingleton().activeHeight / CameraManager.GetSingleton().Camera.pixelHeight;
            pos.y -= UIManager.GetSingleton().activeHeight / 2f;


            PopEnergyPrompt(count, pos);
        }

        public void PopEnergyPrompt(float count, Vector3 uiPos)
        {
            // Amounts smaller than 0.1 in magnitude show nothing.
            if (Mathf.Abs(count) < 0.1f)
            {
                return;
            }

            // The amount is pushed 0.01 away from zero so float error near a whole number still
            // reads as whole: 2.9999 becomes 3.0099, its fraction is below 0.1, and it shows "+3";
            // 2.5 becomes 2.51 and shows "+2.5".
            if (count >= 0)
            {
                count += 0.01f;
            }
            else
            {
                count -= 0.01f;
            }

            string str;
            if (Mathf.Abs(count % 1) < 0.1f)
            {
                //显示整数
                str = count >= 0 ?  "+{0:N0}": "{0:N0}";
            }
            else
            {
                //显示小数
                str = count >= 0 ? "+{0:N1}" : "{0:N1}";
                // The value is truncated toward zero to one decimal: 2.51/0.1 gives 25, so the
                // value is 2.5; -1.51 gives -15, so -1.5.
                count = (int)(count / 0.1f) * 0.1f;
            }

            if (mNoUsed.Count == 0)
            {
                GameObject go = GameObject.Instantiate(mGo) as GameObject;
                go.name = System.Convert.ToString(this.count = this.count + 1);
                mUsed.Add(go);
                // The clone is parented under the UI root, so its localPosition is in the same UI
                // space as uiPos.
                CommonUtils.AddChild(mUI2DBase.GameObject, go);
                go.transform.localPosition = new Vector3(uiPos.x, uiPos.y, 0);
                go.GetComponent<TweenPosition>().from = go.transform.localPosition;
                go.GetComponent<TweenPosition>().to = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 100, go.transform.localPosition.z);
                // The tween is reset before it plays, so a reused object starts again from its new
                // position.
                go.GetComponent<TweenPosition>().ResetToBeginning();
                go.GetComponent<TweenPosition>().PlayForward();
                go.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = string.Format(str, count);
            }
            else
            {
                // A free object is taken from the front of the list.
                GameObject go = mNoUsed[0];
                mNoUsed.RemoveAt(0);
                mUsed.Add(go);
                go.SetActive(true);
                go.transform.localPosition = new Vector3(uiPos.x, uiPos.y, 0);
                go.GetComponent<TweenPosition>().from = go.transform.localPosition;
                go.GetComponent<TweenPosition>().to = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y + 100, go.transform.localPosition.z);
                go.GetComponent<TweenPosition>().ResetToBeginning();
                go.GetComponent<TweenPosition>().PlayForward();
                go.transform.FindChild("Num").gameObject.GetComponent<UILabel>().text = string.Format(str, count);
            }
        }

        public void Update()
        {
            for (int i = 0; i < mUsed.Count; ++i)
            {
                // A disabled TweenPosition is taken to mean the prompt has finished rising.
                if (!mUsed[i].GetComponent<TweenPosition>().enabled)
                {
                    mNoUsed.Add(mUsed[i]);
                    mUsed[i].SetActive(false);
                    mUsed.RemoveAt(i);
                    // Returning right after RemoveAt frees at most one prompt per frame and avoids
                    // skipping the element that shifts into index i.
                    return;
                }
            }
        }
    }
}
