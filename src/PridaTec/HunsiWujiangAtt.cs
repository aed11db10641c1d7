/*
 * Shows a popup of a general's combat attributes for a given slot: Open builds the 2D UI, binds
 * its close button and fills nine value labels through Refesh, and Close tears it all down. Init
 * must run before Open, because Open registers an event on the receiver Init creates. Each label
 * is found by its child path under the UI root, and most values combine a base figure, scaled by a
 * ratio in ten-thousandths, with a flat bonus.
 */
namespace PridaTec
{
    using UnityEngine;

    public class HunsiWujiangAtt : BaseUI
    {
        private string btm = "BG/closeBtn";
        /// <summary>
        /// Paths ending in /value name the UILabels that Refesh writes, so a changed prefab
        /// hierarchy must be matched in these strings.
        /// </summary>
        private string hp = "BG/Hp/value";
        private string hujiachauntou = "BG/hujiachauntou/value";
        private string mUIName = "HunsiWujiangAttri";
        /// <summary>
        /// Static, so it is shared by every instance; Open creates it and Close destroys it and
        /// sets it to null, so it is null whenever no popup is open.
        /// </summary>
        public static HunsiWujiangAtt.NonPersistenLogicMember mNonPersistenLogicMember;
        private string mofachuantou = "BG/mofachuantou/value";
        private HunsiWujiangAtt.PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;
        private string spell = "BG/Spell/value";
        private string spellres = "BG/Spellres/value";

        private void CloseClick(GameObject obj)
        {
            this.Close();
        }

        public override void Close()
        {
            // Closing twice, or before Open, does nothing because of this state check.
            if (this.mState == UIModulesState.open)
            {
                // Events are unregistered before the UI is destroyed, mirroring the registration
                // made in Open.
                this.UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                base.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(base.mUI2DBase);
                base.mUI2DBase = null;
                this.mState = UIModulesState.close;
            }
        }

