/*
 * Shows a read-only stats panel for one slot. The panel is opened with a slot index, a formation
 * type and an isPeiYang flag. Refesh fetches the slot's KengWeiInfo and the general placed at the
 * same index of that formation. When a general exists and isPeiYang is true, every figure comes
 * from the WuJiang formulas; otherwise every figure comes from the KengWei formulas alone. All
 * nine labels are written once per Open. While the panel is open it registers for EN_EAT_SUIT and
 * unregisters on Close. Init must run before Open, because registration uses the receiver Init
 * creates.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class KengweiAttriUI : BaseUI
    {
        /// <summary>
        /// Prefab name and label paths; each value path ends in a UILabel that Refesh writes.
        /// </summary>
        private string mUIName = "KengweiXiangxiAttri";
        private string attack = "BG/Attack/value";
        private string spell = "BG/Spell/value";
        private string armor = "BG/Armor/value";
        private string spellres = "BG/Spellres/value";
        private string hp = "BG/Hp/value";
        private string hujiachauntou = "BG/hujiachauntou/value";
        private string mofachuantou = "BG/mofachuantou/value";
        private string baojilv = "BG/baojilv/value";
        private string mianbaolv = "BG/mianbaolv/value";
        private string btm = "BG/closeBtn";

        /// <summary>
        /// Static, so every instance shares it; Open replaces it and Close nulls it.
        /// </summary>
        public static NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        public class NonPersistenLogicMember
        {
            public void Destory()
            {

            }
        }

        //常駐邏輯成員
        private class PersistenLogicMember
        {

        }

        //註冊非常駐事件
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_EAT_SUIT);
        }

        //取消註冊非常駐事件
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_EAT_SUIT);
        }

        //註冊常駐事件
        private void RegistPersistenEvent()
        {

        }

        //取消註冊常駐事件
        private void UnRegistPersistenEvent()
        {

        }

        //初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // Open registers events on this receiver, so Init must come first.
            mEventReceiver = new EventReceiver(OnEvent);

            mState = UIModulesState.init;
        }

        //反初始化
        public override void UnInit()
        {
            UnRegistUpdate();

            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        //關閉介面
        public override void Close()
        {
            // A Close while not open does nothing; the listener is removed before the UI object is
            // destroyed.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        bool SuitActive = false;

        //事件受理
        private bool OnEvent(Event evt)
        {
            EEventName eventType = evt.GetName();

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// kengweindex selects both the KengWeiInfo, cast to eFormationJob, and the general's
        /// position in the formation. isPeiYang defaults to false, which forces the slot-only
        /// figures.
        /// </summary>
        public void Open(int kengweindex, eFormationType type, bool isPeiYang = false)
        {
            // Ignored while already open, so the UI and its close binding are never duplicated.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_100000, UI2DBase.IntractiveWhitSceneType.Default);
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            mUI2DBase.Show();

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, btm).gameObject, 0, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(CloseClick) }, null, null, false);

            // Figures are computed once here; Update does nothing, so they stay as written until
            // the next Open.
            Refesh(kengweindex, type, isPeiYang);
        }

        private void Refesh(int kengweindex, eFormationType type, bool isPeiYang)
        {
            KengWeiInfo kengweiInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)kengweindex);
            EmBattleInfo emBattleInfo = PlayState.mainPlayer.GetEmBattle(type);
            // The same kengweindex indexes mEmWuJiang, so it must lie within that array. A null
            // result from the lookup selects the slot-only branch below.
            WuJiangInfo wujiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(emBattleInfo.mEmWuJiang[kengweindex]);
            // The general formulas run only when a general was found and isPeiYang is true; either
            // condition failing gives the slot-only figures.
            if (wujiangInfo == null || !isPeiYang)
            {
                // The five main stats and the two penetration values are truncated toward zero by
                // the int cast.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attack).GetComponent<UILabel>().text = ((int)KengWei.CalculateAttackPower(kengweiInfo, kengweiInfo.mJinJieLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, spell).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicPower(kengweiInfo, kengweiInfo.mJinJieLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, armor).GetComponent<UILabel>().text = ((int)KengWei.CalculateDefense(kengweiInfo, kengweiInfo.mJinJieLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, spellres).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicDefense(kengweiInfo, kengweiInfo.mJinJieLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, hp).GetComponent<UILabel>().text = ((int)KengWei.CalculateHP(kengweiInfo, kengweiInfo.mJinJieLevel, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, hujiachauntou).GetComponent<UILabel>().text = ((int)KengWei.CalculateDefensePenetrateIncRatio(kengweiInfo, false)).ToString();
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mofachuantou).GetComponent<UILabel>().text = ((int)KengWei.CalculateMagicPenetrateIncRatio(kengweiInfo, false)).ToString();
                // The crit ratios are dividing by 10000 and then multiplied by 100 to give a
                // percent, so 5000 shows 50%. With no format string, any fractional part is kept
                // in the text.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, baojilv).GetComponent<UILabel>().text = (KengWei.CalculateCritRatio(kengweiInfo, false) / 10000f * 100).ToString() + "%";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mianbaolv).GetComponent<UILabel>().text = (KengWei.CalculateDeCritRatio(kengweiInfo, false) / 10000f * 100).ToString() + "%";
            }
            else
            {
                // Each main stat is base × (1 + ratio / 10000) + bonus, where the first call
                // passes false and the last passes true, and "F0" rounds to a whole number.
                // Example: base 1000, ratio 2000 and bonus 50 give 1000 × 1.2 + 50 = 1250.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, attack).GetComponent<UILabel>().text = ((WuJiang.CalculateAttackPower(false, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel) * (1 + (WuJiang.CalculateAttackIncRatio(wujiangInfo, kengweiInfo) / 10000.0f)) + WuJiang.CalculateAttackPower(true, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel))).ToString("F0");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, spell).GetComponent<UILabel>().text = ((WuJiang.CalculateMagicPower(false, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel) * (1 + (WuJiang.CalculateMagicIncRatio(wujiangInfo, kengweiInfo) / 10000.0f)) + WuJiang.CalculateMagicPower(true, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel))).ToString("F0");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, armor).GetComponent<UILabel>().text = ((WuJiang.CalculateDefense(false, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel) * (1 + WuJiang.CalculateDefenseIncRatio(wujiangInfo, kengweiInfo) / 10000.0f) + WuJiang.CalculateDefense(true, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel))).ToString("F0");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, spellres).GetComponent<UILabel>().text = ((WuJiang.CalculateMagicDefense(false, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel) * (1 + WuJiang.CalculateMagicDefIncRatio(wujiangInfo, kengweiInfo) / 10000.0f) + WuJiang.CalculateMagicDefense(true, wujiangInfo, kengweiInfo, kengweiInfo.mJinJieLevel))).ToString("F0");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, hp).GetComponent<UILabel>().text = ((WuJiang.CalculateHP(wujiangInfo, false, kengweiInfo, kengweiInfo.mJinJieLevel) * (1 + WuJiang.CalculateHPIncRatio(wujiangInfo, kengweiInfo) / 10000.0f) + WuJiang.CalculateHP(wujiangInfo, true, kengweiInfo, kengweiInfo.mJinJieLevel))).ToString("F0");
                // Here the crit ratios are divided by 100 and rounded with "F0", so 1500 shows
                // 15%. That is the same scale as the slot-only branch, but without fractions.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, baojilv).GetComponent<UILabel>().text = ((WuJiang.CalculateCritRatio(wujiangInfo, kengweiInfo, false) / 100f)).ToString("F0") + "%";
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mianbaolv).GetComponent<UILabel>().text = ((WuJiang.CalculateDeCritRatio(wujiangInfo, kengweiInfo, false) / 100f)).ToString("F0") + "%";
                // The penetration ratio is added to 1 directly, without the / 10000.0f applied to
                // the main-stat ratios above.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, hujiachauntou).GetComponent<UILabel>().text = ((WuJiang.CalculateDefensePenetrate(false, wujiangInfo, kengweiInfo) * (1 + WuJiang.CalculateDefensePenetrateIncRatio(wujiangInfo, kengweiInfo, false)) + WuJiang.CalculateDefensePenetrate(true, wujiangInfo, kengweiInfo))).ToString("F0");
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mofachuantou).GetComponent<UILabel>().text = (WuJiang.CalculateMagicPenetrate(false, wujiangInfo, kengweiInfo) * (1 + WuJiang.CalculateMagicPenetrateIncRatio(wujiangInfo, kengweiInfo, false)) + WuJiang.CalculateMagicPenetrate(true, wujiangInfo, kengweiInfo)).ToString("F0");
            }
        }

        private void CloseClick(GameObject obj)
        {
            // Bound to closeBtn in Open; it only closes this panel.
            Close();
        }
    }
}
