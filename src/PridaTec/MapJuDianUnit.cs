/*
 * Shows judian units as minimap sprites whose fill follows an animation for the blue and red
 * variants. It runs the base update first and stops if that update destroyed the unit.
 */
using UnityEngine;


namespace PridaTec
{
    public class MapJuDianUnit : MapBaseUnit
    {

        public MapJuDianUnit(MapUI parent,GameObject root, GameObject gameObject, MapUnitType unitType) :base(parent,root,gameObject, unitType)
        {
            
        }
        public override void Destory()
        {
            base.Destory();
        }
        public override void Update()
        {
            base.Update();
            if (mDestoryed)
            {
                return;
            }
            if (mUnitType == MapUnitType.judian_bule || mUnitType == MapUnitType.judian_red)
            {
                // Requires the game object's first child to carry an Animator; fill tracks layer
                // 0's normalized time. judian_yellow keeps the full fill set by the pool.
                mSprite.fillAmount = mGameObject.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime;
            }
        }
        

    }
}
