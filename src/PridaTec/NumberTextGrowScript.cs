/*
 * Counts a label up to value one digit at a time, starting from the lowest digit, and pads the
 * number with leading zeros to the digit count value had at Start.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
	public class NumberTextGrowScript : MonoBehaviour
	{
		public int deltaValue = 10;
		public int value;
		public int currentValue;
		public string prefixStr;
		private UILabel label;
		
		string strDigitalNumLen;
		
		public void Start()
		{
			label = gameObject.GetComponent<UILabel>();
			label.text = prefixStr+Convert.ToString("0");
			strDigitalNumLen = value.ToString().Length.ToString();
		}
		
		public void FixedUpdate()
		{
			if (currentValue >= value)
			{
				return;
			}
			// For example, with value 123 the ones step by 1 up to 3, then the tens step by 10 up
			// to 23, then the hundreds step by 100 up to 123, shown as 001 through 123.
			if (currentValue % deltaValue < value % deltaValue)
            {
				currentValue += deltaValue / 10;
			}
			else
			{
				deltaValue *= 10;
			}
			label.text = prefixStr + currentValue.ToString("D" + strDigitalNumLen);
		}
	
		public void Reset()
		{
			currentValue = 0;
			value = 0;
			deltaValue = 10;
			prefixStr = "";
		}
	}
}
