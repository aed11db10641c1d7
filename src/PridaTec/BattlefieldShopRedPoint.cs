using NetProto;

namespace PridaTec
{
    /// <summary>
    /// The battlefield shop has refreshed since the player last opened it.
    /// </summary>
    public class BattlefieldShopRedPoint : BaseRedPoint
    {
        public BattlefieldShopRedPoint()
        {
            mCareEvent.Add(EEventName.EN_SHOP_REFRESH_REDPOINT);
        }

        public override void ChangeState(EEventName name)
        {
            bool redPoint = false;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mPersistenLogicMember
                .mRedPointOfShop.TryGetValue(EShopType.EST_BATTLE, out redPoint);
            State = redPoint;
        }
    }
}
