using System;
using UnityEngine;

namespace PridaTec{
    [ExecuteInEditMode]
    public class ShowFps : MonoBehaviour{
        
	    float updateInterval = 1.0f;
        GUIText gui;
		/// <summary>
		/// Shared across instances and recalculated only once per sampling window, so readers see
		/// the average over the last second, not per-frame values.
		/// </summary>
		public static float fps;
        double lastInterval;
        int frames = 0;
        float screenH;
        Camera mainCamera;
        string protobuff;
        float protime;
        bool shadow;
        void Start(){
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
            mainCamera = Camera.main;
        }
        /// <summary>
        /// Destroys the GameObject that holds gui, which is skipped when gui is unset.
        /// </summary>
        void OnDisable() { if (gui){DestroyImmediate(gui.gameObject);} }
        void Update(){
            ++frames;
            float radio = (ScreenAdapterSystem.MinScreenRadio-ScreenAdapterSystem.ScreenRadio)*Screen.height*0.8f;
            radio=Math.Max(0,radio);
            float timeNow = Time.realtimeSinceStartup;
            // Example: 55 frames counted over 1.1 seconds gives fps 50, then the count and window
            // start reset.
            if (timeNow > lastInterval + updateInterval) {
                fps = (float)(frames / (timeNow - lastInterval));
                float ms = 1000.0f/Mathf.Max(fps,0.00001f);
                frames = 0;
                lastInterval = timeNow;
            }
        }
        public void setBloom(){
            GetComponent<BloomEffect>().enabled = !GetComponent<BloomEffect>().enabled;
        }
        public void setShadow(){
            // The first call switches to quality level 1 and the next back to level 0, alternating
            // with shadow.
            QualitySettings.SetQualityLevel(shadow==true?0:1 , true);
            shadow = !shadow;
        }
    }
}