        public void Open(KengWeiInfo kengwei, WuJiangInfo wujiang)
        {
            // Calling Open while already open is ignored, so new kengwei and wujiang values are
            // not shown until the popup is closed and reopened.
            if (this.mState != UIModulesState.open)
            {
                mNonPersistenLogicMember = new NonPersistenLogicMember();
                base.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(this.mUIName, UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);
                this.mState = UIModulesState.open;
                // Relies on mEventReceiver, which only Init creates.
                this.RegistNonPersistenEvent();
                base.mUI2DBase.Show("");
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.btm).gameObject, 0, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(this.CloseClick) }, null, null, false);
                this.Refesh(kengwei, wujiang);
            }
        }

        public override void Init()
        {
            this.mPersistenLogicMember = new PersistenLogicMember();
            // OnEvent handles every event this receiver registers, including EN_EAT_SUIT while the
            // popup is open.
            this.mEventReceiver = new EventReceiver(new LogicEventHandler(this.OnEvent));
            this.mState = UIModulesState.init;
        }

        private bool OnEvent(Event evt)
        {
            // The event name is read but not acted on, and false is returned for every event.
            evt.GetName();
            return false;
        }

        private void RegistNonPersistenEvent()
        {
            this.mEventReceiver.RegisterEvent(EEventName.EN_EAT_SUIT);
        }

        private void RegistPersistenEvent()
        {
        }

        private void Refesh(KengWeiInfo kengwei, WuJiangInfo wujiang)
        {
            // Only kengwei is checked; when it is null every label keeps whatever text the prefab
            // holds.
            if (kengwei != null)
            {
                // Each stat is (int)(base * (1 + ratio / 10000) + bonus), where base comes from
                // the call with false and bonus from the call with true; for base 1000, ratio 2500
                // and bonus 50 this gives 1000 * 1.25 + 50 = 1300, truncated only after the bonus
                // is added.
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.attack).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateAttackPower(false, wujiang, kengwei, kengwei.mJinJieLevel) * (1f + (WuJiang.CalculateAttackIncRatio(wujiang, kengwei) / 10000f))) + WuJiang.CalculateAttackPower(true, wujiang, kengwei, kengwei.mJinJieLevel))).ToString();
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.spell).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateMagicPower(false, wujiang, kengwei, kengwei.mJinJieLevel) * (1f + (WuJiang.CalculateMagicIncRatio(wujiang, kengwei) / 10000f))) + WuJiang.CalculateMagicPower(true, wujiang, kengwei, kengwei.mJinJieLevel))).ToString();
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.armor).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateDefense(false, wujiang, kengwei, kengwei.mJinJieLevel) * (1f + (WuJiang.CalculateDefenseIncRatio(wujiang, kengwei) / 10000f))) + WuJiang.CalculateDefense(true, wujiang, kengwei, kengwei.mJinJieLevel))).ToString();
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.spellres).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateMagicDefense(false, wujiang, kengwei, kengwei.mJinJieLevel) * (1f + (WuJiang.CalculateMagicDefIncRatio(wujiang, kengwei) / 10000f))) + WuJiang.CalculateMagicDefense(true, wujiang, kengwei, kengwei.mJinJieLevel))).ToString();
                // HP adds its two parts with no ratio, and the second call passes level 1 rather
                // than kengwei.mJinJieLevel.
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.hp).GetComponent<UILabel>().text = ((int) (WuJiang.CalculateHP(wujiang, false, kengwei, kengwei.mJinJieLevel) + WuJiang.CalculateHP(wujiang, true, kengwei, 1))).ToString();
                // Penetration uses the same scale-then-add formula, but its calculations take no
                // level argument.
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.hujiachauntou).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateDefensePenetrate(false, wujiang, kengwei) * (1f + (WuJiang.CalculateDefensePenetrateIncRatio(wujiang, kengwei, false) / 10000f))) + WuJiang.CalculateDefensePenetrate(true, wujiang, kengwei))).ToString();
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.mofachuantou).GetComponent<UILabel>().text = ((int) ((WuJiang.CalculateMagicPenetrate(false, wujiang, kengwei) * (1f + (WuJiang.CalculateMagicPenetrateIncRatio(wujiang, kengwei, false) / 10000f))) + WuJiang.CalculateMagicPenetrate(true, wujiang, kengwei))).ToString();
                // Rates are shown as untruncated percentages: a ratio of 1500 becomes 1500 / 10000
                // * 100 = 15, displayed as 15%.
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.baojilv).GetComponent<UILabel>().text = ((WuJiang.CalculateCritRatio(wujiang, kengwei, false) / 10000f) * 100f).ToString() + "%";
                base.mUI2DBase.GetTransform(base.mUI2DBase.GameObject.transform, this.mianbaolv).GetComponent<UILabel>().text = ((WuJiang.CalculateDeCritRatio(wujiang, kengwei, false) / 10000f) * 100f).ToString() + "%";
            }
        }

        public override void UnInit()
        {
            // Releases persistent hooks and the receiver but not an open popup; only Close
            // destroys the 2D UI.
            this.UnRegistUpdate();
            this.UnRegistPersistenEvent();
            this.mEventReceiver = null;
            this.mState = UIModulesState.unInit;
        }

        private void UnRegistNonPersistenEvent()
        {
            // Mirrors RegistNonPersistenEvent so EN_EAT_SUIT reaches OnEvent only while the popup
            // is open.
            this.mEventReceiver.UnregisterEvent(EEventName.EN_EAT_SUIT);
        }

        private void UnRegistPersistenEvent()
        {
        }

        public override void Update(float deltaTime)
        {
        }

        private string armor = "BG/Armor/value";
        private string attack = "BG/Attack/value";
        private string baojilv = "BG/baojilv/value";
        private string mianbaolv = "BG/mianbaolv/value";
        private bool SuitActive;

        public class NonPersistenLogicMember
        {
            public void Destory()
            {
            }
        }

        private class PersistenLogicMember
        {
        }
    }
}
