namespace PridaTec
{
    /// <summary>
    /// The seven-day activity has a finished goal of one of its days not taken yet.
    /// </summary>
    public class QiTianLeRedPoint : BaseRedPoint
    {
        public QiTianLeRedPoint()
        {
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);
            mCareEvent.Add(EEventName.SevenDaysActGetReward);
            mCareEvent.Add(EEventName.YYACTSEVENDAYPART);
        }

        public override void ChangeState(EEventName name)
        {
            bool state = false;
            for (int day = 0; day < 7 && !state; day++)
            {
                state = SevenDaysPartyUI.SevenDaysPointForDays(day);
            }
            State = state;
        }
    }
}
