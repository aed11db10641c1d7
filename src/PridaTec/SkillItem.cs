/*
 * Builds and drives one row of a skill list in a character detail view. The constructor
 * instantiates a prefab under a UITable parent, caches its child widgets by name, fills in the
 * icon and name, calls RefreshSomeChangeValue, and hooks up press, drag and click handlers.
 * Pressing the row's background shows one of two tooltip panels, chosen by skill type, placed at a
 * "DingWei" anchor and filled by GetSkillDescription. The static description helpers split the
 * skill's description text on '|' and format the parts against a skill level, so they work without
 * an instance. Instance logic reads the character from WuJiangDetailSystem.CurrentInfo, which must
 * be set before construction and before every refresh.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    //一条技能
    public class SkillItem        
    {
        /// <summary>
        /// Prefab name loaded for every row; it is static, so all instances share it.
        /// </summary>
        internal static string mSkillItemPrefabName = "WuJiangXiangXi_JiNengItem";

        /// <summary>
        /// Child object names looked up under the instantiated row with FindChild. If a child is
        /// renamed in the prefab, the matching lookup in the constructor fails with a null
        /// reference.
        /// </summary>
        string mJiNengIconSpriteB1Str = "SpriteB1";
        string mJiNengIconSpriteB2Str = "SpriteB2";
        string mJiNengIcon = "TuBiao";
        string mJiNengName = "MingCheng";
        string mJiNengLevel = "DengJi";
        string mJiNengShengJiButton = "ShengJi";
        string mJiNengShengJiPrice = "XiaoHaoPrice";
        string mJiNengShengJiPriceTexture = "SpritePrice";
        string mJiNengLevelTiShi = "JiNengLevelTiShi";
        string mJiNengBackGroud = "DiBan";
        string mJiNengOpenMiaoSuLabelStr = "JiNengOpenMiaoSuLabel";

        private UI2DBase mUI2DBase;

        private UITable mParentGrid;
        private SkillBaseCfg mSkillCfg;
        private GameObject mSkillItemGo = null;
        private UISprite mJiNengIconSpriteB1 = null;
        private UISprite mJiNengIconSpriteB2 = null;
        private UISprite mJiNengIconSprite = null;
        private UILabel mJiNengNameLabel = null;
        private UILabel mJiNengLevelLabel = null;
        private UISprite mJiNengShengJiButtonSprite = null;
        private UILabel mJiNengShengJiPriceLabel = null;
        private UILabel mJiNengOpenMiaoSuLabel = null;
        private GameObject mJiNengShengJiPriceTextureGO = null;
        private UILabel mJiNengLevelTiShiLabel = null;

        private UISprite mJiNengBackGroudSprite = null;
        private GameObject mMiaoSuDingWei = null;

        /// <summary>
        /// Level text shown on the previous refresh. It stays null until the first
        /// RefreshSomeChangeValue, so that first call never posts the level-change prompt.
        /// </summary>
        private string mOldJiNengLevel = null;
        /// <summary>
        /// Picks which border sprite ShowJiNengOpenMiaoSu shows and greys: B2 when true, B1 when
        /// false.
        /// </summary>
        bool mIsWuShuang = false;

        /// <summary>
        /// 释放技能Item
        /// </summary>
        /// <param name="parent">父物体</param>
        /// <param name="skillCfg">技能配置</param>
        public SkillItem(GameObject parent, SkillBaseCfg skillCfg, UI2DBase uI2DBase)
        {
            // Unity's GetComponent returns null when the parent has no UITable, so this field is
            // null for a parent without one.
            this.mParentGrid = parent.GetComponent<UITable>();
            this.mSkillCfg = skillCfg;
            this.mUI2DBase = uI2DBase;
            // The prefab is loaded first and then instantiated under parent; every widget lookup
            // after this searches that new instance.
            GameObject skillItemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(SkillItem.mSkillItemPrefabName);
            mSkillItemGo = NGUITools.AddChild(parent, skillItemPrefab);
            mJiNengIconSprite = mSkillItemGo.transform.FindChild(mJiNengIcon).gameObject.GetComponent<UISprite>();
            mJiNengIconSpriteB1 = mSkillItemGo.transform.FindChild(mJiNengIconSpriteB1Str).gameObject.GetComponent<UISprite>();
            mJiNengIconSpriteB2 = mSkillItemGo.transform.FindChild(mJiNengIconSpriteB2Str).gameObject.GetComponent<UISprite>();
            mJiNengNameLabel = mSkillItemGo.transform.FindChild(mJiNengName).gameObject.GetComponent<UILabel>();
            mJiNengLevelLabel = mSkillItemGo.transform.FindChild(mJiNengLevel).gameObject.GetComponent<UILabel>();
            mJiNengShengJiButtonSprite = mSkillItemGo.transform.FindChild(mJiNengShengJiButton).gameObject.GetComponent<UISprite>();
            mJiNengShengJiPriceLabel = mSkillItemGo.transform.FindChild(mJiNengShengJiPrice).gameObject.GetComponent<UILabel>();
            mJiNengOpenMiaoSuLabel = mSkillItemGo.transform.FindChild(mJiNengOpenMiaoSuLabelStr).gameObject.GetComponent<UILabel>();

            mJiNengShengJiPriceTextureGO = mSkillItemGo.transform.FindChild(mJiNengShengJiPriceTexture).gameObject;
            mJiNengLevelTiShiLabel = mSkillItemGo.transform.FindChild(mJiNengLevelTiShi).gameObject.GetComponent<UILabel>();
            CommonUtils.SetIcon(mJiNengIconSprite, mSkillCfg.GetIconAtlasName(), mSkillCfg.GetIconSpriteName());
            mJiNengNameLabel.text = mSkillCfg.GetSkillName();

           
            mJiNengBackGroudSprite = mSkillItemGo.transform.FindChild(mJiNengBackGroud).gameObject.GetComponent<UISprite>();
            // Both tooltip handlers move their panel to this anchor under the background sprite,
            // so the tip appears next to the row that was pressed.
            mMiaoSuDingWei = mJiNengBackGroudSprite.transform.FindChild("DingWei").gameObject;
            // Runs only after all widgets are cached, because it writes the level and price labels
            // and calls SeverReturn on the upgrade button.
            RefreshSomeChangeValue();
            
            // Press and drag go to the background, not the button, so the upgrade button's clicks
            // stay separate from showing tooltips.
            UIEventListener.Get(mJiNengBackGroudSprite.gameObject).onPress += JiNengTouched;
            UIEventListener.Get(mJiNengBackGroudSprite.gameObject).onDrag += JiNengDrag;
            UIEventListener.Get(mJiNengShengJiButtonSprite.gameObject).onClick += JiNengShengJiClicked;
        }

        /// <summary>
        /// state is true on press and false on release. BEIDONG and SKILLB skill types use the
        /// Tips2 panel; every other type uses Tips1. The matching ViewTips flag mirrors state, and
        /// on release only the tip's text is cleared.
        /// </summary>
        void JiNengTouched(GameObject obj, bool state)
        {
            if (mSkillCfg.GetSkillType(WuJiangDetailSystem.CurrentInfo.mWuJiang) == EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG
                || mSkillCfg.GetSkillType( WuJiangDetailSystem.CurrentInfo.mWuJiang )== EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
            {
                WuJiangDetailSystem.NonPersistenLogicMember.ViewTips2 = state;
                if (state)
                {
                    GameObject mTips2 = mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips2).gameObject;
                    // World positions are copied, so the tip lines up with the anchor even though
                    // they sit under different parents.
                    Vector3 position = mMiaoSuDingWei.transform.position;
                    mTips2.transform.position = position;
                    mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips2Text1).GetComponent<UILabel>().text = GetSkillDescription(WuJiangDetailSystem.CurrentInfo.mWuJiang, mSkillCfg);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips2Text1).GetComponent<UILabel>().text = "";
                }
            }
            else
            {
                WuJiangDetailSystem.NonPersistenLogicMember.ViewTips1 = state;
                if (state)
                {
                    GameObject mTips1 = mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips1).gameObject;
                    Vector3 position = mMiaoSuDingWei.transform.position;
                    mTips1.transform.position = position;
                    mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips1Text1).GetComponent<UILabel>().text = GetSkillDescription(WuJiangDetailSystem.CurrentInfo.mWuJiang, mSkillCfg);                
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips1Text1).GetComponent<UILabel>().text = "";
                }
            }
        }

        /// <summary>
        /// On every drag step this re-places the Tips1 panel at the row's anchor so it follows the
        /// row as it moves. delta is not read.
        /// </summary>
        void JiNengDrag(GameObject go, Vector2 delta)
        {
            Vector3 position = mMiaoSuDingWei.transform.position;
            mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips1).gameObject.transform.position = position;
            mUI2DBase.GameObject.transform.FindChild(WuJiangDetailSystem.mTips1).gameObject.transform.position = position;        
        }

        /// <summary>
        /// 描述
        /// </summary>
        /// <param name="skillCfg"></param>
        /// <returns></returns>
        public static string GetSkillOnlyBaseDescription(WuJiangInfo wujiang, SkillBaseCfg skillCfg ,bool hasEnter = true)
        {
            // Segment 0 of the '|'-separated description is the base text; this method keeps only
            // that segment. Example: "Strikes foes|Damage {0}" gives "Strikes foes\n", or "Strikes
            // foes" when hasEnter is false.
            string[] descs = skillCfg.GetSkillDesc().Split('|');

            string baseStr = "";
            for (int i = 0; i < descs.Length; ++i)
            {
                if (i == 0)
                {
                    if (hasEnter)
                    {
                        baseStr += descs[i] + "\n";
                    }
                    else
                    {
                        baseStr += descs[i];
                    }
                }
            }
            return baseStr;
        }  

        public static string GetSkillOtherEffectDescription(WuJiangInfo wujiang, SkillBaseCfg skillCfg, bool nextLevel = false, bool hasColor = true)
        {
            // The level is the character's current level for this skill id, or 1 when wujiang is
            // null; nextLevel adds one. Example: a level-3 skill with nextLevel true describes
            // level 4.
            int nextSkillLevel = 0;
            if (wujiang != null)
            {
                nextSkillLevel = wujiang.GetSkillLevel(skillCfg.GetId());
            }
            else
            {
                nextSkillLevel = 1;
            }
            if (nextLevel)
            {
                nextSkillLevel += 1; // 下一等级的描述
            }
            // Every segment after the first is a format string filled with GetDescribeValue for
            // the chosen level. Each one is preceded by a newline, so a non-empty result starts
            // with "\n" and can follow the base text directly.
            string[] descs = skillCfg.GetSkillDesc().Split('|');

            string str = "";
            for (int i = 0; i < descs.Length; ++i)
            {
                if (i != 0)
                {
                    str += "\n";
                    if (hasColor)
                    {
                        // [ffcc00]…[-] is NGUI colour markup around the formatted segment. If a
                        // segment contains placeholders that GetDescribeValue's result does not
                        // supply, string.Format throws a FormatException.
                        str += string.Format("[ffcc00]" + descs[i] + "[-]", skillCfg.GetDescribeValue(nextSkillLevel, wujiang)); 
                    }
                    else
                    {
                        str += string.Format(descs[i], skillCfg.GetDescribeValue(nextSkillLevel, wujiang));
                    }                    
                }
 
            }

            // After the formatted segments, each self buff and then each target buff adds one
            // line, described by BuffManager at the same level. A null or empty list adds nothing.
            if ( skillCfg.GetExceptionSelfs() != null )
            {
                int number = skillCfg.GetExceptionSelfs().Count;
                if (0 != number)
                {
                    for(int i = 0; i < number; ++i)
                    {
                        str += "\n";
                        if (hasColor)
                        {
                            str += "[ffcc00]" + Singleton<BuffManager>.GetSingleton().GetBuffDescriptionFromTempLates(skillCfg.GetExceptionSelfs()[i], nextSkillLevel, wujiang) + "[-]";
                        }
                        else
                        {
                            str += Singleton<BuffManager>.GetSingleton().GetBuffDescriptionFromTempLates(skillCfg.GetExceptionSelfs()[i], nextSkillLevel, wujiang);
                        }                        
                    }
                }
            }

            if ( skillCfg.GetExceptionTargets() != null)
            {
                int number = skillCfg.GetExceptionTargets().Count;
                if ( 0 != number )
                {
                    for(int i = 0; i < number; ++i)
                    {
                        str += "\n";
                        if (hasColor)
                        {
                            str += "[ffcc00]" + Singleton<BuffManager>.GetSingleton().GetBuffDescriptionFromTempLates(skillCfg.GetExceptionTargets()[i], nextSkillLevel, wujiang) + "[-]";
                        }
                        else
                        {
                            str += Singleton<BuffManager>.GetSingleton().GetBuffDescriptionFromTempLates(skillCfg.GetExceptionTargets()[i], nextSkillLevel, wujiang);
                        }                        
                    }
                }
            }

            return str;
        }   

        /// <summary>
        /// Joins the optional base text, the effects at the current level, a separator string from
        /// the string table, and the effects at the next level. Both effect calls use the same
        /// wujiang, so the second one always describes current level + 1.
        /// </summary>
        public static string GetSkillDescription(WuJiangInfo wujiang, SkillBaseCfg skillCfg, bool showBaseDesc = true)
        {            
            string str = "";


            if ( showBaseDesc )
            {
                str += GetSkillOnlyBaseDescription(wujiang, skillCfg);
            }
            //当前等级的描述
            str += GetSkillOtherEffectDescription(wujiang, skillCfg);
       
            //中间分割语
            str += StrTable.getStr(100410u, "Code.txt");
            //下一个等级的描述
            str += GetSkillOtherEffectDescription(wujiang, skillCfg , true);

            return str;
        }

        /// <summary>
        /// Forwards to the UIWaitSeverButton component on the upgrade button.
        /// RefreshSomeChangeValue calls SeverReturn, so every refresh takes the button out of its
        /// waiting state.
        /// </summary>
        public void WaitSever()
        {
            mJiNengShengJiButtonSprite.gameObject.GetComponent<UIWaitSeverButton>().WaitSever();
        }

        public void SeverReturn()
        {
            mJiNengShengJiButtonSprite.gameObject.gameObject.GetComponent<UIWaitSeverButton>().SeverReturn();
        }

        /// <summary>
        /// Reads the current level and skill type, then opens a message box with string-table
        /// texts. Its confirm callback opens BuyJinBiDialog and then hides the box; its cancel
        /// callback only hides the box.
        /// </summary>
        void JiNengShengJiClicked(GameObject obj)
        {
            int skillLevel = WuJiangDetailSystem.CurrentInfo.mWuJiang.GetSkillLevel(this.mSkillCfg.GetId());
            EUNIT_SKILL_INDEX skillType = this.mSkillCfg.GetSkillType( WuJiangDetailSystem.CurrentInfo.mWuJiang );
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), StrTable.getStr(100058u, "Code.txt"), "", StrTable.getStr(100097u, "Code.txt"),
                    delegate(UI2DBase self)
                    {
                        Singleton<UIModulesManager>.GetSingleton().BuyJinBiDialog.Open();  
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate(UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
            return;
        }

        /// <summary>
        /// Safe to call repeatedly after construction: it releases the upgrade button, rewrites the
        /// level text, compares it with the previous text, and resets the price colour.
        /// </summary>
        public void RefreshSomeChangeValue()
        {
            SeverReturn();
            
            //技能等级
            int skillLevel = WuJiangDetailSystem.CurrentInfo.mWuJiang.GetSkillLevel(this.mSkillCfg.GetId());
            mJiNengLevelLabel.text = "Lv."+skillLevel.ToString();

            // Compares label text, not numbers. Example: "Lv.3" changing to "Lv.4" posts an
            // EN_SHORTPROMPT_SHOW_MSG event with a string-table message, while an unchanged "Lv.4"
            // posts nothing.
            if (mOldJiNengLevel != null && mOldJiNengLevel != mJiNengLevelLabel.text)
            {
                Event feedBack = Singleton<EventManager>.GetSingleton().CreateEvent ( EEventName.EN_SHORTPROMPT_SHOW_MSG );
                feedBack.AddParam("MSG",StrTable.getStr(100097u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent( feedBack ); 
            }
            // Saved after the comparison so the next refresh sees this call's text as the old
            // value.
            mOldJiNengLevel = mJiNengLevelLabel.text;

            //升级价格
            EUNIT_SKILL_INDEX skillType = this.mSkillCfg.GetSkillType( WuJiangDetailSystem.CurrentInfo.mWuJiang );
            // The price label goes back to white on every refresh, whatever colour it had before.
            mJiNengShengJiPriceLabel.color = Color.white;
        }

        /// <summary>
        /// When show is true, the upgrade controls and level label are hidden, the description
        /// label shows miaoSuStr, and the icons switch to their "Grey" atlas. When show is false,
        /// all of this is reversed and the label text is cleared.
        /// </summary>
        void ShowJiNengOpenMiaoSu(bool show, string miaoSuStr = "")
        {
            if (show)
            {
                mJiNengShengJiButtonSprite.gameObject.SetActive(false);
                mJiNengLevelLabel.gameObject.SetActive(false);
                mJiNengShengJiPriceTextureGO.SetActive(false);
                mJiNengShengJiPriceLabel.gameObject.SetActive(false);
                mJiNengOpenMiaoSuLabel.gameObject.SetActive(true);
                mJiNengOpenMiaoSuLabel.text = miaoSuStr;
                string strToReplaced = string.Empty;

                // Removing "Grey" before adding it back keeps the atlas name from stacking.
                // Example: "SkillAtlas" becomes "SkillAtlasGrey", and a second call keeps
                // "SkillAtlasGrey". Replace removes every "Grey" in the name, not only a trailing
                // one.
                strToReplaced = mJiNengIconSprite.atlas.name.Replace("Grey", "");
                CommonUtils.SetIcon(mJiNengIconSprite, strToReplaced + "Grey", mJiNengIconSprite.spriteName);

                // Leaves B1 active only when mIsWuShuang is false and B2 only when it is true.
                // activeSelf is checked first, so SetActive is called only when the state actually
                // changes.
                if (mJiNengIconSpriteB1.gameObject.activeSelf == mIsWuShuang)
                {
                    mJiNengIconSpriteB1.gameObject.SetActive(!mIsWuShuang);
                }
                if (mJiNengIconSpriteB2.gameObject.activeSelf == !mIsWuShuang)
                {
                    mJiNengIconSpriteB2.gameObject.SetActive(mIsWuShuang);
                }

                if (mIsWuShuang)
                {
                    strToReplaced = mJiNengIconSpriteB2.atlas.name.Replace("Grey", "");
                    CommonUtils.SetIcon(mJiNengIconSpriteB2, strToReplaced + "Grey", mJiNengIconSpriteB2.spriteName);
                }
                else
                {
                    strToReplaced = mJiNengIconSpriteB1.atlas.name.Replace("Grey", "");
                    CommonUtils.SetIcon(mJiNengIconSpriteB1, strToReplaced + "Grey", mJiNengIconSpriteB1.spriteName);
                }
            }
            else
            {
                mJiNengShengJiButtonSprite.gameObject.SetActive(true);
                mJiNengLevelLabel.gameObject.SetActive(true);
                mJiNengShengJiPriceTextureGO.SetActive(true);
                mJiNengShengJiPriceLabel.gameObject.SetActive(true);
                mJiNengOpenMiaoSuLabel.gameObject.SetActive(false);
                mJiNengOpenMiaoSuLabel.text = "";

                string strToReplaced = string.Empty;
                strToReplaced = mJiNengIconSprite.atlas.name.Replace("Grey", "");
                CommonUtils.SetIcon(mJiNengIconSprite, strToReplaced, mJiNengIconSprite.spriteName);

                if (mJiNengIconSpriteB1.gameObject.activeSelf == mIsWuShuang)
                {
                    mJiNengIconSpriteB1.gameObject.SetActive(!mIsWuShuang);
                }
                if (mJiNengIconSpriteB2.gameObject.activeSelf == !mIsWuShuang)
                {
                    mJiNengIconSpriteB2.gameObject.SetActive(mIsWuShuang);
                }

                if (mIsWuShuang)
                {
                    strToReplaced = mJiNengIconSpriteB2.atlas.name.Replace("Grey", "");
                    CommonUtils.SetIcon(mJiNengIconSpriteB2, strToReplaced, mJiNengIconSpriteB2.spriteName);
                }
                else
                {
                    strToReplaced = mJiNengIconSpriteB1.atlas.name.Replace("Grey", "");
                    CommonUtils.SetIcon(mJiNengIconSpriteB1, strToReplaced, mJiNengIconSpriteB1.spriteName);
                }
            }
        }

        /// <summary>
        /// DestroyImmediate removes the row at once, together with its children and their
        /// listeners. After this, the cached widget fields refer to destroyed objects.
        /// </summary>
        public void Destroy()
        {
            GameObject.DestroyImmediate(mSkillItemGo);
        }
    }
}
