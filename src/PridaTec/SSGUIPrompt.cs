/*
 * Keeps a tree of prompt markers in which a node's object is shown if any of its own named
 * sub-states is true or any child node is showing. ChangeSubState records one sub-state,
 * recomputes the node and walks up through the parents with ChangeState, so a change at a leaf can
 * show or hide every ancestor. UIPromptManager creates nodes keyed by their GameObject, and Init
 * and UnInit link and unlink each node with its parent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class UIPrompt
    {
        UIPrompt mParent = null;
        public GameObject mViewSprite;
        /// <summary>
        /// The node's own flags; any true value makes it showing.
        /// </summary>
        Dictionary<UIPromptSubName, bool> mAllSubPromptState = new Dictionary<UIPromptSubName, bool>();
        List<UIPrompt> mAllChild = new List<UIPrompt>();
        /// <summary>
        /// The node's last computed visibility; parents read it from their children.
        /// </summary>
        bool mState;
        public UIPrompt(GameObject UIObject, UIPrompt parent)
        {
            mViewSprite = UIObject;
            mParent = parent;
        }
        /// <summary>
        /// Links this node into its parent's child list; the parent must already exist when this
        /// node is created.
        /// </summary>
        public void Init()
        {
            if (mParent != null)
            {
                mParent.mAllChild.Add(this);
            }
        }

        /// <summary>
        /// Removes this node from its parent and detaches its children, which then stop propagating
        /// upward.
        /// </summary>
        public void UnInit()
        {
            if (mParent != null)
            {
                mParent.mAllChild.Remove(this);
            }

            for(int i = 0; i < mAllChild.Count; i++)
            {
                mAllChild[i].mParent = null;
            }
        }


        /// <summary>
        /// Returns early if the flag already has this value. Example: flag A goes from true to
        /// false while a child is showing, so the node stays visible and the parent is still
        /// recomputed.
        /// </summary>
        public void ChangeSubState(UIPromptSubName name, bool state)
        {
            if (mAllSubPromptState.ContainsKey(name) && state == mAllSubPromptState[name]) return;

            if (!mAllSubPromptState.ContainsKey(name))
            {
                mAllSubPromptState.Add(name, state);
            }
            else
            {
                mAllSubPromptState[name] = state;
            }

            bool tempState = false;
            foreach (KeyValuePair<UIPromptSubName, bool> temp in mAllSubPromptState)
            {
                if (temp.Value == true)
                {
                    tempState = true;
                    break;
                }
            }
            if (!tempState)
            {
                for(int i = 0; i < mAllChild.Count; i++)
                {
                    if (mAllChild[i].mState == true)
                    {
                        tempState = true;
                        break;
                    }
                }
            }

            if (!mViewSprite.activeSelf && tempState)
            {
                mViewSprite.SetActive(true);
            }
            else if (mViewSprite.activeSelf && !tempState)
            {
                mViewSprite.SetActive(false);
            }
            mState = tempState;
            if (mParent != null)
            {
                mParent.ChangeState();
            }
        }
        /// <summary>
        /// Same computation as ChangeSubState without changing a flag; each ancestor recomputes in
        /// turn up to the root.
        /// </summary>
        private void ChangeState()
        {
            bool tempState = false;
            foreach (KeyValuePair<UIPromptSubName, bool> temp in mAllSubPromptState)
            {
                if (temp.Value == true)
                {
                    tempState = true;
                    break;
                }
            }
            if (!tempState)
            {
                for (int i = 0; i < mAllChild.Count; i++)
                {
                    if (mAllChild[i].mState == true)
                    {
                        tempState = true;
                        break;
                    }
                }
            }

            if (!mViewSprite.activeSelf && tempState)
            {
                mViewSprite.SetActive(true);
            }
            else if (mViewSprite.activeSelf && !tempState)
            {
                mViewSprite.SetActive(false);
            }
            mState = tempState;
            if (mParent != null)
            {
                mParent.ChangeState();
            }
        }

        /// <summary>
        /// Logs every sub-state name with its value.
        /// </summary>
        public void Debug()
        {
            string test = "";
            foreach (KeyValuePair<UIPromptSubName, bool> temp in mAllSubPromptState)
            {
                test += temp.Key.ToString() + " : " + temp.Value.ToString() + " ";
            }
            PridaTec.Debug.Log(test);
        }
        
    }

    public class UIPromptManager : Singleton<UIPromptManager>
    {
        Dictionary<GameObject, UIPrompt> mAllUIPrompt = new Dictionary<GameObject, UIPrompt>();
        public UIPromptManager() { }
        public void Init() { }
        public void UnInit() { }

        /// <summary>
        /// 添加提示
        /// </summary>
        /// <returns>返回提示对象，外部保存</returns>
        public UIPrompt Register(GameObject UIObject, UIPrompt parent = null)
        {
            UIPrompt tempPrompt = null;
            if (mAllUIPrompt.ContainsKey(UIObject))
            {
                Debug.Log("you can not Register repeat UIObject");
            }
            else
            {
                tempPrompt = new UIPrompt(UIObject, parent);
                tempPrompt.Init();
                mAllUIPrompt.Add(UIObject, tempPrompt);
            }

            return tempPrompt;
        }

        /// <summary>
        /// 移除提示
        /// </summary>
        public void UnRegister(UIPrompt UIObject)
        {
            if (!mAllUIPrompt.ContainsKey(UIObject.mViewSprite))
            {
                Debug.Log("can not find specified UIObject");
            }
            else
            {
                UIObject.UnInit();
                mAllUIPrompt.Remove(UIObject.mViewSprite);
            }
        }
    }
}
