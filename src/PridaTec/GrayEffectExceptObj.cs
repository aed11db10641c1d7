/*
 * Excludes a model from the gray effect by moving its objects onto the EffectRole layer, which the
 * gray effect's extra camera draws. Each object's previous layer is recorded so clearAddons can
 * put it back. Pooled models move only their listed renderable objects; other objects are moved
 * together with their whole child tree.
 */
using UnityEngine;
using System.Collections.Generic;
namespace PridaTec
{
    public class GrayEffectExceptObj
    {
        GameObject _exceptGameObj;
        /// <summary>
        /// Maps each moved object to its original layer; the key check means a second visit never
        /// records EffectRole as the original layer.
        /// </summary>
        Dictionary<GameObject, int> _exceptObjAddons;
        public GameObject ExceptGameObj { get { return _exceptGameObj; } }
        public GrayEffectExceptObj(GameObject exceptObj)
        {
            _exceptGameObj = exceptObj;
            _exceptObjAddons = new Dictionary<GameObject, int>();
            PreDynamicGameModel pdgm = Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(_exceptGameObj);
            if (pdgm != null)
            {
                foreach (GameObject obj in pdgm.mRenderAbleGameObjects)
                {
                    if (!_exceptObjAddons.ContainsKey(obj))
                    {
                        _exceptObjAddons.Add(obj, obj.layer);
                        obj.layer = LayerMask.NameToLayer("EffectRole");
                    }
                }
            }
            else
            {
                setLayer(_exceptGameObj, LayerMask.NameToLayer("EffectRole"));
            }
        }
        public void setLayer(GameObject go, int layer)
        {
            if (!_exceptObjAddons.ContainsKey(go))
            {
                _exceptObjAddons.Add(go, go.layer);
                go.layer = layer;
                Transform t = go.transform;
                for (int i = 0, imax = t.childCount; i < imax; ++i)
                {
                    var child = t.GetChild(i);
                    setLayer(child.gameObject, layer);
                }
            }
        }

        public void clearAddons()
        {
            foreach (KeyValuePair<GameObject, int> obj in _exceptObjAddons)
            {
                // Objects destroyed after being moved are skipped, and the map is emptied either
                // way.
                if (obj.Key)
                {
                    obj.Key.layer = obj.Value;
                }
            }
            _exceptObjAddons.Clear();
        }
    }
}
