/*
 * Maps gameplay milestones to analytics reports and decides which of the Firebase, AppsFlyer,
 * Facebook and AdWords connectors receives each event. Every method is static and keeps no state.
 * The level, stage and ID filters inside each method decide what fires, so one milestone can reach
 * some services and not others. Because the filtering happens here, a caller can pass every
 * level-up or cleared stage and only the listed values produce reports.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class GameStatistics
    {
        /// <summary>
        /// Sends the role-creation milestone to three services; Facebook receives it under a
        /// different event name.
        /// </summary>
        public static void CreateRoleEvent()
        {
            //firebase
            FirebaseConnector.LogCustomEvent("RoleCreationComplete");

            //af
            AppsFlyerConnector.TrackEvent("RoleCreationComplete");

            //facebook
            FacebookConnector.Instance.LogEvent("nicknameok");
        }

        public static void RoleLevelUp(int level)
        {
            // Opening condition 9 carries a required level, and the event fires only when the new
            // level equals it; a condition at level 1 is never reported.
            OpeningCondition opCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(9);
            if(opCondition != null && opCondition.levelCondition == level && level != 1)
            {
                FirebaseConnector.LogCustomEvent("DimondSysOpen");
            }

            opCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(20);
            if(opCondition != null && opCondition.levelCondition == level && level != 1)
            {
                FirebaseConnector.LogCustomEvent("EquienmentStarSysOpen");
            }

            // Firebase level-up events carry the main player's GUID as a string and fire only at
            // these listed levels.
            if(level == 7 || level == 8 || level == 14 || level == 18 || level == 28 || level == 35 || level == 45 || level == 55 || level == 65)
            {
                FirebaseConnector.LogLevelUpEvent(Convert.ToString(PlayState.mainPlayer.Attribute.mGuid), level);
            }

            //只计算LV.6、LV.14、LV.18和LV.28.
            if(level == 6 || level == 14 || level == 18 || level == 28)
            {
                AppsFlyerConnector.TrackEvent(string.Format("LV.{0}", level));
            }

            //facebook
            if(level == 6 || level == 14)
            {
                FacebookConnector.Instance.LogEvent(string.Format("LV.{0}", level));
            }

            // Level 14 is the only level that reaches all four services: Firebase, AppsFlyer,
            // Facebook and AdWords.
            if(level == 14)
            {
                AdWordsConnector.ConversionReporter("YOUR_CONVERSION_LABEL_LV14", "0.00");
            }
        }

        public static void GainWuJiang(uint id)
        {
            // Only id 7 is reported; any other id sends nothing.
            if(id == 7)
            {
                AppsFlyerConnector.TrackEvent("heroVia");
                FacebookConnector.Instance.LogEvent("heroVia");
            }
        }

        public static void InitialPayment()
        {
            AppsFlyerConnector.TrackEvent("purchase");
            FacebookConnector.Instance.LogEvent("purchase");
        }

        /// <summary>
        /// Each VIP tier reaches a different set of services: tier 3 reaches all four, tier 6 all
        /// but AdWords, tier 10 only Firebase and AppsFlyer. Any other level reports nothing.
        /// </summary>
        public static void VipLevelUp(int level)
        {
            if(level == 3)
            {
                FirebaseConnector.LogCustomEvent("VIP3");
                AppsFlyerConnector.TrackEvent("VIP3");
                FacebookConnector.Instance.LogEvent("VIP3");

                AdWordsConnector.ConversionReporter("YOUR_CONVERSION_LABEL_VIP3", "0.00");
            }
            else if(level == 6)
            {
                FirebaseConnector.LogCustomEvent("VIP6");
                AppsFlyerConnector.TrackEvent("VIP6");
                FacebookConnector.Instance.LogEvent("VIP6");
            }
            else if(level == 10)
            {
                FirebaseConnector.LogCustomEvent("VIP10");
                AppsFlyerConnector.TrackEvent("VIP10");
            }
        }

        public static void ThroughLevel(int level)
        {
            // Values below 1000 report nothing.
            if(level >= 1000)
            {
                // The value is split into its thousands part and its remainder: 2005 gives big 2
                // and little 5, which is reported as "2-5".
                int big = level / 1000;
                int little = level % 1000;
                //2-1、2-5、3-1、3-5、4-1、4-5
                if((big == 2 && little == 1) || (big == 2 && little == 5) ||
                   (big == 3 && little == 1) || (big == 3 && little == 5) ||
                   (big == 4 && little == 1) || (big == 4 && little == 5))
                {
                    FirebaseConnector.LogCustomEvent(string.Format("{0}-{1}", big, little));
                }

                //1-3、2-2、2-1、2-5、3-1、3-5、4-1
                if(big == 1 && little == 3)
                {
                    // Stages 1-3 and 2-2 use fixed event names. Because they come first in the
                    // else-if chain, they skip the "big-little" AppsFlyer form below.
                    AppsFlyerConnector.TrackEvent(string.Format("chpt1PK3"));
                    FacebookConnector.Instance.LogEvent(string.Format("chpt1PK3"));
                }
                else if(big == 2 && little == 2)
                {
                    AppsFlyerConnector.TrackEvent(string.Format("chpt2PK2"));
                    FacebookConnector.Instance.LogEvent(string.Format("chpt2PK2"));
                }
                else if((big == 2 && little == 1) || (big == 2 && little == 5) ||
                        (big == 3 && little == 1) || (big == 3 && little == 5) ||
                        (big == 4 && little == 1))
                {
                    // Stage 4-5 reaches only Firebase, while 4-1 reaches Firebase and AppsFlyer
                    // but not Facebook.
                    AppsFlyerConnector.TrackEvent(string.Format("{0}-{1}", big, little));
                }

                //2-1、2-5、3-1
                if((big == 2 && little == 1) || (big == 2 && little == 5) ||
                        (big == 3 && little == 1))
                {
                    // Facebook gets the "big-little" name only for 2-1, 2-5 and 3-1, in addition
                    // to the AppsFlyer event above.
                    FacebookConnector.Instance.LogEvent(string.Format("{0}-{1}", big, little));
                }
            }
        }

    }//end class
}
