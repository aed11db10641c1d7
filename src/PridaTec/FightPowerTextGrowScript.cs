/*
 * Counts the number in the UILabel on this object from currentValue toward value, settling digits
 * from the lowest up. Start shows the starting number and records value's digit count, and each
 * FixedUpdate moves one step once 0.05 unscaled seconds have passed.
 */
using UnityEngine;

namespace PridaTec
{
    public class FightPowerTextGrowScript : MonoBehaviour
    {
        public int value; //最终战力值

        public int currentValue;
        private string strDigitalNumLen;
        private int deltaValue = 10;
        private float timeInterval = 0.05f;

        private UILabel label;
        private float timeDelta;

        public void Start()
        {
            deltaValue = 10;

            label = gameObject.GetComponent<UILabel>();
            label.text = currentValue.ToString();
            // The digit count of value becomes the zero-padding width, so value 350 gives "3" and
            // draws 7 as "007".
            strDigitalNumLen = value.ToString().Length.ToString();
            
            timeInterval = 0.05f;
            timeDelta = 0.0f;
        }

        public void FixedUpdate()
        {
            if (currentValue == value)
            {
                return;
            }

            timeDelta += Time.unscaledDeltaTime;
            
            //时间累加, 到达指定时间值 , 数值根据当前数据的个位数进行相关的运算
            if (timeDelta < timeInterval)
            {
                return;
            }

            //正向
            if((currentValue % deltaValue) < (value % deltaValue))
            {   
                currentValue += deltaValue/10;
            }
            else if((currentValue % deltaValue) > (value % deltaValue))
            {
                currentValue -= deltaValue/10;
            }
            else
            {
                deltaValue *= 10;
            }

            timeDelta = 0.0f;
            label.text = currentValue.ToString("D" + strDigitalNumLen);
        }
    }
}
