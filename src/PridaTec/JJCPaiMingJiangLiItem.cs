/*
 * Fills one row of an arena ranking reward list. Refresh picks the rank display from the config
 * entry and builds an AnyItemUI for each reward. A description without '-' is a single rank, shown
 * as a sprite for ranks up to 3 or as digit textures otherwise; a description with '-' is a range
 * whose two ends are drawn as digit textures. The constructor registers EN_RANKLIST_UPDATE and
 * Destory unregisters it.
 */
using System;
using System.Linq;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    internal class JJCPaiMingJiangLiItem : SubBaseUI
    {
        private JJCPaiMingCfg mInfo;
        private EventReceiver mEventReceiver = null;
        private string mNum123 = "Num123";
        private string mNum456 = "Num456";
        private string mNumOther = "NumOther";
        private string mJiangLi = "Reward";

        public JJCPaiMingJiangLiItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_RANKLIST_UPDATE);
        }

        public override void Destory()
        {
            // Unregisters first, then destroys the root at once rather than at frame end, and lets
            // the base finish.
            mEventReceiver.UnregisterEvent(EEventName.EN_RANKLIST_UPDATE);

            UnityEngine.Object.DestroyImmediate(mRoot);

            base.Destory();

        }
        /// <summary>
        /// No event name has a case here; every event returns false.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eEventName = evt.GetName();
            switch (eEventName)
            {
                default:
                    {
                    }
                    break;
            }
            return false;
        }
        public void Refresh(JJCPaiMingCfg info)
        {
            mInfo = info;
            // A '-' marks a rank range; otherwise paiming is a single rank.
            if (!info.miaosu.Contains('-'))
            {
                mRoot.transform.FindChild(mNumOther).gameObject.SetActive(false);
                // Ranks 3 and below use a per-rank sprite from GetJJC123Name, whose first two
                // entries go to SetIcon.
                if (mInfo.paiming <= 3)
                {
                    mRoot.transform.FindChild(mNum123).gameObject.SetActive(true);
                    mRoot.transform.FindChild(mNum456).gameObject.SetActive(false);
                    String[] temp = Singleton<PublicIconPropertyCfg>.GetSingleton().GetJJC123Name(mInfo.paiming);
                    CommonUtils.SetIcon(mRoot.transform.FindChild(mNum123).gameObject.GetComponent<UISprite>(), temp[0], temp[1]);
                }
                else
                {
                    mRoot.transform.FindChild(mNum123).gameObject.SetActive(false);
                    mRoot.transform.FindChild(mNum456).gameObject.SetActive(true);
                    // Digit slots are passed from child 4 down to child 1.
                    CommonUtils.SetTextureNumberNew(mBaseUI, mInfo.paiming, mRoot.transform.FindChild(mNum456 + "/4").gameObject, mRoot.transform.FindChild(mNum456 + "/3").gameObject, mRoot.transform.FindChild(mNum456 + "/2").gameObject, mRoot.transform.FindChild(mNum456 + "/1").gameObject);

                }
            }
            else
            {
                mRoot.transform.FindChild(mNumOther).gameObject.SetActive(true);
                mRoot.transform.FindChild(mNum123).gameObject.SetActive(false);
                mRoot.transform.FindChild(mNum456).gameObject.SetActive(false);
                // "11-20" gives 11 and 20; only the first two parts are read, so text after a
                // second '-' is not used.
                int minpaiming = int.Parse(info.miaosu.Split('-')[0]);
                int maxpaiming = int.Parse(info.miaosu.Split('-')[1]);
                CommonUtils.SetTextureNumberNew(mBaseUI, minpaiming, mRoot.transform.FindChild(mNumOther + "/Num1/4").gameObject, mRoot.transform.FindChild(mNumOther + "/Num1/3").gameObject, mRoot.transform.FindChild(mNumOther + "/Num1/2").gameObject, mRoot.transform.FindChild(mNumOther + "/Num1/1").gameObject);
                CommonUtils.SetTextureNumberNew(mBaseUI, maxpaiming, mRoot.transform.FindChild(mNumOther + "/Num2/4").gameObject, mRoot.transform.FindChild(mNumOther + "/Num2/3").gameObject, mRoot.transform.FindChild(mNumOther + "/Num2/2").gameObject, mRoot.transform.FindChild(mNumOther + "/Num2/1").gameObject);

            }
            

        
            // Reward slots are children of Reward named by index, 0 to Count-1; each is filled and
            // shown, and slots past the count are left as they are.
            for (int i = 0; i < info.jiangli.Count;i++)
            {
                AnyItemInfo tempItem = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                tempItem.FillData(info.jiangli[i].mType, info.jiangli[i].mID, info.jiangli[i].mNum);

                new AnyItemUI(
                    mBaseUI,
                    mRoot.transform.FindChild(mJiangLi + "/" + i).gameObject,
                    tempItem
                    );
                mRoot.transform.FindChild(mJiangLi + "/" + i).gameObject.SetActive(true);
            }

        }
       
    }
}
