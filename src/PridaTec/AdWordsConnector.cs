/*
 * Forwards a conversion report, made of an id and a tag, to a static method of an Android Java
 * class through Unity's Java bridge.
 */
using UnityEngine;

namespace PridaTec
{
    public class AdWordsConnector{
        private const string SDK_JAVA_CLASS = "com.obvatra.sdkconnector.AdWordsConnector";

        public static void ConversionReporter(string id, string tag)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                jc.CallStatic("ConversionReporter", id, tag);
            }
        }
    }
}
