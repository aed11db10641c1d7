/*
 * Keeps at most one component per type key, where the key is the generic argument used at the
 * call, not the component's runtime type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PridaTec
{
    public abstract class Entity
    {
        Dictionary<System.Type, IComponent> mComponents = new Dictionary<System.Type, IComponent>();

        public T GetComponent<T>() where T : IComponent 
        {
            if(mComponents.ContainsKey(typeof(T)))
            {
                return (T)mComponents[typeof(T)];
            }

            return default(T);
        }

        public T AddComponent<T>(T t) where T : IComponent 
        {
            t.entity = this;
            // An existing entry under the same key is replaced. AddComponent<Base>(derived) is
            // therefore found only by GetComponent<Base>.
            mComponents[typeof(T)] = t;
            
            return t;
        }

        public void RemoveCompoent<T>() where T : IComponent
        {
            if(mComponents.ContainsKey(typeof(T)))
            {
                mComponents.Remove(typeof(T));
            }
        }
    }

    public abstract class IComponent
    {
        public Entity entity { get; set; }
    }
}
