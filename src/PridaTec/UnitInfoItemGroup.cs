/*
 * Wraps one unit entry in a result list. The constructor looks up the frame, portrait, output,
 * level, five star and progress widgets under the given object, and the setters fill them. The
 * output child gets a new NumberTextGrowScript, so SetShuChu only sets its target and the label
 * counts up over later fixed updates.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
	public class UnitInfoItemGroup
	{
		GameObject Item;
		UISprite PingJie;
		UISprite TouXiang;
		NumberTextGrowScript ShuChu;
		UILabel DengJi;
		UISprite[] Stars = new UISprite[5];
		AutoGrowSlider Progress;

		public UnitInfoItemGroup(GameObject go)
		{
			Item = go;
            PingJie = Item.transform.FindChild("PingJieKuang").gameObject.GetComponent<UISprite>();
            TouXiang = Item.transform.FindChild("TouXiang").gameObject.GetComponent<UISprite>();
            ShuChu = Item.transform.FindChild("ShuChu").gameObject.AddComponent<NumberTextGrowScript>();
            DengJi = Item.transform.FindChild("DengJi").gameObject.GetComponent<UILabel>();
            Stars[0] = Item.transform.FindChild("Star1").gameObject.GetComponent<UISprite>();
            Stars[1] = Item.transform.FindChild("Star2").gameObject.GetComponent<UISprite>();
            Stars[2] = Item.transform.FindChild("Star3").gameObject.GetComponent<UISprite>();
            Stars[3] = Item.transform.FindChild("Star4").gameObject.GetComponent<UISprite>();
            Stars[4] = Item.transform.FindChild("Star5").gameObject.GetComponent<UISprite>();
            Progress = Item.transform.FindChild("Progress").gameObject.GetComponent<AutoGrowSlider>();
		}

        public void AddTo(GameObject go)
        {
            CommonUtils.AddChild(go, Item);
        }

        public void SetPingJieIcon(string[] icon)
        {
            // Needs at least two elements, which are passed in order to CommonUtils.SetIcon.
            CommonUtils.SetIcon(PingJie, icon[0], icon[1]);
        }

        public void SetTouXiangIcon(string[] icon)
        {
            CommonUtils.SetIcon(TouXiang, icon[0], icon[1]);
        }

        public void SetShuChu(int value)
        {
            ShuChu.value = value;
        }

        public void SetDengJi(int value)
        {
            // For example, 12 shows as lv.12.
            DengJi.text = "lv." + value.ToString();
        }

        public void SetStarValue(int value)
        {
            for (int i = 1; i <= WuJiangUpStarProperty.GetStarViewUpper(); ++i)
            {
                // Slots below the star view count get an updated icon and are shown, and the rest
                // are hidden; with an upper bound of 5 and a count of 3, slots 0 to 2 show and
                // slots 3 and 4 hide.
                if (i - 1 < WuJiangUpStarProperty.GetStarViewCount(value))
                {
                    WuJiangUpStarProperty.UpdateWuJiangStarIcon(value, i, Stars[i - 1].gameObject.GetComponent<UISprite>(), false);
                }
                Stars[i - 1].gameObject.SetActive(i - 1 < WuJiangUpStarProperty.GetStarViewCount(value));
            }
        }

        public void SetProgress(float value)
        {
            Progress.AddValue(value);
        }

        public void ResizeMonsterTouXiang()
        {
            // Gives monster portraits a fixed offset and a 64x64 size.
            TouXiang.gameObject.transform.localPosition = new Vector3(207, -90, 0);
            TouXiang.width = 64;
            TouXiang.height = 64;
        }
	}
}
