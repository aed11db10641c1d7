/*
 * Passes purchase and event tracking calls to static methods of an Android Java class; each call
 * opens its own class handle and disposes of it when the call returns.
 */
using UnityEngine;

namespace PridaTec
{
    public class AppsFlyerConnector {

        private const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.AppsFlyerConnector";

        public static void TrackPurchase(string orderId, string price, string currency)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
                // Price goes across as a string, unparsed, next to the order id and currency.
                jc.CallStatic("TrackPurchase", orderId, price, currency);
            }
        }

        public static void TrackEvent(string evtName) {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS)) {
                jc.CallStatic("TrackEvent", evtName);
            }
        }
    }
}
