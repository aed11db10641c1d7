/*
 * Runs the jinjie and juexing panel for one equipment slot of one kengwei. Open builds the 2D UI,
 * stores its widgets in a static NonPersistenLogicMember, and calls RefreshUI and SetSliderValue
 * to draw the equipment chosen by the static KengweiIndex and EquipmentIndex. RefreshUI picks one
 * of three layouts from the equipment's pinzhi and jin_jie_level (max pinzhi, jinjie materials or
 * juexing materials) and records whether materials suffice in jinjieGoodsEnough and GoodIsEnougth.
 * The two buttons call SendJinjie and SendJuexing, which check again and send a MsgEquipmentIndex;
 * OnEvent receives the resulting events and redraws and animates the panel. The static Is...
 * methods repeat the requirement checks from player state alone, without the panel being open.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;


namespace PridaTec
{
	/// <summary>
	/// Derives from BaseUI; mState, mUI2DBase, RegistUpdate and UnRegistUpdate are inherited rather
	/// than declared here, and the lifecycle is Init, then Open and Close any number of times, then
	/// UnInit.
	/// </summary>
	public class EquipmentJuexingUI : BaseUI
	{
        /// <summary>
        /// Prefab name passed to UIManager.Create2DUI each time Open builds the panel.
        /// </summary>
        private string mUIName = "EquipmentJuexingUI";

        /// <summary>
        /// Every path string below is resolved against the root of mUI2DBase; CurEquipment and
        /// NextCurEquipment are the sprites that show the current equipment and the preview of the
        /// next step.
        /// </summary>
        private string CurEquipment = "EquipmentUUI/juexingNoMax/CurEquipment/CurEquipment";
        
        private string CurEquipmentName = "EquipmentUUI/juexingNoMax/CurEquipment/dikuang/equipmentName";
        
        private string NextCurEquipment = "EquipmentUUI/juexingNoMax/NextEquipment/NextEquipment";
        
        private string NextCurEquipmentName = "EquipmentUUI/juexingNoMax/NextEquipment/dikuang/equipmentName";
        
        /// <summary>
        /// This slider carries an AutoGrowSlider component; SetSliderValue writes its value
        /// directly and RefreshSlider animates one step of growth.
        /// </summary>
        private string slider = "EquipmentUUI/juexingsilder";
        
        /// <summary>
        /// Receives jin_jie_level as plain text on every RefreshUI call.
        /// </summary>
        private string CursliderValue = "EquipmentUUI/juexingNoMax/curvalue";
        
        /// <summary>
        /// Receives "/ " followed by the config's jinjieNum, so the two labels together read like
        /// "3/ 5".
        /// </summary>
        private string MaxsliderValue = "EquipmentUUI/juexingNoMax/maxvalue";

        private string mjuexingtext = "EquipmentUUI/juexingtext";

        /// <summary>
        /// Parent of the four attribute rows; RefreshUI moves it to local x 68.5 in the max-pinzhi
        /// layout and back to the origin in the other two layouts.
        /// </summary>
        private string attvalue  = "AttriValue";

        /// <summary>
        /// Each obligateN path is a name label with curvalue, addvalue and tishi child labels; Open
        /// puts row N's widgets at index N-1 of AttNameList, AttValueList, AttAddvalue and
        /// AttActiveTishi.
        /// </summary>
        private string obligate1 = "AttriValue/obligate1";

        private string obligate1value = "AttriValue/obligate1/curvalue";

        private string obligate1add = "AttriValue/obligate1/addvalue";

        private string obligate1tishi = "AttriValue/obligate1/tishi";

        private string obligate2  = "AttriValue/obligate2";

        private string obligate2value = "AttriValue/obligate2/curvalue";

        private string obligate2add = "AttriValue/obligate2/addvalue";

        private string obligate2tishi = "AttriValue/obligate2/tishi";

        private string obligate3 = "AttriValue/obligate3";

        private string obligate3value = "AttriValue/obligate3/curvalue";

        private string obligate3add = "AttriValue/obligate3/addvalue";

        private string obligate3tishi = "AttriValue/obligate3/tishi";

        private string obligate4 = "AttriValue/obligate4";
        
        private string obligate4value = "AttriValue/obligate4/curvalue";
        
        private string obligate4add = "AttriValue/obligate4/addvalue";
        
        private string obligate4tishi = "AttriValue/obligate4/tishi";

        /// <summary>
        /// GoodsXaingxi holds two alternative material panels, Jinjie and juexing, and RefreshUI
        /// shows at most one of them at a time.
        /// </summary>
        private string jinjiexxiangxi = "GoodsXaingxi/Jinjie";

        private string juexingxiangxi = "GoodsXaingxi/juexing";

        private string goodsxiangxi = "GoodsXaingxi";

        /// <summary>
        /// Jinjie material item; RefreshUI reaches its Num, Icon, add and Canch children by
        /// appending "/Num" and the like to this path.
        /// </summary>
        private string jinjiegoods = "GoodsXaingxi/Jinjie/RewardGoodsItem";
       
        /// <summary>
        /// Base name of the juexing material slots; RefreshUI appends 0, 1 or 2, giving
        /// RewardGoodsItem0 to RewardGoodsItem2, which are the names ExpBookClick switches on.
        /// </summary>
        private string juexinggoods = "GoodsXaingxi/juexing/GoodGrid/RewardGoodsItem";
        
        private string jinjiejinbi = "GoodsXaingxi/Jinjie/dikuang/moneyvalue";
        
        private string juexingjinbi = "GoodsXaingxi/juexing/dikuang/moneyvalue";

        private string juexingdikuang = "GoodsXaingxi/juexing/dikuang";

        /// <summary>
        /// RefreshUI moves this grid to an x offset that depends on how many juexing materials
        /// there are.
        /// </summary>
        private string juexingGrid = "GoodsXaingxi/juexing/GoodGrid";

        /// <summary>
        /// Open binds this button to SendJinjie and the next one to SendJuexing through
        /// UIButtonDelayMgr.
        /// </summary>
        private string jinjiebtn = "GoodsXaingxi/Jinjie/jinjieBtn";
        
        private string juexingbtn = "GoodsXaingxi/juexing/juexingBtn";

        /// <summary>
        /// Same path as jinjiegoods; this one supplies the GameObject that AnyItemUI draws the
        /// jinjie material into.
        /// </summary>
        private string jinjieitem = "GoodsXaingxi/Jinjie/RewardGoodsItem";

        /// <summary>
        /// Both level-limit labels are shown only while the player's level is below the relevant
        /// config limit.
        /// </summary>
        private string juexinglevel = "GoodsXaingxi/juexing/levelLimit";

        private string jinjielevel = "GoodsXaingxi/Jinjie/levelLimit";


        
        /// <summary>
        /// JuexingMax and juexingNoMax are shown one at a time: JuexingMax only when pinzhi equals
        /// GetMaxPinZhi, juexingNoMax otherwise.
        /// </summary>
        private string juexingmax = "EquipmentUUI/JuexingMax";

        private string juexingnoMax = "EquipmentUUI/juexingNoMax";

        /// <summary>
        /// Five localized attribute names, built once per instance when the object is constructed;
        /// GetUpgrade's first field is a 1-based index into this array, so a value of "3" selects
        /// Attname[2].
        /// </summary>
        private string[] Attname = { StrTable.getStr(101288), 
			StrTable.getStr(101289), 
			StrTable.getStr(101290), 
			StrTable.getStr(101291), 
			StrTable.getStr(101292) };

        /// <summary>
        /// RefreshUI hides this notice at the start of every call and shows it again only when
        /// IsJinJieByPinZhiLimit fails.
        /// </summary>
        private string mEqPinZhiLimitTips = "EqPinZhiLimitTips";

        /// <summary>
        /// Holds one flag per juexing material, true when the owned count reaches the need; it is
        /// rebuilt only by the juexing layout of RefreshUI and read by SendJuexing.
        /// </summary>
        List<bool> GoodIsEnougth = new List<bool>();

        /// <summary>
        /// ShowUnlockedAttri appends to this list, and RefreshUI clears it before each pass over
        /// the rows.
        /// </summary>
        List<float> Attrivalue = new List<float>();
        
        /// <summary>
        /// Static holder for the open panel's widgets and cached costs: created at the start of
        /// Open, filled there and by RefreshUI, and set to null in Close, so it is null whenever
        /// the panel is not open.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember = null;
        
        /// <summary>
        /// These four lists run in parallel, index i holding row i+1; Open clears them before
        /// refilling, so reopening the panel never leaves stale or duplicate entries.
        /// </summary>
        List<UILabel> AttNameList = new List<UILabel>();
        
        List<UILabel> AttValueList = new List<UILabel>();
        
        List<UILabel> AttActiveTishi = new List<UILabel>();
        
        List<UILabel> AttAddvalue = new List<UILabel>();
        
        EquipmentJuexingUI.PersistenLogicMember mPersistenLogicMember;
        
        /// <summary>
        /// Routes registered events to OnEvent; it is created in Init, so Init must run before Open
        /// registers anything through it.
        /// </summary>
        EventReceiver mEventReceiver;

        bool Isjinjie = false;

        /// <summary>
        /// Written only by the jinjie layout of RefreshUI and tested first by SendJinjie; it keeps
        /// its previous value when RefreshUI takes another layout.
        /// </summary>
        bool jinjieGoodsEnough = false;

        /// <summary>
        /// Registers the seven events the open panel reacts to; Open calls this only after
        /// mNonPersistenLogicMember exists, because several handlers write through that holder.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
            
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_PIN_ZHI);
            
            mEventReceiver.RegisterEvent(EEventName.EN_SLIDER);
            
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        
        /// <summary>
        /// Removes the same seven events that Open registered; Close calls this before it nulls
        /// mNonPersistenLogicMember, so no handler can run against a null holder.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFERESH_EQUIPMENT);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_JIN_JIE_LEVEL);
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_PIN_ZHI);
            mEventReceiver.UnregisterEvent(EEventName.EN_SLIDER);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        
		/// <summary>
		/// Creates only the persistent pieces and sets the state to init; no UI exists until Open.
		/// </summary>
		public override void Init()
		{
			mPersistenLogicMember = new EquipmentJuexingUI.PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
		}

		/// <summary>
		/// Stops update callbacks, drops the event receiver and sets the state to unInit; Close is
		/// the method that destroys the 2D UI.
		/// </summary>
		public override void UnInit()
		{
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
		}

        /// <summary>
        /// Static kengwei selector, cast to eFormationJob for every lookup and compared with the
        /// kengweiIndex parameter of incoming events; the most recent Open sets it.
        /// </summary>
        public static int KengweiIndex = 1;

        /// <summary>
        /// 1-based equipment slot: instance methods read Equipments[EquipmentIndex - 1], so 1
        /// selects Equipments[0]. EN_REFERESH_EQUIPMENT and EN_EAT_PIN_ZHI overwrite it from their
        /// equipmentIndex parameter.
        /// </summary>
        public static int EquipmentIndex = 1;


        /// <summary>
        /// Does nothing unless the panel is open. Teardown runs in this order: stop updates,
        /// unregister events, release the holder, hide and destroy the 2D UI, set the state to
        /// close, drop the TopUI back handler and reset the send timer.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();       
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                // Because the timer restarts at 0 here, after the next Open SendJinjie ignores
                // clicks until 0.75 s of unscaled time has built up.
                issend = 0f;
            }
        }
        
        /// <summary>
        /// Dispatches the events registered while the panel is open. Handlers that check
        /// kengweiIndex return early for other kengweis, and every path returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {

                // Owned material counts may have changed, so RefreshUI recomputes the owned/needed
                // labels, colours and enough flags.
                case EEventName.EN_MAINPLAYER_ADD_GOODS:
                    {
                        RefreshUI();
                        
                        break;
                    }
                    
                case EEventName.EN_MAINPLAYER_SET_GOODS:
                    {

                        RefreshUI();
                       

                        break;
                    }
                

                // Events for another kengwei are ignored; for this kengwei the slot is taken from
                // the event before the redraw, so the panel follows whichever slot the event
                // names.
                case EEventName.EN_REFERESH_EQUIPMENT:
                    {
                        if (KengweiIndex != (int)evt.GetParam("kengweiIndex"))
                        {
                            return false;
                        }


                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");

                        RefreshUI();

                        // Sets the slider directly, with no growth animation, unlike the
                        // EN_EAT_JIN_JIE_LEVEL path.
                        SetSliderValue();
                        
                        break;
                    }
                    
                // Only the kengwei is checked and EquipmentIndex stays as it was. After the redraw
                // it plays a sound, pulses the unlocked attribute values through RefreshValue and
                // grows the slider one step through RefreshSlider.
                case EEventName.EN_EAT_JIN_JIE_LEVEL:
                    {


                        if (KengweiIndex != (int)evt.GetParam("kengweiIndex"))
                        {
                            return false;
                        }


                        
                        RefreshUI();
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_060", UISoundManager.UISoundType._force);
                        RefreshValue();

                        RefreshSlider();

                        break;
                    }
                case EEventName.EN_EAT_PIN_ZHI:
                    {

                        // GuideEnd runs before the kengweiIndex check, so it is called for every
                        // EN_EAT_PIN_ZHI event whichever kengwei it names, using the instance id
                        // of the juexing button.
                        GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase, juexingbtn).GetInstanceID());

                        if (KengweiIndex != (int)evt.GetParam("kengweiIndex"))
                        {
                            return false;
                        }
                        

                        EquipmentIndex = (int)evt.GetParam("equipmentIndex");

                        RefreshUI();

                        SetSliderValue();

                        // Both indices are copied into JuexingSucceedUI's statics before Open, so
                        // that panel reads the same equipment that was just redrawn.
                        JuexingSucceedUI.KengweiIndex = KengweiIndex;
                        JuexingSucceedUI.EquipmentIndex = EquipmentIndex;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JuexingSucceedUI>().Open();
                       
                        break;
                    }
                    
                // Turns each cost label red when its cached cost exceeds the current gold and
                // white otherwise. The cached costs come from the last RefreshUI pass through each
                // layout, and a cost never set in this holder stays 0.
                case EEventName.EN_MAINPLAYER_JINBI_UPDATE:
                    {
                        if (mNonPersistenLogicMember.jinjieGold > PlayState.mainPlayer.Attribute.mCurJinBi)
                        {
                            mNonPersistenLogicMember.JinjieMoney.color = Color.red;
                        }
                        else
                        {
                            mNonPersistenLogicMember.JinjieMoney.color = Color.white;
                        }
                        if (mNonPersistenLogicMember.juexingGold > PlayState.mainPlayer.Attribute.mCurJinBi)
                        {
                            mNonPersistenLogicMember.JuexingMoney.color = Color.red;
                        }
                        else
                        {
                            mNonPersistenLogicMember.JuexingMoney.color = Color.white;
                        }

                        break;
                    }
                case EEventName.EN_EAT_SUIT:
                    
                    break;
                    
                case EEventName.EN_SLIDER:
                    
                    break;
            }
            
            return false;
        }

        /// <summary>
        /// Seconds of unscaled time since the last jinjie send or Close; Update adds to it and
        /// SendJinjie compares it with 0.75.
        /// </summary>
        float issend = 0f;
        
        /// <summary>
        /// Ignores deltaTime and reads Time.unscaledDeltaTime instead, so the timer keeps counting
        /// while Time.timeScale is 0.
        /// </summary>
        public override void Update(float deltaTime)
        {
            issend += Time.unscaledDeltaTime;
        }

        /// <summary>
        /// Builds the panel for one kengwei and a 1-based equipment slot under parent, and returns
        /// at once if the panel is already open.
        /// </summary>
        public void Open(int kengweiIndex, int equipmentIndex, Transform parent)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            
            // The holder must exist before events are registered and before RefreshUI runs,
            // because both write through it.
            mNonPersistenLogicMember = new EquipmentJuexingUI.NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();

            mUI2DBase.Show();
            // The four money types are passed to TopUI together with CloseClick as the back
            // handler and a localized title string.
            List<PublicEnum.MoneyType> moneyTypes = new List<PublicEnum.MoneyType>();
            moneyTypes.Add(PublicEnum.MoneyType.MT_TILI);
            moneyTypes.Add(PublicEnum.MoneyType.MT_RedDiamond);
            moneyTypes.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            moneyTypes.Add(PublicEnum.MoneyType.MT_JinBi);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseClick, StrTable.getStr(101293), moneyTypes);

            // The statics are set before the RefreshUI and SetSliderValue calls at the end of
            // Open, which read them to find the equipment.
            KengweiIndex = kengweiIndex;
            EquipmentIndex = equipmentIndex;

            // Reparents the UI root and zeroes its local position, so the panel sits at the
            // parent's origin.
            mUI2DBase.GameObject.transform.parent = parent;
            mUI2DBase.GameObject.transform.localPosition = Vector3.zero;

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiebtn).gameObject, 1, new UIEventListener.VoidDelegate[] { SendJinjie }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingbtn).gameObject, 1, new UIEventListener.VoidDelegate[] { SendJuexing }, null, null, false);
            

            // Each widget is looked up once per open and stored in the holder; later refreshes use
            // these references instead of searching by path again.
            mNonPersistenLogicMember.CurEquipment = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, CurEquipment).GetComponent<UISprite>();
            
            mNonPersistenLogicMember.CurEquipmentName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, CurEquipmentName).GetComponent<UILabel>();
            
            mNonPersistenLogicMember.NextCurEquipment = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, NextCurEquipment).GetComponent<UISprite>();
            
            mNonPersistenLogicMember.NextCurEquipmentName = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, NextCurEquipmentName).GetComponent<UILabel>();
            
            mNonPersistenLogicMember.mSlider = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, slider).GetComponent<UISlider>();
            
            mNonPersistenLogicMember.CursliderValue = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, CursliderValue).GetComponent<UILabel>();
            
            mNonPersistenLogicMember.MaxsliderValue = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, MaxsliderValue).GetComponent<UILabel>();


            

            mNonPersistenLogicMember.JinjieGoodsXingji = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiexxiangxi).gameObject;
            
            mNonPersistenLogicMember.JuexingGoodsXingji = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingxiangxi).gameObject;


            mNonPersistenLogicMember.JinjieMoney = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiejinbi).GetComponent<UILabel>();
            mNonPersistenLogicMember.JuexingMoney = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingjinbi).GetComponent<UILabel>();

            mNonPersistenLogicMember.jinjieItem = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjieitem).gameObject;

            mNonPersistenLogicMember.JuexingMax = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingmax).gameObject;

            mNonPersistenLogicMember.juexingNoMax = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingnoMax).gameObject;

            mNonPersistenLogicMember.GoodsXiangxi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, goodsxiangxi).gameObject;
            
            

            mNonPersistenLogicMember.juexinglevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinglevel).GetComponent<UILabel>();

            mNonPersistenLogicMember.jinjielevel = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjielevel).GetComponent<UILabel>();

            mNonPersistenLogicMember.dikuang = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingdikuang).gameObject;


            mNonPersistenLogicMember.Attri1text = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate1).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri1value = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate1value).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri1add = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate1add).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri1tishi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate1tishi).GetComponent<UILabel>();


            mNonPersistenLogicMember.Attri2text = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate2).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri2value = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate2value).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri2add = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate2add).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri2tishi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate2tishi).GetComponent<UILabel>();


            mNonPersistenLogicMember.Attri3text = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate3).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri3value = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate3value).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri3add = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate3add).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri3tishi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate3tishi).GetComponent<UILabel>();


            mNonPersistenLogicMember.Attri4text = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate4).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri4value = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate4value).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri4add = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate4add).GetComponent<UILabel>();
            mNonPersistenLogicMember.Attri4tishi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, obligate4tishi).GetComponent<UILabel>();

            mNonPersistenLogicMember.attvalue = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attvalue);

            // Order matters: index 0 is obligate1, which matches RefreshUI's use of j - 1 for row
            // j = 1.
            AttNameList.Clear();
            AttNameList.Add(mNonPersistenLogicMember.Attri1text);
            AttNameList.Add(mNonPersistenLogicMember.Attri2text);
            AttNameList.Add(mNonPersistenLogicMember.Attri3text);
            AttNameList.Add(mNonPersistenLogicMember.Attri4text);
            AttValueList.Clear();
            AttValueList.Add(mNonPersistenLogicMember.Attri1value);
            AttValueList.Add(mNonPersistenLogicMember.Attri2value);
            AttValueList.Add(mNonPersistenLogicMember.Attri3value);
            AttValueList.Add(mNonPersistenLogicMember.Attri4value);
            AttActiveTishi.Clear();
            AttActiveTishi.Add(mNonPersistenLogicMember.Attri1tishi);
            AttActiveTishi.Add(mNonPersistenLogicMember.Attri2tishi);
            AttActiveTishi.Add(mNonPersistenLogicMember.Attri3tishi);
            AttActiveTishi.Add(mNonPersistenLogicMember.Attri4tishi);
            AttAddvalue.Clear();
            AttAddvalue.Add(mNonPersistenLogicMember.Attri1add);
            AttAddvalue.Add(mNonPersistenLogicMember.Attri2add);
            AttAddvalue.Add(mNonPersistenLogicMember.Attri3add);
            AttAddvalue.Add(mNonPersistenLogicMember.Attri4add);

            // Draws the current state first, then places the slider without animation.
            RefreshUI();

            SetSliderValue();
        }

        /// <summary>
        /// Sets the slider to jin_jie_level / jinjieNum from the current pinzhi's config; for
        /// example, level 3 of 5 gives 0.6. It returns without changing anything when no config
        /// exists for that pinzhi.
        /// </summary>
        private void SetSliderValue()
        {
            KengWeiInfo kw = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);
            
            Equipment curEquipment = kw.Equipments[EquipmentIndex - 1];
            
            KengWeiEquipmentJinJie kengWeiCfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)curEquipment.pinzhi);
            
            if (kengWeiCfg == null)
            {
                return;
            }
            mNonPersistenLogicMember.mSlider.GetComponent<AutoGrowSlider>().Reset();
            
            // A jinjieNum of 0 yields 1, a full slider, instead of a division by zero.
            mNonPersistenLogicMember.mSlider.value = kengWeiCfg.jinjieNum == 0 ? 1 : ((float)curEquipment.jin_jie_level / (float)kengWeiCfg.jinjieNum);

        }
        
        /// <summary>
        /// Plays a scale pulse on the value label of each unlocked row, colours those values green,
        /// and turns them white again when the pulse ends.
        /// </summary>
        private void RefreshValue()
        {

            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);

            Equipment eq = kengWei.Equipments[EquipmentIndex - 1];

            for (int i = 1; i <= 4; i++)
			{
				// Row i counts as unlocked when pinzhi's numeric value is at least i + 1: value 3
				// unlocks rows 1 and 2, and value 5 unlocks all four.
				if (eq.pinzhi >= (PinZhi)(i + 1))
				{
				    TweenScale js = AttValueList[i - 1].transform.GetComponent<TweenScale>();
				    js.enabled = true;
				    js.ResetToBeginning();
				    js.PlayForward();
				    AttValueList[i - 1].color = Color.green;
                    
				}
				

			}

            // The callback is attached to row 0's tween only, so every unlocked value turns white
            // when that tween finishes; it captures eq from this call. If row 0 is locked, this
            // method does not restart its tween.
            AttValueList[0].transform.GetComponent<TweenScale>().SetOnFinished(delegate()
            {
                for (int i = 1; i <= 4; i++)
                {
                    if (eq.pinzhi >= (PinZhi)(i + 1))
                    {
                        AttValueList[i - 1].color = Color.white;
                        
                    }
                }

               
            });

        }

        /// <summary>
        /// Draws row j (1-based) as unlocked: a fixed RGB tint on the name, the name taken from
        /// Attname, and the total value from GetAllAttri truncated to int. It hides the row's tishi
        /// and appends the untruncated value to Attrivalue.
        /// </summary>
        private void ShowUnlockedAttri(Equipment eq, int j)
        {
            AttNameList[j - 1].color = new Color(0.992f, 0.71f, 0.043f, 1f); 

            // GetUpgrade(j, type)[0] is parsed with int.Parse and used as a 1-based Attname index;
            // text that is not a number throws FormatException.
            AttNameList[j - 1].text = Attname[int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(j, eq.type)[0]) - 1];

            // Looks up the value by pinzhi, type, jin_jie_level and j + 1; a result of 42.9
            // displays as "+42".
            float attrivalue = Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetAllAttri((int)eq.pinzhi, eq.type, eq.jin_jie_level, j + 1);
            AttValueList[j - 1].text = "+" + (int)attrivalue;

            AttActiveTishi[j - 1].gameObject.SetActive(false);

            Attrivalue.Add(attrivalue);
        }

        /// <summary>
        /// Redraws everything for the current statics. At GetMaxPinZhi it shows JuexingMax with all
        /// four rows unlocked. Otherwise, a jin_jie_level below jinjieNum shows the jinjie
        /// materials and a level at or above it shows the juexing materials, and a failed pinzhi
        /// limit then hides the material area.
        /// </summary>
        public void RefreshUI()
        {
         

            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);

            KengWeiEquipment cfg = kengWei.Equipments[EquipmentIndex - 1].Cfg;
            
            Equipment eq = kengWei.Equipments[EquipmentIndex - 1];


            // The limit notice and material area are reset on every call, so a limit notice shown
            // earlier disappears once the limit is met.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mEqPinZhiLimitTips).gameObject.SetActive(false);
            CommonUtils.GetGameObject(mUI2DBase, "GoodsXaingxi").SetActive(true);
            mNonPersistenLogicMember.CursliderValue.text = eq.jin_jie_level.ToString();
            // GetMaxPinZhi returns an int, so pinzhi is compared by its numeric value.
            if ((int)eq.pinzhi == Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetMaxPinZhi())
            {
                mNonPersistenLogicMember.JuexingMax.SetActive(true);
                mNonPersistenLogicMember.juexingNoMax.SetActive(false);
                
                mNonPersistenLogicMember.GoodsXiangxi.SetActive(false);

                // The max layout has its own Icon sprite and name label under JuexingMax, and they
                // are looked up by path on every call.
                UISprite icon = mNonPersistenLogicMember.JuexingMax.transform.FindChild("Icon").GetComponent<UISprite>();

                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, icon, cfg.tuji, cfg.tubiao, EIconIdxType.Equipment,null );
                
                mNonPersistenLogicMember.JuexingMax.transform.FindChild("dikuang/equipmentName").GetComponent<UILabel>().text = CommonUtils.TianFuTextColor(cfg.name, (uint)eq.pinzhi);

                Attrivalue.Clear();
                // In this layout all four rows are drawn unlocked whatever their thresholds, and
                // the add labels are hidden.
                for (int i = 1; i <= 4; i++)
                {
                    ShowUnlockedAttri(eq, i);

                    AttAddvalue[i - 1].gameObject.SetActive(false);
                }

                mNonPersistenLogicMember.attvalue.localPosition = new Vector3(68.5f, 0, 0);
            }
            else
            {

                // Config for the current pinzhi; it supplies the slider total, the jinjie costs
                // and the pinzhi limit checked at the end of this branch.
                KengWeiEquipmentJinJie jinjiecfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)eq.pinzhi);


                // Written before the jinjieNum check, so the label still holds "/ 0" while it is
                // hidden.
                mNonPersistenLogicMember.MaxsliderValue.text = "/ " + jinjiecfg.jinjieNum;

                // A jinjieNum of 0 or less hides both counters, the text and the slider; that
                // pinzhi then always takes the juexing layout below, because jin_jie_level <
                // jinjieNum is false for any level of 0 or more.
                if (jinjiecfg.jinjieNum <= 0)
                {
                    mNonPersistenLogicMember.CursliderValue.gameObject.SetActive(false);
                    mNonPersistenLogicMember.MaxsliderValue.gameObject.SetActive(false);
                    CommonUtils.GetGameObject(mUI2DBase, mjuexingtext).SetActive(false);
                    mNonPersistenLogicMember.mSlider.gameObject.SetActive(false);
                }
                else
                {
                    mNonPersistenLogicMember.CursliderValue.gameObject.SetActive(true);
                    mNonPersistenLogicMember.MaxsliderValue.gameObject.SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase, mjuexingtext).SetActive(true);
                    mNonPersistenLogicMember.mSlider.gameObject.SetActive(true);
                }


                Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade((int)eq.pinzhi, eq.type);


                Attrivalue.Clear();
                // Unlocked rows go through ShowUnlockedAttri and also show an add value. Locked
                // rows show the name and GetUpgrade preview value in grey and show their tishi.
                for (int j = 1; j <= 4; j++)
                {
                    if (eq.pinzhi >= (PinZhi)(j + 1))
                    {
                        ShowUnlockedAttri(eq, j);
                        
                        AttAddvalue[j - 1].gameObject.SetActive(true);

                        // The add label shows GetAttriAddValue for the current pinzhi and the
                        // row's attribute index, truncated to int.
                        AttAddvalue[j - 1].text = "+" + (int)Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetAttriAddValue((int)eq.pinzhi, int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(j, eq.type)[0]));
                    }
                    else
                    {
                        // Clears any tint ShowUnlockedAttri may have left, so that only the grey
                        // markup from ColorText colours the locked name.
                        AttNameList[j - 1].color = Color.white;
                        
                        AttNameList[j - 1].text = CommonUtils.ColorText(Attname[int.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(j, eq.type)[0]) - 1], CommonUtils.Color.grey);

                        // GetUpgrade(j, type)[1] is parsed as a float and truncated, so "12.7"
                        // displays as a grey "+12".
                        AttValueList[j - 1].text = CommonUtils.ColorText("+", CommonUtils.Color.grey) + CommonUtils.ColorText(((int)float.Parse(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetUpgrade(j, eq.type)[1])).ToString(), CommonUtils.Color.grey);
                        AttAddvalue[j - 1].gameObject.SetActive(false);

                        AttActiveTishi[j - 1].gameObject.SetActive(true);
                    }
                }


                KengWeiEquipmentJinJie JinJiecfg =
                    Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo(
                        (int) eq.pinzhi);


                // Levels below jinjieNum take the jinjie layout and reaching jinjieNum switches to
                // juexing; with jinjieNum 5, levels 0 to 4 show jinjie and level 5 shows juexing.
                if (eq.jin_jie_level < jinjiecfg.jinjieNum)
                {

                    mNonPersistenLogicMember.attvalue.localPosition = Vector3.zero;


                    mNonPersistenLogicMember.juexingNoMax.SetActive(true);

                    mNonPersistenLogicMember.GoodsXiangxi.SetActive(true);

                    mNonPersistenLogicMember.JinjieGoodsXingji.SetActive(true);

                    mNonPersistenLogicMember.JuexingGoodsXingji.SetActive(false);

                    mNonPersistenLogicMember.JuexingMax.SetActive(false);

                    // The limit label appears only while the player's level is below LevelLimit;
                    // SendJinjie checks the same condition.
                    if (PlayState.mainPlayer.Attribute.mLevel < jinjiecfg.LevelLimit)
                    {
                        mNonPersistenLogicMember.jinjielevel.gameObject.SetActive(true);
                        mNonPersistenLogicMember.jinjielevel.text =
                            string.Format(StrTable.getStr(101294), jinjiecfg.LevelLimit);
                    }
                    else
                    {
                        mNonPersistenLogicMember.jinjielevel.gameObject.SetActive(false);

                    }



                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,mNonPersistenLogicMember.CurEquipment, cfg.tuji, cfg.tubiao, EIconIdxType.Equipment,null );
                    
                    mNonPersistenLogicMember.CurEquipmentName.text = CommonUtils.TianFuTextColor(cfg.name, (uint)eq.pinzhi);


                    // The next preview comes from the config for the same kengwei and slot at
                    // pinzhi + 1.
                    KengWeiEquipment NextCfg =
                        Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipName(KengweiIndex, EquipmentIndex, (int)(eq.pinzhi + 1));

                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,mNonPersistenLogicMember.NextCurEquipment, NextCfg.tuji, NextCfg.tubiao, EIconIdxType.Equipment , null);
                    
                    mNonPersistenLogicMember.NextCurEquipmentName.text = CommonUtils.TianFuTextColor(NextCfg.name, (uint)NextCfg.pinzhi);


                    

                    // The cost is displayed through NumberChangeKilo, and the raw cost is cached
                    // in jinjieGold for the gold-update event.
                    mNonPersistenLogicMember.JinjieMoney.text =
                        CommonUtils.NumberChangeKilo(jinjiecfg.needMoney).ToString();

                    mNonPersistenLogicMember.jinjieGold = jinjiecfg.needMoney;
                    
                    if (mNonPersistenLogicMember.jinjieGold > PlayState.mainPlayer.Attribute.mCurJinBi)
                    {
                        mNonPersistenLogicMember.JinjieMoney.color = Color.red;
                    }
                    else
                    {
                        mNonPersistenLogicMember.JinjieMoney.color = Color.white;
                    }


                    // Display data for the jinjie material, looked up by the config's goodsID.
                    GoodsPropertyCfg jinjiegoodscfg =
                        Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(jinjiecfg.goodsID);

                    AnyItemInfo itemInfo = new AnyItemInfo();

                    itemInfo.mID = jinjiecfg.goodsID;
                    
                    // The goods id and needed count are cached so that ExpBookClick can work out
                    // the shortfall when this item is clicked.
                    mNonPersistenLogicMember.jinjieGoodsID = itemInfo.mID;
                    
                    mNonPersistenLogicMember.jinjieNeedNum = jinjiecfg.needNum;

                    // The owned count is read at redraw time, so the material events above must
                    // trigger RefreshUI to keep it current.
                    itemInfo.mNum = CommonUtils.GetGoodsCount(jinjiecfg.goodsID);

                    itemInfo.mName = jinjiegoodscfg.mDisplayName;

                    itemInfo.mPinZhi = (PinZhi)jinjiegoodscfg.mQuality;

                    itemInfo.mOnClick = ExpBookClick;
                    
                    itemInfo.mDefaultOnPressEnable = false;
                    
                    itemInfo.Icon[0] = jinjiegoodscfg.mIconAtlasName;
                    
                    itemInfo.Icon[1] = jinjiegoodscfg.mIconSpriteName;
                    
                    // AnyItemUI draws the item into jinjieItem with ExpBookClick as its click
                    // handler; the created object is not kept.
                    new AnyItemUI(this,mNonPersistenLogicMember.jinjieItem, itemInfo);


                    // Shows owned and needed counts, both formatted through NumberChangeKilo.
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiegoods + "/Num").GetComponent<UILabel>().text = CommonUtils.NumberChangeKilo(itemInfo.mNum) + "/ " + CommonUtils.NumberChangeKilo(jinjiecfg.needNum);

                    // When material is short, Canch shows if IsCanHeCheng finds the parts held and
                    // add shows otherwise, the icon greys and the count turns red. When material
                    // is sufficient, both markers hide, the icon brightens and the count turns
                    // green.
                    if (itemInfo.mNum < jinjiecfg.needNum)
                    {
                        if (IsCanHeCheng(jinjiegoodscfg))
                        {
                            CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/add").SetActive(false);
                            CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/Canch").SetActive(true);
                        }
                        else
                        {
                            CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/add").SetActive(true);
                            CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/Canch").SetActive(false);
                        }

                        var ICON = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiegoods + "/Icon").GetComponent<UISprite>();
                        
                        BrightGreyIcon(ICON, false);

                        jinjieGoodsEnough = false;

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiegoods + "/Num").GetComponent<UILabel>().color = Color.red;
                        
                    }
                    else
                    {
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/add").SetActive(false);

                        CommonUtils.GetGameObject(mUI2DBase.GameObject, jinjiegoods + "/Canch").SetActive(false);

                        var ICON = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiegoods + "/Icon").GetComponent<UISprite>();

                        BrightGreyIcon(ICON, true);

                        jinjieGoodsEnough = true;

                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, jinjiegoods + "/Num").GetComponent<UILabel>().color = Color.green;
                    }

                }
                else
                {
                    // Juexing layout: the jinjie panel is hidden and the juexing materials, cost
                    // and level limit are drawn.
                    mNonPersistenLogicMember.attvalue.localPosition = Vector3.zero;

                    mNonPersistenLogicMember.JinjieGoodsXingji.SetActive(false);

                    mNonPersistenLogicMember.JuexingGoodsXingji.SetActive(true);

                    mNonPersistenLogicMember.GoodsXiangxi.SetActive(true);


                    mNonPersistenLogicMember.juexingNoMax.SetActive(true);

                    mNonPersistenLogicMember.JuexingMax.SetActive(false);

                    
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,mNonPersistenLogicMember.CurEquipment, cfg.tuji, cfg.tubiao, EIconIdxType.Equipment,null );
                    mNonPersistenLogicMember.CurEquipmentName.text = CommonUtils.TianFuTextColor(cfg.name, (uint)eq.pinzhi);


                    // The preview comes from cfg.juexing, not from pinzhi + 1 as in the jinjie
                    // layout.
                    KengWeiEquipment juexingcfg = Singleton<KengWeiEquipmentMgr>.GetSingleton().GetKengWeiEquipmentInfo(cfg.juexing);

                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this,mNonPersistenLogicMember.NextCurEquipment, juexingcfg.tuji, juexingcfg.tubiao, EIconIdxType.Equipment,null);
                    
                    mNonPersistenLogicMember.NextCurEquipmentName.text = CommonUtils.TianFuTextColor(juexingcfg.name, (uint)juexingcfg.pinzhi);


                    mNonPersistenLogicMember.JuexingMoney.text =
                        CommonUtils.NumberChangeKilo(Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).needMoney).ToString();

                    // Cached for the gold-update event, which recolours JuexingMoney against the
                    // current gold.
                    mNonPersistenLogicMember.juexingGold = Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).needMoney;
                    
                    if (mNonPersistenLogicMember.juexingGold > PlayState.mainPlayer.Attribute.mCurJinBi)
                    {

                        mNonPersistenLogicMember.JuexingMoney.color = Color.red;
                    }
                    else
                    {
                        mNonPersistenLogicMember.JuexingMoney.color = Color.white;
                    }


                    // No row shows an add value in this layout.
                    for (int j = 1; j <= 4; j++)
                    {
                        AttAddvalue[j - 1].gameObject.SetActive(false);
                        
                    }

                    

                    // Below the level limit, the cost frame dikuang is hidden and the limit text
                    // takes its place; at or above the limit the frame shows and the text hides.
                    if (PlayState.mainPlayer.Attribute.mLevel < Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).levelLimit)
                    {
                        mNonPersistenLogicMember.juexinglevel.gameObject.SetActive(true);

                        mNonPersistenLogicMember.juexinglevel.text = string.Format(StrTable.getStr(101295), StrTable.getStr(101296),Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).levelLimit);


                        mNonPersistenLogicMember.dikuang.SetActive(false);
                        
                    }
                    else
                    {
                        mNonPersistenLogicMember.dikuang.SetActive(true);

                        mNonPersistenLogicMember.juexinglevel.gameObject.SetActive(false);

                    }

                    // GetGoods returns entries keyed from 0, each with [0] a goods id and [1] the
                    // needed count as text; the dic[j] lookups below need keys 0 to Count-1, and a
                    // missing key throws KeyNotFoundException.
                    Dictionary<int, string[]> dic = new Dictionary<int, string[]>();

                    dic = Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetGoods(KengweiIndex, (int)eq.pinzhi, eq.type);

                    // Stored so ExpBookClick can find the material behind RewardGoodsItem0 to
                    // RewardGoodsItem2.
                    mNonPersistenLogicMember.Juexinggoodsdic = dic;

                    // The grid's x offset is chosen by a material count of 1, 2 or 3; any other
                    // count leaves the grid where it was.
                    switch (dic.Count)
                    {
                        case 1:
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingGrid).localPosition = new Vector3(277f, -188.5f, 0);
                            break;
                        
                        case 2:
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingGrid).localPosition = new Vector3(230f, -188.5f, 0);
                            break;
                        
                        case 3:
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexingGrid).localPosition = new Vector3(165f, -188.5f, 0);
                            break;
                    }


                    // All three slots are hidden first and the loop then enables one per entry, so
                    // dropping from three materials to two leaves the third slot hidden.
                    for (int j = 0; j < 3; j++)
                    {
                        
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoods + j).gameObject.SetActive(false);
                    }


                    // GoodIsEnougth is rebuilt with one flag per entry, in dic order.
                    GoodIsEnougth.Clear();
                    for (int j = 0; j < dic.Count; j++)
                    {
                        string juexinggoodsitem = juexinggoods + j;
                        
                        GameObject item = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem).gameObject;
                        
                        item.SetActive(true);
                        
                        GoodsPropertyCfg juexinggoodscfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dic[j][0]);

                        AnyItemInfo juexinginfo = new AnyItemInfo();
                        juexinginfo.mID = dic[j][0];
                        juexinginfo.mNum = CommonUtils.GetGoodsCount(dic[j][0]);
                        
                        juexinginfo.mName = juexinggoodscfg.mDisplayName;
                        
                        juexinginfo.mOnClick = ExpBookClick;
                        
                        juexinginfo.mDefaultOnPressEnable = false;
                        
                        juexinginfo.mPinZhi = (PinZhi)juexinggoodscfg.mQuality;


                        juexinginfo.Icon[0] = juexinggoodscfg.mIconAtlasName;
                    
                        juexinginfo.Icon[1] = juexinggoodscfg.mIconSpriteName;


                        new AnyItemUI(this,item, juexinginfo);


                        bool isEnough = false;

                        // The needed count is parsed with int.Parse each time it is used; an owned
                        // count below it marks the slot as short.
                        if (juexinginfo.mNum < int.Parse(dic[j][1]))
                        {
                            if (IsCanHeCheng(juexinggoodscfg))
                            {
                                CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/add").SetActive(false);
                                CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/Canch").SetActive(true);
                            }
                            else
                            {
                                CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/add").SetActive(true);
                                CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/Canch").SetActive(false);
                            }

                            var ICON = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Icon").GetComponent<UISprite>();


                            // On the short path the count gets red markup from ColorText and a red
                            // label colour as well; the enough path does the same in green.
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Num").GetComponent<UILabel>().text =
                                CommonUtils.ColorText(CommonUtils.NumberChangeKilo(juexinginfo.mNum) + "/ " + CommonUtils.NumberChangeKilo(int.Parse(dic[j][1])), CommonUtils.Color.red);
                            
                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Num").GetComponent<UILabel>().color = Color.red; 

                            BrightGreyIcon(ICON, false);

                            isEnough = false;

                            GoodIsEnougth.Add(isEnough);
                        }
                        else
                        {
                            CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/add").SetActive(false);

                            CommonUtils.GetGameObject(mUI2DBase.GameObject, juexinggoodsitem + "/Canch").SetActive(false);

                            var ICON = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Icon").GetComponent<UISprite>();

                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Num").GetComponent<UILabel>().text =
                                CommonUtils.ColorText(CommonUtils.NumberChangeKilo(juexinginfo.mNum) + "/ " + CommonUtils.NumberChangeKilo(int.Parse(dic[j][1])), CommonUtils.Color.green);

                            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, juexinggoodsitem + "/Num").GetComponent<UILabel>().color = Color.green; 
                            
                            
                            
                            BrightGreyIcon(ICON, true);

                            isEnough = true;

                            GoodIsEnougth.Add(isEnough);
                        }
                    }
                }

                // Checked after a layout is drawn, so a failed limit overrides either layout: the
                // whole GoodsXaingxi area hides and the notice shows the required level coloured
                // by GetLevelColor.
                if (!Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().IsJinJieByPinZhiLimit(jinjiecfg.pinzhixianzhi))
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mEqPinZhiLimitTips).text =
                        string.Format(StrTable.getStr(101297), CommonUtils.GetLevelColor(jinjiecfg.pinzhixianzhi));
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, mEqPinZhiLimitTips).gameObject.SetActive(true);
                    CommonUtils.GetGameObject(mUI2DBase,"GoodsXaingxi").SetActive(false);
                    return;
                }
            }

            
        }
        
        /// <summary>
        /// Returns true only for EPT_EQUIP_PART goods whose mCustomParam1 lists parts that are all
        /// held in enough quantity. Returns false at once for other goods, for a param of exactly
        /// "0", or as soon as any part is short.
        /// </summary>
        private bool IsCanHeCheng(GoodsPropertyCfg cfg)
        {
            if (cfg.mAttribute != PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART || cfg.mCustomParam1 == "0")
            {
                return false;
            }

            List<string[]> needGoods = new List<string[]>();

            // The format is '|'-separated id_count pairs, with "0" entries skipped: "A_2|B_3"
            // needs at least 2 of A and 3 of B.
            string[] idAndCount = cfg.mCustomParam1.Split('|');

            for (int i = 0; i < idAndCount.Length; i++)
            {
                if (idAndCount[i] != "0")
                {
                    string[] info = idAndCount[i].Split('_');
                    
                    int haveCount = CommonUtils.GetGoodsCount(info[0]);
                    
                    if (haveCount < int.Parse(info[1]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles clicks on the material items by the clicked GameObject's name: RewardGoodsItem0
        /// to RewardGoodsItem2 map to Juexinggoodsdic entries 0 to 2, and RewardGoodsItem maps to
        /// the cached jinjie goods. Equip parts open GoodsComposeUI, other goods open HuoQuTuJingUI
        /// with the shortfall, and any other name does nothing.
        /// </summary>
        void ExpBookClick(GameObject go)
        {
            string name = go.transform.name;

            switch (name)
            {
                case "RewardGoodsItem0":

                    GoodsPropertyCfg juexinggoodscfg0 = Singleton<GoodsPropertyCfgMgr>.GetSingleton()
                        .GetPropertyCfg(mNonPersistenLogicMember.Juexinggoodsdic[0][0]);


                    if (juexinggoodscfg0.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GoodsComposeUI>().Open(juexinggoodscfg0);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
                        // The shortfall is the need minus the owned count, floored at 0: needing 5
                        // with 3 owned gives 2, and with 6 owned it gives 0.
                        int needNum0 = CommonUtils.GetGoodsCount(juexinggoodscfg0.mOriginalName) >= int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[0][1])
                            ? 0
                            : int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[0][1]) - CommonUtils.GetGoodsCount(juexinggoodscfg0.mOriginalName);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(juexinggoodscfg0.mOriginalName, needNum0);
                    }

                    break;

                case "RewardGoodsItem1":



                    GoodsPropertyCfg juexinggoodscfg1 = Singleton<GoodsPropertyCfgMgr>.GetSingleton()
                        .GetPropertyCfg(mNonPersistenLogicMember.Juexinggoodsdic[1][0]);


                    if (juexinggoodscfg1.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GoodsComposeUI>().Open(juexinggoodscfg1);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
                        int needNum1 = CommonUtils.GetGoodsCount(juexinggoodscfg1.mOriginalName) >= int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[1][1])
                            ? 0
                            : int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[1][1]) - CommonUtils.GetGoodsCount(juexinggoodscfg1.mOriginalName);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(juexinggoodscfg1.mOriginalName, needNum1);
                    }
                    break;

                case "RewardGoodsItem2":


                    GoodsPropertyCfg juexinggoodscfg2 = Singleton<GoodsPropertyCfgMgr>.GetSingleton()
                        .GetPropertyCfg(mNonPersistenLogicMember.Juexinggoodsdic[2][0]);


                    if (juexinggoodscfg2.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GoodsComposeUI>().Open(juexinggoodscfg2);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
                        int needNum2 = CommonUtils.GetGoodsCount(juexinggoodscfg2.mOriginalName) >= int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[2][1])
                            ? 0
                            : int.Parse(mNonPersistenLogicMember.Juexinggoodsdic[2][1]) - CommonUtils.GetGoodsCount(juexinggoodscfg2.mOriginalName);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(juexinggoodscfg2.mOriginalName, needNum2);
                    }


                    break;

                // The jinjie item shares the leaf name of jinjieitem and uses the jinjieGoodsID
                // and jinjieNeedNum cached by RefreshUI.
                case "RewardGoodsItem":

                    GoodsPropertyCfg Jinjiegoodscfg =
                        Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mNonPersistenLogicMember.jinjieGoodsID);


                    if (Jinjiegoodscfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIP_PART)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<GoodsComposeUI>().Open(Jinjiegoodscfg);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Open(false);
                        
                        // Same floor-at-0 shortfall as the juexing cases, computed from the cached
                        // need.
                        int needNum = CommonUtils.GetGoodsCount(mNonPersistenLogicMember.jinjieGoodsID) >= mNonPersistenLogicMember.jinjieNeedNum
                            ? 0
                            : mNonPersistenLogicMember.jinjieNeedNum - CommonUtils.GetGoodsCount(mNonPersistenLogicMember.jinjieGoodsID);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Refresh(mNonPersistenLogicMember.jinjieGoodsID, needNum);
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks, in order, the cached material flag, the level limit, gold and the pinzhi limit;
        /// each failed check posts a message and returns. Only after all of them pass does the 0.75
        /// s timer decide whether the request is sent.
        /// </summary>
        void SendJinjie(GameObject obj)
        {
            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);

            Equipment eq = kengWei.Equipments[EquipmentIndex - 1];

            KengWeiEquipmentJinJie jinjiecfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)eq.pinzhi);

            // jinjieGoodsEnough reflects the last RefreshUI that took the jinjie layout, not a
            // fresh count.
            if (!jinjieGoodsEnough)
            {
                BoxMsg(StrTable.getStr(100570));
                return;
            }

            if (PlayState.mainPlayer.Attribute.mLevel < jinjiecfg.LevelLimit)
            {
                
                BoxMsg(string.Format (StrTable.getStr(101294), jinjiecfg.LevelLimit));

                return;
            }

            if (PlayState.mainPlayer.Attribute.mCurJinBi < jinjiecfg.needMoney)
            {
                // JinBiLackMsg receives the required amount instead of a BoxMsg text.
                CommonUtils.JinBiLackMsg(jinjiecfg.needMoney);
                return;
            }
            
            if (!Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().IsJinJieByPinZhiLimit(jinjiecfg.pinzhixianzhi))
            {

                BoxMsg(string.Format(StrTable.getStr(101298),CommonUtils.GetLevelColor(jinjiecfg.pinzhixianzhi)));

                return;
            }

            // A click within 0.75 s of the previous send, or of the last Close, returns without
            // any message; a send resets the timer.
            if (issend < 0.75f)
            {
                return;
            }
            else
            {
                // The message carries the kengwei as eFormationJob and the 1-based slot cast
                // straight to EEquipmentType.
                MsgEquipmentIndex msg = new MsgEquipmentIndex();

                msg.kw_index = (eFormationJob)KengweiIndex;

                msg.equipment_index = (EEquipmentType)EquipmentIndex;


                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentJinJie, msg);

                issend = 0f;
            }

        }


        /// <summary>
        /// Checks the juexing level limit, then GoodIsEnougth, then gold against
        /// GetInfo(pinzhi).needMoney, and then sends; unlike SendJinjie it never looks at issend.
        /// </summary>
        void SendJuexing(GameObject obj)
        {
            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);

            if (PlayState.mainPlayer.Attribute.mLevel < Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)kengWei.Equipments[EquipmentIndex - 1].pinzhi).levelLimit)
            {

                BoxMsg(string.Format(StrTable.getStr(101299), Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)kengWei.Equipments[EquipmentIndex - 1].pinzhi).levelLimit));
                
                return;
            }

            bool allGoodsNum = true;


            // An empty GoodIsEnougth, as left when no juexing layout has filled it, passes this
            // loop.
            for (int i = 0; i < GoodIsEnougth.Count; i++)
            {
                if (GoodIsEnougth[i] == false)
                {
                    allGoodsNum = false;
                    break;
                }
            }

            if (allGoodsNum == false)
            {
                BoxMsg(StrTable.getStr(100570));
                
                return;

            }


            if (PlayState.mainPlayer.Attribute.mCurJinBi <
                Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int) kengWei.Equipments[EquipmentIndex - 1].pinzhi).needMoney)
            {
                CommonUtils.JinBiLackMsg(
                    Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton()
                        .GetInfo((int) kengWei.Equipments[EquipmentIndex - 1].pinzhi).needMoney);

                return;
            }

            // Same message shape as jinjie, sent with the juexing message id.
            MsgEquipmentIndex msg = new MsgEquipmentIndex();

            msg.kw_index = (eFormationJob) KengweiIndex;

            msg.equipment_index = (EEquipmentType) EquipmentIndex;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgEquipmentJueXing, msg);
        }
        
        /// <summary>
        /// Closes this panel and also closes KengWeiEquipmentUI.
        /// </summary>
        void CloseClick(GameObject obj)
        {
            Close();

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Close();
        }

        /// <summary>
        /// Animates one level of growth: a step of 1 / jinjieNum over 0.1 s, so jinjieNum 4 adds
        /// 0.25. It runs after the redraw on EN_EAT_JIN_JIE_LEVEL.
        /// </summary>
        void RefreshSlider()
        {
            
            KengWeiInfo kw = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)KengweiIndex);

            Equipment curEquipment = kw.Equipments[EquipmentIndex - 1];


            KengWeiEquipmentJinJie kengWeiCfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)curEquipment.pinzhi);
            
            AutoGrowSlider ss = mNonPersistenLogicMember.mSlider.GetComponent<AutoGrowSlider>();
            
            ss.Reset();
            
            ss.mLastZeroValueInTopNeedReset = false;
            
            // The grow step and the amount added are the same single-level fraction.
            ss.mGrowValue = 1f / kengWeiCfg.jinjieNum;
            
            ss.mGrowTime = 0.1f;
            
            ss.AddValue(1f / kengWeiCfg.jinjieNum);

        }

        /// <summary>
        /// Bright means full white; grey multiplies the sprite's RGB by 0.32 and keeps alpha at 1.
        /// </summary>
        void BrightGreyIcon(UISprite sprite, bool bright)
        {
            if (bright)
            {
                sprite.color = new Color(1, 1, 1, 1);
            }
            else
            {
                sprite.color = new Color(0.32f, 0.32f, 0.32f, 1);
            }
        }
        
        /// <summary>
        /// Posts EN_SHORTPROMPT_SHOW_MSG with the text under the "MSG" parameter instead of drawing
        /// anything in this panel.
        /// </summary>
        void BoxMsg(string msg)
        {
            Event e1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            e1.AddParam("MSG", msg);
            Singleton<EventManager>.GetSingleton().PostEvent(e1);
        }

        /// <summary>
        /// Decides from player state alone whether juexing is possible for the 0-based slot
        /// Eqindex. It fails on missing data, an unmet opening condition 21, an out-of-range slot,
        /// a level below mEquipmentOpenLevel[Eqindex] or the juexing limit, or max pinzhi. Only
        /// pinzhi White or a jin_jie_level of exactly 5 goes on to the material and gold checks.
        /// </summary>
        public static bool IsShowRedPointByJuexing(eFormationJob KengweiIndex, int Eqindex)
        {
            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob(KengweiIndex);

            if (kengWei == null)
            {
                return false;
            }

            if (kengWei.Equipments == null)
            {
                return false;
            }

            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(21);

            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
            {
                return false;
            }

            if (kengWei.Equipments.Length == 0)
            {
                return false;
            }

            // Eqindex is 0-based here, unlike the instance EquipmentIndex, so an index equal to
            // the length is already out of range.
            if (kengWei.Equipments.Length <= Eqindex)
            {
                return false;
            }

            int[] openLevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;

            if (PlayState.mainPlayer.Attribute.mLevel < openLevel[Eqindex])
            {
                return false;
            }

            Equipment eq = kengWei.Equipments[Eqindex];

            if ((int)eq.pinzhi == Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetMaxPinZhi())
            {
                return false;
            }

            if (PlayState.mainPlayer.Attribute.mLevel < Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).levelLimit)
            {
                return false;
            }

            // Passing requires every GetGoods material in full and at least
            // GetInfo(pinzhi).needMoney gold.
            if (eq.pinzhi == PinZhi.White || eq.jin_jie_level == 5)
            {
                Dictionary<int, string[]> dic = new Dictionary<int, string[]>();

                dic = Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetGoods((int)KengweiIndex, (int)eq.pinzhi, eq.type);

                for (int i = 0; i < dic.Count; i++)
                {
                    if (CommonUtils.GetGoodsCount(dic[i][0]) < int.Parse(dic[i][1]))
                    {
                        return false;
                    }
                }

                if (PlayState.mainPlayer.Attribute.mCurJinBi < Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).needMoney)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Shares the kengwei, opening-condition, max-pinzhi and juexing level checks, then
        /// qualifies only when jin_jie_level is 0 or equals jinjieNum and the gold and material
        /// checks pass.
        /// </summary>
        public static bool IsCanJueXingNoMoney(eFormationJob KengweiIndex, int Eqindex)
        {
            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob(KengweiIndex);

            if (kengWei == null)
            {
                return false;
            }

            if (kengWei.Equipments == null)
            {
                return false;
            }

            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(21);

            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
            {
                return false;
            }

            if (kengWei.Equipments.Length == 0)
            {
                return false;
            }

            Equipment eq = kengWei.Equipments[Eqindex];

            if ((int)eq.pinzhi == Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetMaxPinZhi())
            {
                return false;
            }

            if (PlayState.mainPlayer.Attribute.mLevel < Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetInfo((int)eq.pinzhi).levelLimit)
            {
                return false;
            }

            KengWeiEquipmentJinJie jinjiecfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)eq.pinzhi);

            if (eq.jin_jie_level == 0 || eq.jin_jie_level == jinjiecfg.jinjieNum)
            {
                Dictionary<int, string[]> dic = new Dictionary<int, string[]>();

                dic = Singleton<KengWeiEquipmentAwakenMgr>.GetSingleton().GetGoods((int)KengweiIndex, (int)eq.pinzhi, eq.type);

                // The gold compared here is jinjiecfg.needMoney, which is checked before the
                // materials.
                if (PlayState.mainPlayer.Attribute.mCurJinBi < jinjiecfg.needMoney)
                {
                    return false;
                }

                for (int i = 0; i < dic.Count; i++)
                {
                    if (CommonUtils.GetGoodsCount(dic[i][0]) < int.Parse(dic[i][1]))
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides from player state whether a jinjie step is possible for the 0-based slot
        /// Eqindex: it needs a pinzhi that is neither White nor max, a level below jinjieNum, the
        /// player level and pinzhi limit met, and enough goods and gold.
        /// </summary>
        public static bool IsShowPointByJinjie(eFormationJob KengweiIndex, int Eqindex)
        {
            KengWeiInfo kengWei = PlayState.mainPlayer.GetKengWeiInfoByJob(KengweiIndex);

            if (kengWei == null)
            {
                return false;
            }

            if (kengWei.Equipments == null)
            {
                return false;
            }

            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(21);

            if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, true, 0))
            {
                return false;
            }

            if (kengWei.Equipments.Length == 0)
            {
                return false;
            }

            if (kengWei.Equipments.Length <= Eqindex)
            {
                return false;
            }

            int[] openLevel = Singleton<GlobalSetup>.GetSingleton().mEquipmentOpenLevel;

            if (PlayState.mainPlayer.Attribute.mLevel < openLevel[Eqindex])
            {
                return false;
            }

            Equipment eq = kengWei.Equipments[Eqindex];

            if ((int)eq.pinzhi == Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetMaxPinZhi())
            {
                return false;
            }

            KengWeiEquipmentJinJie jinjiecfg = Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetKengWeiEquipmentJinJieInfo((int)eq.pinzhi);

            // White pinzhi is excluded, as are levels at or past jinjieNum, since those take the
            // juexing path in RefreshUI.
            if (eq.pinzhi == PinZhi.White || (int)eq.pinzhi == Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().GetMaxPinZhi() || eq.jin_jie_level >= jinjiecfg.jinjieNum)
            {
                return false;
            }

            if (PlayState.mainPlayer.Attribute.mLevel < jinjiecfg.LevelLimit)
            {
                return false;
            }

            if (!Singleton<KengWeiEquipmentJinJieMgr>.GetSingleton().IsJinJieByPinZhiLimit(jinjiecfg.pinzhixianzhi))
            {
                return false;
            }

            // Both the goods count and the gold must meet the config; either shortfall returns
            // false.
            if (CommonUtils.GetGoodsCount(jinjiecfg.goodsID) >= jinjiecfg.needNum && PlayState.mainPlayer.Attribute.mCurJinBi >= jinjiecfg.needMoney)
            {
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Per-open holder of widget references and cached values: Open fills the widget fields,
        /// and RefreshUI fills the costs, Juexinggoodsdic and the jinjie goods fields.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public UISprite CurEquipment;

            public UILabel CurEquipmentName;

            public UISprite NextCurEquipment;

            public UILabel NextCurEquipmentName;

            public UISlider mSlider;

            public UILabel CursliderValue;

            public UILabel MaxsliderValue;

            public UILabel Attri1text;

            public UILabel Attri1value;

            public UILabel Attri1add;

            public UILabel Attri1tishi;

            public UILabel Attri2text;

            public UILabel Attri2value;

            public UILabel Attri2add;

            public UILabel Attri2tishi;

            public UILabel Attri3text;

            public UILabel Attri3value;

            public UILabel Attri3add;

            public UILabel Attri3tishi;


            public UILabel Attri4text;

            public UILabel Attri4value;

            public UILabel Attri4add;

            public UILabel Attri4tishi;

            public GameObject GoodsXiangxi;
  
            public GameObject JinjieGoodsXingji;
            
            public GameObject JuexingGoodsXingji;
            
            public UILabel JinjieMoney;
            
            public UILabel JuexingMoney;

            public GameObject dikuang;
            
            /// <summary>
            /// Juexing and jinjie costs stored by the last RefreshUI in each layout;
            /// EN_MAINPLAYER_JINBI_UPDATE compares them with the current gold.
            /// </summary>
            public int juexingGold;
            
            public int jinjieGold;

            /// <summary>
            /// Replaced by the dictionary from GetGoods on each juexing redraw; ExpBookClick
            /// indexes it by slot number.
            /// </summary>
            public Dictionary<int, string[]> Juexinggoodsdic = new Dictionary<int, string[]>();

            


            public GameObject jinjieItem;

            /// <summary>
            /// Stays empty until the jinjie layout runs for the first time in this holder.
            /// </summary>
            public string jinjieGoodsID = "";


            public GameObject JuexingMax;

            public GameObject juexingNoMax;


            public UILabel juexinglevel;


            public UILabel jinjielevel;

            public Transform attvalue;


            /// <summary>
            /// Needed jinjie goods count, used by ExpBookClick to compute the shortfall.
            /// </summary>
            public int jinjieNeedNum;






            public void Destory()
            {
                  
            }
        };

        class PersistenLogicMember
        {
            public PersistenLogicMember()
            {
            }
        };
	}
}
