/*
 * Builds message dialogs from the MsgBox UI prefab through UIManager: one or two action buttons,
 * optionally with a checkbox (the Sprite1 child), plus a purchase variant that formats two
 * integers into label templates. Each Show method fills the title and coloured message labels and
 * activates the needed buttons. It then wires clicks to the caller's delegates, names and shows
 * the dialog, and records it in a static list. Hide and DestoryAllMsgBox take dialogs off that
 * list and release them through UIManager. The checkbox state lives in one field, isBaoCun, used
 * by every dialog this instance builds.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class MsgBox : Singleton<MsgBox>
    {
        public enum Style
        {
            ONEBUTTON_CANCLE,   //1个按钮1个cancle
            TWOBUTTON_CANCLE,   //2个按钮1个cancle
            NONE,               //设置为空（系统用）
        }
        /// <summary>
        /// Every button, close and checkbox callback receives the dialog it came from. The handler
        /// can therefore pass that dialog to Hide, because no callback here closes the dialog
        /// itself.
        /// </summary>
        public delegate void VoidDelegate(UI2DBase self);

        /// <summary>
        /// This list is static, so it is shared by all MsgBox instances. A dialog joins it at the
        /// end of each Show method and leaves it through Hide or DestoryAllMsgBox.
        /// </summary>
        static List<UI2DBase> mAllMsgBox = new List<UI2DBase>();

        /// <summary>
        /// Checkbox state: 1 means checked and 0 unchecked, flipped by OnClickBaoCun. There is one
        /// field for all dialogs, so with two checkbox dialogs open it reflects whichever was built
        /// or clicked last.
        /// </summary>
        public int isBaoCun;

        //UI编号
        private int mID = 0;
        /// <summary>
        /// A new ID also clears the checkbox state. The checkbox dialogs also clear it themselves,
        /// so a named box starts unchecked as well.
        /// </summary>
        private int CreateID(){isBaoCun=0; return ++mID; }


        /// <summary>
        /// These are child paths looked up with FindChild relative to the dialog or a button. If a
        /// path is absent from the prefab, the lookup yields null and the following member access
        /// throws.
        /// </summary>
        private string mMsgBoxName = "MsgBox";
        private string mTitleLableName = "Title";
        private string mMsgLableName = "Msg";
        private string mMsg2LableName = "Msg2";
        private string mButton1Name = "Button1";
        private string mButton2Name = "Button2";
        private string mButton3Name = "Button3";
        private string mButtonLabel = "Background/Label";
        /// <summary>
        /// This is a full-screen layer behind the panel. When wired, clicking it anywhere acts like
        /// the close button.
        /// </summary>
        private string mQuanPingZhuDang = "KillEvent";
        private string mGuanBi = "GuanBi";
        private string mRdMsg2 = "RdMsg2";
        private string mBdMsg1 = "BdMsg1";
        /// <summary>
        /// Path of the checkbox caption label, set from mBaoCunText when that text is not empty.
        /// </summary>
        private string mBaoCunTextName = "Sprite1/Label";
        private string mNier = "Nier";

        public MsgBox()
        {
            isBaoCun = 0;
        }

        //***************一键点击按钮************************
        public UI2DBase ShowOneButtonCancle(string title, string msg1, string msg2,
            string buttonName, MsgBox.VoidDelegate buttonDelegate, MsgBox.VoidDelegate cancleDelegate,
            string SpecialUIName = null, bool disactiveCloseButton = false, 
            UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment msg1Aligment = NGUIText.Alignment.Center,string niercount="")
        {
            // Asks UIManager for a dialog built from the MsgBox prefab at the given depth. Every
            // later lookup in this method is relative to its GameObject.
            UI2DBase mMsgBoxUI = Singleton<UIManager>.GetSingleton().Create2DUI(mMsgBoxName, depthLevel,UI2DBase.IntractiveWhitSceneType.Default);

            //标题 消息设置
            CommonUtils.SetLabel(mMsgBoxUI.GameObject, mTitleLableName, title);

            // NGUI colour markup: the hex tag sets the colour and [-] ends it, so the whole caller
            // text shows in that colour. Any tags inside msg1 are nested within it.
            msg1 = "[FDF5C4]" + msg1 + "[-]";
            var mMsgLable = mMsgBoxUI.GameObject.transform.FindChild(mMsgLableName).gameObject.GetComponent<UILabel>();
            mMsgLable.text = msg1;
            mMsgLable.alignment = msg1Aligment;

            msg2 = "[FBEB00]" + msg2 + "[-]";
            mMsgBoxUI.GameObject.transform.FindChild(mMsg2LableName).gameObject.GetComponent<UILabel>().text = msg2;

            // With the default empty count, the Nier child stays as the prefab has it. Any other
            // value activates Nier and writes the text to its Count label.
            if(niercount!="")
            {
                mMsgBoxUI.GameObject.transform.FindChild(mNier).gameObject.SetActive(true);
                mMsgBoxUI.GameObject.transform.FindChild(mNier).FindChild("Count").GetComponent<UILabel>().text = niercount;
            }

            #region 按钮设置

            // Only Button3 is activated for the single-button layout; Button1 and Button2 are left
            // as the prefab has them.
            var button3 = mMsgBoxUI.GameObject.transform.FindChild(mButton3Name).gameObject;
            button3.SetActive(true);
            CommonUtils.SetLabel(button3, mButtonLabel, buttonName);

            //点击一键回调
            UIEventListener.Get(button3.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                // Clicks are wired on the Background child, not the button root. Assigning with =
                // replaces any handler already on that listener.
                buttonDelegate(mMsgBoxUI);
            };

            //点击关闭回调
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject).onClick = delegate(GameObject go)
            {
                // The dialog stays open after the callback. Closing it is left to the delegate,
                // for example by calling Hide with the passed dialog.
                cancleDelegate(mMsgBoxUI);
            };

            //点击全屏关闭回调
            if (!disactiveCloseButton)
            {
                // When disactiveCloseButton is true this layer gets no handler, so clicks outside
                // the panel do nothing. The GuanBi button is also hidden further down.
                UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick = delegate(GameObject go) 
                {
                    cancleDelegate(mMsgBoxUI);
                };
            }

            #endregion 

            if (SpecialUIName != null)
            {
                // LogicUIName becomes MsgBox_<SpecialUIName>, or MsgBox_<n> from CreateID, so the
                // third unnamed box is MsgBox_3. Two boxes opened with the same SpecialUIName get
                // the same name, and a named box does not advance the counter.
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + SpecialUIName;
            }
            else
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + CreateID().ToString();
            }

            if (disactiveCloseButton)
            {
                mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject.SetActive(false);
            }

            mMsgBoxUI.Show("");
            // The list is updated after Show, so DestoryAllMsgBox can reach every dialog opened
            // here.
            mAllMsgBox.Add(mMsgBoxUI);

            return mMsgBoxUI;
        }


        /// <summary>
        /// This variant matches ShowOneButtonCancle but adds the Sprite1 checkbox and an optional
        /// caption in mBaoCunText. It has no Nier count.
        /// </summary>
        public UI2DBase ShowOneButtonCancleAndBaoCun(string title, string msg1, string msg2,
            string buttonName, MsgBox.VoidDelegate buttonDelegate, MsgBox.VoidDelegate cancleDelegate, MsgBox.VoidDelegate isbaocunDelegate,bool xianshibaocun=false,
            string SpecialUIName = null, bool disactiveCloseButton = false,
            UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment msg1Aligment = NGUIText.Alignment.Center,string mBaoCunText="")
        {

            UI2DBase mMsgBoxUI = Singleton<UIManager>.GetSingleton().Create2DUI(mMsgBoxName, depthLevel, UI2DBase.IntractiveWhitSceneType.Default);

            //标题 消息设置
            CommonUtils.SetLabel(mMsgBoxUI.GameObject, mTitleLableName, title);

            msg1 = "[FDF5C4]" + msg1 + "[-]";
            var mMsgLable = mMsgBoxUI.GameObject.transform.FindChild(mMsgLableName).gameObject.GetComponent<UILabel>();
            mMsgLable.text = msg1;
            mMsgLable.alignment = msg1Aligment;

            msg2 = "[FBEB00]" + msg2 + "[-]";
            mMsgBoxUI.GameObject.transform.FindChild(mMsg2LableName).gameObject.GetComponent<UILabel>().text = msg2;

            #region 按钮设置

            var button3 = mMsgBoxUI.GameObject.transform.FindChild(mButton3Name).gameObject;
            button3.SetActive(true);
            CommonUtils.SetLabel(button3, mButtonLabel, buttonName);

            // Sprite1 is the checkbox. Its own child, also named Sprite1, is the tick that
            // OnClickBaoCun shows and hides.
            mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject.SetActive(true);


            //点击一键回调
            UIEventListener.Get(button3.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                buttonDelegate(mMsgBoxUI);
            };

            // Resets the shared state to unchecked before the checkbox is wired for this dialog.
            isBaoCun = 0;
            // Both handlers are added with += and so run in subscription order. OnClickBaoCun
            // flips isBaoCun first, so isbaocunDelegate already sees the new value.
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += OnClickBaoCun;
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += delegate(GameObject go)
            { 
                isbaocunDelegate(mMsgBoxUI);
            };

            //点击关闭回调
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject).onClick = delegate(GameObject go)
            {
                cancleDelegate(mMsgBoxUI);
            };

            //点击全屏关闭回调
            if (!disactiveCloseButton)
            {
                UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick = delegate(GameObject go)
                {
                    cancleDelegate(mMsgBoxUI);
                };
            }

            #endregion 

            // A null or empty mBaoCunText keeps the caption the prefab already has.
            if (!string.IsNullOrEmpty(mBaoCunText))
            {
                mMsgBoxUI.FindChild(mBaoCunTextName).gameObject.GetComponent<UILabel>().text = mBaoCunText;
            }

            if (SpecialUIName != null)
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + SpecialUIName;
            }
            else
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + CreateID().ToString();
            }

            if (disactiveCloseButton)
            {
                mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject.SetActive(false);
            }

            mMsgBoxUI.Show("");
            mAllMsgBox.Add(mMsgBoxUI);

            return mMsgBoxUI;
        }

        //***************二键点击按钮************************

        public UI2DBase ShowTwoButtonCancle(string title, string msg1, string msg2,
            string leftButtonName, string RightButtonName, MsgBox.VoidDelegate LeftButtonDelegate, MsgBox.VoidDelegate RightButtonDelegate, MsgBox.VoidDelegate cancleDelegate,
            string SpecialUIName = null, bool disactiveCloseButton = false,
            UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment msg1Aligment = NGUIText.Alignment.Center,string niercount="")
        {
            UI2DBase mMsgBoxUI = Singleton<UIManager>.GetSingleton().Create2DUI(mMsgBoxName, depthLevel , UI2DBase.IntractiveWhitSceneType.Default);

            //标题 消息设置
            CommonUtils.SetLabel(mMsgBoxUI.GameObject, mTitleLableName, title);

            msg1 = "[FDF5C4]" + msg1 + "[-]";
            var mMsgLable = mMsgBoxUI.GameObject.transform.FindChild(mMsgLableName).gameObject.GetComponent<UILabel>();
            mMsgLable.text = msg1;
            mMsgLable.alignment = msg1Aligment;

            msg2 = "[FBEB00]" + msg2 + "[-]";
            mMsgBoxUI.GameObject.transform.FindChild(mMsg2LableName).gameObject.GetComponent<UILabel>().text = msg2;

            if(niercount!="")
            {
                mMsgBoxUI.GameObject.transform.FindChild(mNier).gameObject.SetActive(true);
                mMsgBoxUI.GameObject.transform.FindChild(mNier).FindChild("Count").GetComponent<UILabel>().text = niercount;
            }

            #region 按钮设置


            // The two-button layout activates Button1 (left) and Button2 (right) and leaves
            // Button3 as the prefab has it.
            var button1 = mMsgBoxUI.GameObject.transform.FindChild(mButton1Name).gameObject;
            button1.SetActive(true);
            CommonUtils.SetLabel(button1, mButtonLabel, leftButtonName);

            var button2 = mMsgBoxUI.GameObject.transform.FindChild(mButton2Name).gameObject;
            button2.SetActive(true);
            CommonUtils.SetLabel(button2, mButtonLabel, RightButtonName);


            //点击一键回调
            UIEventListener.Get(button1.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                LeftButtonDelegate(mMsgBoxUI);
            };

            UIEventListener.Get(button2.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                RightButtonDelegate(mMsgBoxUI);
            };


            //点击关闭回调
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject).onClick = delegate(GameObject go)
            {
                cancleDelegate(mMsgBoxUI);
            };

            //点击全屏关闭回调
            if (!disactiveCloseButton)
            {
                UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick = delegate(GameObject go) 
                {
                    cancleDelegate(mMsgBoxUI);
                };
            }

            #endregion 

            if (SpecialUIName != null)
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + SpecialUIName;
            }
            else
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + CreateID().ToString();
            }

            if (disactiveCloseButton)
            {
                mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject.SetActive(false);
            }

            mMsgBoxUI.Show("");
            mAllMsgBox.Add(mMsgBoxUI);

            return mMsgBoxUI;


        }


        //*************************************************

        public UI2DBase ShowTwoButtonCancleAndBaoCun(string title, string msg1, string msg2,
            string leftButtonName, string RightButtonName, MsgBox.VoidDelegate LeftButtonDelegate, MsgBox.VoidDelegate RightButtonDelegate, 
            MsgBox.VoidDelegate cancleDelegate, MsgBox.VoidDelegate isbaocunDelegate,bool xianshibaocun=false, 
            string SpecialUIName = null, bool disactiveCloseButton = false,
            UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment msg1Aligment = NGUIText.Alignment.Center, string mBaoCunText="")
        {


            UI2DBase mMsgBoxUI = Singleton<UIManager>.GetSingleton().Create2DUI(mMsgBoxName, depthLevel, UI2DBase.IntractiveWhitSceneType.Default);

            //标题 消息设置
            CommonUtils.SetLabel(mMsgBoxUI.GameObject, mTitleLableName, title);

            msg1 = "[FDF5C4]" + msg1 + "[-]";
            var mMsgLable = mMsgBoxUI.GameObject.transform.FindChild(mMsgLableName).gameObject.GetComponent<UILabel>();
            mMsgLable.text = msg1;
            mMsgLable.alignment = msg1Aligment;

            msg2 = "[FBEB00]" + msg2 + "[-]";
            mMsgBoxUI.GameObject.transform.FindChild(mMsg2LableName).gameObject.GetComponent<UILabel>().text = msg2;

            #region 按钮设置


            var button1 = mMsgBoxUI.GameObject.transform.FindChild(mButton1Name).gameObject;
            button1.SetActive(true);
            CommonUtils.SetLabel(button1, mButtonLabel, leftButtonName);

            var button2 = mMsgBoxUI.GameObject.transform.FindChild(mButton2Name).gameObject;
            button2.SetActive(true);
            CommonUtils.SetLabel(button2, mButtonLabel, RightButtonName);

            mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject.SetActive(true);
            // Resets the shared checkbox state for this dialog before any toggle can happen.
            isBaoCun = 0;


            //点击一键回调
            UIEventListener.Get(button1.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                LeftButtonDelegate(mMsgBoxUI);
            };

            UIEventListener.Get(button2.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                RightButtonDelegate(mMsgBoxUI);
            };

            // Toggle first, then the caller's delegate, so the delegate reads the updated
            // isBaoCun.
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += OnClickBaoCun;
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += delegate(GameObject go)
            {
                isbaocunDelegate(mMsgBoxUI);
            };


            //点击关闭回调
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject).onClick = delegate(GameObject go)
            {
                cancleDelegate(mMsgBoxUI);
            };

            //点击全屏关闭回调
            if (!disactiveCloseButton)
            {
                UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick = delegate(GameObject go) 
                {
                    cancleDelegate(mMsgBoxUI);
                };
            }

            #endregion 

            if (!string.IsNullOrEmpty(mBaoCunText))
            {
                mMsgBoxUI.FindChild(mBaoCunTextName).gameObject.GetComponent<UILabel>().text = mBaoCunText;
            }

            if (SpecialUIName != null)
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + SpecialUIName;
            }
            else
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + CreateID().ToString();
            }

            if (disactiveCloseButton)
            {
                mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject.SetActive(false);
            }

            mMsgBoxUI.Show("");
            mAllMsgBox.Add(mMsgBoxUI);

            return mMsgBoxUI;


        }

        /// <summary>
        /// Purchase variant: there are no free-text messages, and the two integers fill the BdMsg1
        /// and RdMsg2 labels. disactiveCloseButton defaults to true here, so by default the close
        /// button is hidden and the full-screen layer does nothing.
        /// </summary>
        public UI2DBase ShowTwoButtonCancleAndBaoCunForBuyGoods(string title, int msg1,int msg2,
    string leftButtonName, string RightButtonName, MsgBox.VoidDelegate LeftButtonDelegate, MsgBox.VoidDelegate RightButtonDelegate,
    MsgBox.VoidDelegate cancleDelegate, MsgBox.VoidDelegate isbaocunDelegate, bool xianshibaocun = false,
    string SpecialUIName = null, bool disactiveCloseButton = true,
            UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_5000)
        {
            UI2DBase mMsgBoxUI = Singleton<UIManager>.GetSingleton().Create2DUI(mMsgBoxName, depthLevel, UI2DBase.IntractiveWhitSceneType.Default);

            //标题 消息设置
            CommonUtils.SetLabel(mMsgBoxUI.GameObject, mTitleLableName, title);

            var mBdMsg1Text = mMsgBoxUI.GameObject.transform.FindChild(mBdMsg1).gameObject.GetComponent<UILabel>();
            mBdMsg1Text.gameObject.SetActive(true);
            // The label's prefab text is the format string, so a template "Cost {0}" with msg1 =
            // 50 shows "Cost 50". Text without {0} is left unchanged. A lone brace makes
            // string.Format throw FormatException.
            mBdMsg1Text.text = string.Format(mBdMsg1Text.text, msg1);
            var mRdMsg2Text = mMsgBoxUI.GameObject.transform.FindChild(mRdMsg2).gameObject.GetComponent<UILabel>();
            mRdMsg2Text.gameObject.SetActive(true);
            mRdMsg2Text.text = string.Format(mRdMsg2Text.text, msg2);

            #region 按钮设置


            var button1 = mMsgBoxUI.GameObject.transform.FindChild(mButton1Name).gameObject;
            button1.SetActive(true);
            CommonUtils.SetLabel(button1, mButtonLabel, leftButtonName);

            var button2 = mMsgBoxUI.GameObject.transform.FindChild(mButton2Name).gameObject;
            button2.SetActive(true);
            CommonUtils.SetLabel(button2, mButtonLabel, RightButtonName);

            mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject.SetActive(true);
            // The checkbox caption here comes from the string table (entry 101400 of Code.txt)
            // rather than from a parameter.
            mMsgBoxUI.GameObject.transform.FindChild("Sprite1/Label").GetComponent<UILabel>().text = StrTable.getStr(101400, "Code.txt");
            isBaoCun = 0;


            //点击一键回调
            UIEventListener.Get(button1.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                LeftButtonDelegate(mMsgBoxUI);
            };

            UIEventListener.Get(button2.transform.FindChild("Background").gameObject).onClick = delegate(GameObject go)
            {
                RightButtonDelegate(mMsgBoxUI);
            };

            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += OnClickBaoCun;
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild("Sprite1").gameObject).onClick += delegate(GameObject go)
            {
                isbaocunDelegate(mMsgBoxUI);
            };


            //点击关闭回调
            UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject).onClick = delegate(GameObject go)
            {
                cancleDelegate(mMsgBoxUI);
            };

            //点击全屏关闭回调
            if (!disactiveCloseButton)
            {
                UIEventListener.Get(mMsgBoxUI.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick = delegate(GameObject go)
                {
                    cancleDelegate(mMsgBoxUI);
                };
            }

            #endregion 


            if (SpecialUIName != null)
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + SpecialUIName;
            }
            else
            {
                mMsgBoxUI.LogicUIName = mMsgBoxName + "_" + CreateID().ToString();
            }

            if (disactiveCloseButton)
            {
                mMsgBoxUI.GameObject.transform.FindChild(mGuanBi).gameObject.SetActive(false);
            }

            // When xianshibaocun is true the box starts checked: the tick is shown, isBaoCun is 1
            // and the player's CurUsRDTips flag is cleared. This comes after CreateID, whose reset
            // to 0 would otherwise undo it.
            if (xianshibaocun)
            {
                mMsgBoxUI.GameObject.transform.FindChild("Sprite1/Sprite1").gameObject.SetActive(true);
                isBaoCun = 1;
                PlayState.mainPlayer.mCompleteMember.CurUsRDTips = false;
            }

            mMsgBoxUI.Show("");
            mAllMsgBox.Add(mMsgBoxUI);

            return mMsgBoxUI;
        }

        /// <summary>
        /// go is the clicked checkbox, so the tick path is relative to it. Any isBaoCun other than
        /// 1 counts as unchecked: from 0, the tick is shown and the value becomes 1. The next click
        /// reverses both.
        /// </summary>
        public void OnClickBaoCun(GameObject go)
        {
            if (isBaoCun == 1)
            {
                go.transform.FindChild("Sprite1").gameObject.SetActive(false);
                isBaoCun = 0;
            }
            else
            {
                go.transform.FindChild("Sprite1").gameObject.SetActive(true);
                isBaoCun = 1;
            }

        }


        /// <summary>
        /// Only dialogs that UIManager still contains are removed from the list, hidden and
        /// released. Null, or a dialog UIManager no longer holds, is ignored and stays in
        /// mAllMsgBox if it is there.
        /// </summary>
        public void Hide(UI2DBase MsgBoxUI)
        {
            if (MsgBoxUI != null && Singleton<UIManager>.GetSingleton().Contain(MsgBoxUI))
            {
                mAllMsgBox.Remove(MsgBoxUI);
                MsgBoxUI.Hide();

                //释放掉UI
                Singleton<UIManager>.GetSingleton().Destory2DUI(MsgBoxUI);
                // This clears only the local parameter; the caller's variable still refers to the
                // dialog.
                MsgBoxUI = null;

            }
        }

        /// <summary>
        /// Entries that UIManager no longer contains are skipped, but the final Clear drops them
        /// too, so the list ends up empty in every case.
        /// </summary>
        public void DestoryAllMsgBox()
        {
            for (int i = 0; i < mAllMsgBox.Count; i++) 
            {
                if (Singleton<UIManager>.GetSingleton().Contain(mAllMsgBox[i]))
                {
                    mAllMsgBox[i].Hide();

                    //释放掉UI
                    Singleton<UIManager>.GetSingleton().Destory2DUI(mAllMsgBox[i]);
                    // Entries are nulled in place instead of removed, so indices and Count stay
                    // fixed while the loop runs.
                    mAllMsgBox[i] = null;

                }
            }
            mAllMsgBox.Clear();
        }
    }
}
