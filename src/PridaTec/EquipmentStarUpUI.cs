/*
 * Drives a popup panel that raises one equipment item's star level, up to six stars. Init must run
 * first, because it creates the event receiver that Open and Close register and unregister with.
 * Open builds the 2D panel under a caller-supplied parent, hooks the top bar's back button,
 * resolves the chosen slot and equipment, and draws everything through RefreshUI. RefreshUI adds
 * up five stats, shows the current and next star bonus with the gold and material costs, and hides
 * the star-up section when a limit blocks it. Events redraw the panel, and the star-up click
 * re-checks every requirement before it sends a network request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class EquipmentStarUpUI :BaseUI
    {
        /// <summary>
        /// 非持久化数据
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// The equipment being shown. It is read again by RefreshUI, StarUpOnClick and
            /// GetGoodOnClick, so it must stay non-null while the panel is open.
            /// </summary>
            public Equipment equipment;
            /// <summary>
            /// Slot info that owns the Equipments array the shown equipment is taken from.
            /// </summary>
            public KengWeiInfo kengweiinfo;
            /// <summary>
            /// Drops both references so the holder keeps nothing once Close discards it.
            /// </summary>
            public void Destory()
            {
                equipment = null;
                kengweiinfo= null;
            }
        }

        /// <summary>
        /// 持久化数据
        /// </summary>
        private class PersistenLogicMember
        {
            
        }

        /// <summary>
        /// Created fresh on every Open and set to null on Close, so it exists only while the panel
        /// is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and kept across open and close cycles.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Name of the panel asset that UIManager.Create2DUI instantiates.
        /// </summary>
        private string mUIName = "EqipmentStarUp";

        /// <summary>
        /// The values from here on are child paths under the panel root, and CommonUtils looks
        /// controls up by them.
        /// </summary>
        private string mEquipmentName = "EquipmentLevel";

        private string mEquipmentMaxLevel = "ZuiGaoXingJi";

        private string mEquipmentIcon = "Icon";

        private string mJianTou = "JianTou";

        private string mShuXing1Now = "ShuXing1";

        /// <summary>
        /// The ShuXing1 and ShuXing2 groups each hold a current value, a next-star value, an arrow
        /// and a bonus label.
        /// </summary>
        private string mShuXing1Next = "ShuXing1/ShuXing";

        private string mShuXing1JianTou = "ShuXing1/Jiantou";

        private string mShuXing1JiaCheng = "ShuXing1/ShuXingNow";

        private string mShuXing2JiaCheng = "ShuXing2/ShuXingNow";

        private string mShuXing2Now = "ShuXing2";
        
        private string mShuXing2Next = "ShuXing2/ShuXing";

        private string mShuXing2JianTou = "ShuXing2/Jiantou";

        /// <summary>
        /// Root of the cost and button section. RefreshUI hides it when a star or level limit
        /// blocks the upgrade.
        /// </summary>
        private string mShengXingTrsf="ShengXing";

        private string mGoldConsum= "ShengXing/GoldConsum";

        private string mStartUpButton = "ShengXing/StarUpButton";

        //升星限制等级
        private string mStarUpLevelLimit= "LevleLimit";
        //升星材料
        private string mStarUpGood = "ShengXing/1";
        //无法获取
        private string mGoodWeiHuoQu = "ShengXing/1/WeiHuoQu";
        /// <summary>
        /// Shows owned and needed material counts as "owned/needed", in red when short and green
        /// when enough.
        /// </summary>
        private string mGoodNeedAndSum = "ShengXing/1/CaiLiaoSumAndNeed";
        //材料Icon
        private string mGoodIcon = "ShengXing/1/Icon";
        //现在星级
        private string mStarNowTransfrom = "StarNow";

        /// <summary>
        /// Format pattern filled with 1 to 6 by SetStars, one sprite per star slot.
        /// </summary>
        private string mStarNow = "StarNow/{0}";

        /// <summary>
        /// Same 1 to 6 numbering as StarNow, used for the row that previews the next grade.
        /// </summary>
        private string mStarNextGrade = "StarNextGrade/{0}";
        //属性加成比例
        private string mSxTsTransfrom = "ShuXingTsBi";

        private string mShuXingTsNow = "ShuXingTsBi/ShuXingNow";

        private string mShuXingTsNext = "ShuXingTsBi/ShuXing";

        private string mShuXingTsJiantou = "ShuXingTsBi/Jiantou";

        //选择的卡牌
        public int KengweiIndex = 1;
        //选择的装备
        public int EquipmentIndex = 1;
      

        /// <summary>
        /// Receives events and routes them to OnEvent. It exists only between Init and UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Called from Open and paired with UnRegistNonPersistenEvent in Close, so these three
        /// events only arrive while the panel is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_STAR_LEVEL);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_STAR_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        }

        private void RegistPersistenEvent()
        {
           
        }

        private void UnRegistPersistenEvent()
        {
           
        }

        /// <summary>
        /// Must run before Open, because Open and Close call into mEventReceiver.
        /// </summary>
        public override void Init()
        {

            mPersistenLogicMember = new PersistenLogicMember();
          
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver, so Open must not be called again until Init has run.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// kengweiindex picks the slot by job. equipindex is one-based: equipindex 2 reads
        /// Equipments[1]. A second Open while already open does nothing, so the first selection
        /// stays.
        /// </summary>
        public void Open(int kengweiindex, int equipindex, Transform parent)
        {
            if (mState == UIModulesState.open)
                return;
            else
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();
            }
            // Builds the panel at depth 1000, attaches it to the parent and centres it at the
            // parent's origin.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.GameObject.transform.parent = parent;
            mUI2DBase.GameObject.transform.localPosition = Vector3.zero;
            mUI2DBase.Show("");
            // The top bar shows stamina, both diamond types and gold, and routes its back button
            // to CloseClik.
            TopUI topUi = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            List<PublicEnum.MoneyType> list = new List<PublicEnum.MoneyType>();
            list.Add(PublicEnum.MoneyType.MT_TILI);
            list.Add(PublicEnum.MoneyType.MT_RedDiamond);
            list.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            list.Add(PublicEnum.MoneyType.MT_JinBi);
            topUi.RegisterBackEvent(CloseClik, StrTable.getStr(100516), list);
            // The state is set to open before the equipment lookup and RefreshUI, so events that
            // arrive during the refresh already see an open panel.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            mNonPersistenLogicMember.kengweiinfo=PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)kengweiindex);
            mNonPersistenLogicMember.equipment =mNonPersistenLogicMember.kengweiinfo.Equipments[equipindex-1];
           
            KengweiIndex = kengweiindex;
            EquipmentIndex = equipindex;
            RefreshUI();
        }

        /// <summary>
        /// Does nothing unless open. Otherwise it releases the event subscriptions, the per-open
        /// data, the panel object and the top bar's back hook, in that order.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
            }
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
         
            switch (evt.GetName())
            {

                // A star-up result for this panel's slot. It ends the guide step on the star-up
                // button, re-reads the equipment from the player's current slot data, opens the
                // success panel for it and redraws. Events for other slots are ignored.
                case EEventName.EN_EAT_STAR_LEVEL:
                    if( mState == UIModulesState.open && KengweiIndex ==(int)evt.GetParam("kengweiIndex"))
                    {
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, mStartUpButton).GetInstanceID());
                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                        mNonPersistenLogicMember.kengweiinfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(int)evt.GetParam("kengweiIndex"));
                        mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiinfo.Equipments[(int)evt.GetParam("equipmentIndex") - 1];
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<EquipmentStarUpSuccess>().Open(mNonPersistenLogicMember.equipment);
                        RefreshUI();
                    }
                    break;
                // Same re-read as the star-up case, without the guide or the success panel, for
                // any equipment change in this slot.
                case EEventName.EN_REFERESH_EQUIPMENT:
                    if (mState == UIModulesState.open && KengweiIndex == (int)evt.GetParam("kengweiIndex"))
                    {
                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");
                        mNonPersistenLogicMember.kengweiinfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)(int)evt.GetParam("kengweiIndex"));
                        mNonPersistenLogicMember.equipment = mNonPersistenLogicMember.kengweiinfo.Equipments[(int)evt.GetParam("equipmentIndex") - 1];
                        RefreshUI();
                        
                    }
                    break;
                // Any of these only triggers a redraw. A gold change, for example, can flip the
                // gold cost label between red and white.
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    RefreshUI();
                    break;
                    


            }

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Rebuilds every label from the current equipment. It reads xingnamestr[0] and
        /// xingnamestr[1], so it expects at least two of the five stat totals to be non-zero.
        /// </summary>
        private void RefreshUI()
        {
            // Display names for attack, spell, armor, spell resistance and hp, in the same order
            // as shuxingcfg and the two config arrays.
            string[] shuxingnameStrs = {StrTable.getStr(100510),
            StrTable.getStr(100511), StrTable.getStr(100512), StrTable.getStr(100513), StrTable.getStr(100514)};
            float[] shuxingcfg = new float[5];
            shuxingcfg[0] = mNonPersistenLogicMember.equipment.Cfg.initAtt;
            shuxingcfg[1] = mNonPersistenLogicMember.equipment.Cfg.initSpell ;
            shuxingcfg[2] = mNonPersistenLogicMember.equipment.Cfg.initArmor ;
            shuxingcfg[3] = mNonPersistenLogicMember.equipment.Cfg.initSpellres ;
            shuxingcfg[4] = mNonPersistenLogicMember.equipment.Cfg.initHp ;
            // Both managers return five-element arrays in that same stat order, for the current
            // upgrade level and the reinforce level of this equipment type.
            float[] shxingtzbl = EquipmentUpgradeCfgMgr.GetSingleton().GetAllShuXingJiacheng((uint)mNonPersistenLogicMember.equipment.level, mNonPersistenLogicMember.equipment.type);
            float[] shuxingReinforcecfg = EquipmentReinforceCfgMgr.GetSingleton().GetEquipmentReinforceAllShuXingByLevel((uint) mNonPersistenLogicMember.equipment.reinforce_level, mNonPersistenLogicMember.equipment.type);
            float[] shuxingall =new float[5];
            List<string> xingnamestr = new List<string>();
            List<float> xingvalue = new List<float>();
            // Each total is upgrade bonus plus reinforce bonus plus base value. With base attack
            // 100, upgrade 20 and reinforce 10, the total is 130. Stats that total zero are
            // skipped, so the first two non-zero stats fill the two rows.
            for (int i=0;i<5;i++)
            {
                shuxingall[i] = shxingtzbl[i] + shuxingReinforcecfg[i] + shuxingcfg[i];
                if(shuxingall[i]!=0)
                {
                    xingnamestr.Add(shuxingnameStrs[i]);
                    xingvalue.Add(shuxingall[i]);
                }
            }
           
            UILabel levelLimit =CommonUtils.GetComponent<UILabel>(mUI2DBase,mStarUpLevelLimit);
            // Shows the name coloured by quality, followed by "Lv." and the upgrade level.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentName).text =CommonUtils.QualityTextColor(mNonPersistenLogicMember.equipment.Cfg.name, mNonPersistenLogicMember.equipment.pinzhi)+"Lv." + mNonPersistenLogicMember.equipment.level;
            CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mEquipmentIcon), mNonPersistenLogicMember.equipment.Cfg.tuji, mNonPersistenLogicMember.equipment.Cfg.tubiao);
            int startlevel = mNonPersistenLogicMember.equipment.star_level;
            SetStars(startlevel);

            // Config for the current star. Its ShuXingjiacheng is the bonus ratio applied to the
            // stat totals.
            EquipMentStarUpCfg starcfg = EquipMentStarUpCfgMgr.GetSingleton().GetEquipMentStarUpCfgByStar(startlevel);

            UILabel jc1 = CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1JiaCheng);
            UILabel jc2 = CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2JiaCheng);
            //判断是否是最后一星
            if(startlevel<6)
            {
                jc1.gameObject.SetActive(true);
                jc2.gameObject.SetActive(true);
                // Config for the next star. It supplies the cost, the material, the limits and the
                // preview ratio.
                EquipMentStarUpCfg nextstarcfg = EquipMentStarUpCfgMgr.GetSingleton().GetEquipMentStarUpCfgByStar(startlevel + 1);
                GoodsPropertyCfg goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(nextstarcfg.GoodsId);

                //属性值
                if (startlevel == 0)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Now).text = "[E4A505]" + xingnamestr[0] + "：[-]" + " [ffffff]+" + ((int)xingvalue[0])+"[-]";
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Now).text = "[E4A505]" + xingnamestr[1] + "：[-]" + " [ffffff]+" + ((int)xingvalue[1])+"[-]";
                    jc1.text  ="[51D602](+ " + (int)(0) + ")";
                    jc2.text = "[51D602](+ " + (int)(0) + ")";

                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNow).text = "0%";
                    
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Now).text = "[E4A505]" + xingnamestr[0] + "：[-]" + " [ffffff]+" + ((int)xingvalue[0]) +"[-]";
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Now).text = "[E4A505]" + xingnamestr[1] + "：[-]" + " [ffffff]+" + ((int)xingvalue[1])+"[-]";

                    // The bonus is the stat total times the ratio, truncated. A total of 130 with
                    // a ratio of 0.1 shows "(+13)".
                    jc1.text = "[51D602](+" + (int)(xingvalue [0]* starcfg.ShuXingjiacheng) + ")";
                    jc2.text= "[51D602](+" + (int)(xingvalue [1] * starcfg.ShuXingjiacheng) + ")";

                    // A ratio of 0.1 displays as "10%".
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNow).text =  starcfg.ShuXingjiacheng*100 +"%";
                }

                // Preview of the next-star bonus from the same totals. With a ratio of 0.2, a
                // total of 130 shows "(+26)".
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Next).text = "[51D602](+" + (int)(xingvalue[0]* nextstarcfg.ShuXingjiacheng) + ")";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Next).text = "[51D602](+" + (int)(xingvalue[1] * nextstarcfg.ShuXingjiacheng) + ")";
                // Positions for the preview layout. The max-star branch moves these labels to
                // other spots, so both branches set them.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentName).transform.localPosition=new Vector3(108, 193, 0);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentMaxLevel).gameObject.SetActive(false);

                CommonUtils.GetComponent<Transform>(mUI2DBase, mStarNowTransfrom).gameObject.SetActive(true);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Now).transform.localPosition=new Vector3(108, -58.2f, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Now).transform.localPosition = new Vector3(108, -98.5f, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase,  mSxTsTransfrom).transform.localPosition = new Vector3(108, -138.6f, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNext).text = nextstarcfg.ShuXingjiacheng*100+"%";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoldConsum).text = nextstarcfg.ConsumeGold.ToString();
                // The cost turns red when it is above the player's current gold.
                if(nextstarcfg.ConsumeGold> PlayState.mainPlayer.Attribute.mCurJinBi)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoldConsum).color = Color.red;
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoldConsum).color = Color.white;
                }
                // These alphas restore the preview labels and arrows that the max-star branch sets
                // to 0.
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXing1JianTou).alpha = 1;
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXing2JianTou).alpha = 1;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Next).alpha = 1;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Next).alpha = 1;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNext).alpha = 1;
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXingTsJiantou).alpha = 1;

                // Binds the star-up button and the material icon on every refresh.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mStartUpButton).gameObject, UIButtonDelayMgr.EffectType.ET_NORMAL, new UIEventListener.VoidDelegate[] { StarUpOnClick },null);
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodIcon).gameObject, UIButtonDelayMgr.EffectType.ET_DEFAULT, new UIEventListener.VoidDelegate[] { GetGoodOnClick }, null);
                AnyItemInfo anyItem = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                goodscfg.ConvertBaseInfoToAnyItemInfo(anyItem);
                anyItem.mDefaultOnPressEnable = false;
                // Wraps the material slot as an item widget with its default press behaviour
                // turned off, so taps on the icon go to GetGoodOnClick.
                var testAnyItemUi = new AnyItemUI(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mStarUpGood).gameObject, anyItem);
                // When the player has too few materials, the slot shows the unobtainable marker
                // and a greyed icon, with the counts in red.
                if (CommonUtils.GetGoodsCount(goodscfg.mOriginalName) < nextstarcfg.GoodsNum)
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodWeiHuoQu).gameObject.SetActive(true);
                    BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodIcon), false);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodNeedAndSum).text = "[FF0000]" + CommonUtils.GetGoodsCount(goodscfg.mOriginalName) +"/"+ nextstarcfg.GoodsNum;
                }
                else
                {
                    CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodWeiHuoQu).gameObject.SetActive(false);
                    BrightGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, mGoodIcon), true);
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mGoodNeedAndSum).text = "[51D602]" + CommonUtils.GetGoodsCount(goodscfg.mOriginalName) + "/" + nextstarcfg.GoodsNum;
                }

                // The star limit is checked first and the level requirement second. When both
                // fail, only the star-limit message shows. Each failure hides the cost section and
                // returns.
                if (!EquipMentStarUpCfgMgr.GetSingleton().IsCanStarUpByStarLimt(nextstarcfg.StarLevelLimt))
                {
                    levelLimit.text = string.Format(StrTable.getStr(100517), nextstarcfg.StarLevelLimt);
                    levelLimit.gameObject.SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase, mShengXingTrsf).SetActive(false);
                    return;
                }
                else
                {
                    levelLimit.gameObject.SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase, mShengXingTrsf).SetActive(true);
                }
                // Requires the player's level to reach ZuZhiDengji. Otherwise it shows text 100518
                // with that level and hides the cost section.
                if (nextstarcfg.ZuZhiDengji > PlayState.mainPlayer.Attribute.mLevel)
                {
                    levelLimit.gameObject.SetActive(true);
                    levelLimit.text = string.Format(StrTable.getStr(100518) ,nextstarcfg.ZuZhiDengji);
                    CommonUtils.GetGameObject(mUI2DBase, mShengXingTrsf).SetActive(false);
                    return;
                }
                else
                {
                    levelLimit.gameObject.SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase, mShengXingTrsf).SetActive(true);
                }
                
            }
            else
            {
                // Max-star layout: no next column, the limit text and cost section hidden, six
                // bright stars, and the bonus appended inline to each stat row.
                levelLimit.gameObject.SetActive(false);
                jc1.gameObject.SetActive(false);
                jc2.gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentName).transform.localPosition = new Vector3(108, 12, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mEquipmentMaxLevel).gameObject.SetActive(true);
                SetStars(6);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mStarNowTransfrom).gameObject.SetActive(false);
                CommonUtils.GetComponent<Transform>(mUI2DBase, mShengXingTrsf).gameObject.SetActive(false);
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJianTou).gameObject.SetActive(false);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Now).transform.localPosition = new Vector3(200, -58.2f, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Now).transform.localPosition = new Vector3(200, -98.5f, 0);
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mSxTsTransfrom).transform.localPosition = new Vector3(200, -138.6f, 0);           
                // Current value and bonus share one label here, for example "+130" followed by
                // "(+26)" when the ratio is 0.2.
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Now).text = "[E4A505]" + xingnamestr[0] + "：[-]" + " [ffffff]+" + ((int)xingvalue[0]) + "[-]" +"[51D602](+" + (int)(xingvalue[0] * starcfg.ShuXingjiacheng) + ")";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Now).text = "[E4A505]" + xingnamestr[1] + "：[-]" + " [ffffff]+" + ((int)xingvalue[1]) + "[-]" + "[51D602](+" + (int)(xingvalue[1] * starcfg.ShuXingjiacheng) + ")";
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNow).text = starcfg.ShuXingjiacheng * 100 + "%";
                // Alpha 0 hides the next-star labels and arrows while leaving their objects
                // active. The preview branch sets them back to 1.
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXing1JianTou).alpha = 0;
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXing2JianTou).alpha = 0;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing1Next).alpha = 0;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXing2Next).alpha = 0;
                CommonUtils.GetComponent<UILabel>(mUI2DBase, mShuXingTsNext).alpha = 0;
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShuXingTsJiantou).alpha = 0;

            }
        }

        /// <summary>
        /// With star = 2, StarNow/1-2 and StarNextGrade/1-2 turn bright and both rows' slots 3 to 6
        /// turn grey. StarNextGrade/3 is then brightened to preview the next star. With star = 6
        /// every slot is bright and there is no preview.
        /// </summary>
        private void SetStars(int star)
        {
            for(int i=1;i<=star;i++)
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mStarNow, i)));
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mStarNextGrade, i)));
            }

            for (int i = star+1; i <=6; i++)
            {
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mStarNow, i)));
                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mStarNextGrade, i)));
            }

            if(star<6)
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mStarNextGrade, star+1)));
            }
        }

        //升星点击显示
        private void StarUpOnClick(GameObject go)
        {
            
            // Runs the same checks RefreshUI shows, in this order: materials, gold, player level,
            // star limit. The first one that fails shows its message and stops.
            int level = mNonPersistenLogicMember.equipment.star_level;
            EquipMentStarUpCfg nextstarcfg = EquipMentStarUpCfgMgr.GetSingleton().GetEquipMentStarUpCfgByStar(level + 1);
            GoodsPropertyCfg goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(nextstarcfg.GoodsId);
            int neednum = (int)nextstarcfg.GoodsNum;
            if(neednum>CommonUtils.GetGoodsCount(goodscfg.mOriginalName))
            {
                BoxMsg(StrTable.getStr(100519));
                return;
            }
           

            if (PlayState.mainPlayer.Attribute.mCurJinBi < nextstarcfg.ConsumeGold)
            {
                // A gold shortage goes to the shared gold-lack prompt at depth 1920 instead of the
                // short prompt.
                CommonUtils.JinBiLackMsg((int)nextstarcfg.ConsumeGold, UI2DBase.DepthLevel.Level_1920);
                return;
            }
            if (nextstarcfg.ZuZhiDengji > PlayState.mainPlayer.Attribute.mLevel)
            {
                BoxMsg(string.Format(StrTable.getStr(100520), nextstarcfg.ZuZhiDengji));
                return;
            }
            if (!EquipMentStarUpCfgMgr.GetSingleton().IsCanStarUpByStarLimt(nextstarcfg.StarLevelLimt))
            {
                BoxMsg(string.Format(StrTable.getStr(100521), nextstarcfg.StarLevelLimt));
                return;
            }
            // A final check of gold and materials before the request. The message carries only the
            // slot and the equipment index, cast to the protocol enums.
            if (PlayState.mainPlayer.Attribute.mCurJinBi >= nextstarcfg.ConsumeGold && neednum <= CommonUtils.GetGoodsCount( goodscfg.mOriginalName))
            {
                  NetProto.MsgEquipmentIndex msg = new NetProto.MsgEquipmentIndex();
                  msg.kw_index =(NetProto.eFormationJob) KengweiIndex;
                  msg.equipment_index =(NetProto.EEquipmentType) EquipmentIndex;
                  Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgEquipmentStarUp, msg, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// Opens the acquisition panel for the next star's material, passing its name and the
        /// needed count.
        /// </summary>
        void GetGoodOnClick(GameObject go)
        {
            
            EquipMentStarUpCfg nextstarcfg = EquipMentStarUpCfgMgr.GetSingleton().GetEquipMentStarUpCfgByStar(mNonPersistenLogicMember.equipment.star_level + 1);
            GoodsPropertyCfg goodscfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(nextstarcfg.GoodsId);
            int neednum = (int)nextstarcfg.GoodsNum;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(goodscfg.mOriginalName, neednum);
        }

         /// <summary>
         /// Posts a short-prompt event with the text under the "MSG" key.
         /// </summary>
         private void BoxMsg(string msg)
         {
             Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
             evt.AddParam("MSG", msg);
             Singleton<EventManager>.GetSingleton().PostEvent(evt);
         }

         /// <summary>
         /// Back-button handler from the top bar. It closes this panel and also closes the
         /// KengWeiEquipmentUI module.
         /// </summary>
         void CloseClik(GameObject obj)
         {
             Close();
             Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Close();
         }

        /// <summary>
        /// Sets the sprite tint: full white when bright, or 0.32 grey with full alpha when not.
        /// </summary>
        static private void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
            {
                sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            }
            else
            {
                sprite.color = new Color(0.32f, 0.32f, 0.32f, 1.0f);
            }
        }

       
        
    }
}
