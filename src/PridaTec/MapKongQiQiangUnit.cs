/*
 * Shows a kongqiqiang unit whose minimap sprite is turned to match the game object's heading.
 */
using UnityEngine;

namespace PridaTec
{
    public class MapKongQiQiangUnit:MapBaseUnit
    {
        public MapKongQiQiangUnit(MapUI parent, GameObject root, GameObject gameObject, MapUnitType unitType)
            : base(parent, root, gameObject, unitType)
        {
            //设置空气墙的方向
            mSprite.transform.localEulerAngles = new Vector3(0f, 0f, -mGameObject.transform.localEulerAngles.y);
        }
        public override void Destory()
        {
            base.Destory();
        }
        public override void Update()
        {
            base.Update();
            
        }
    }
}
