/*
 * Abstract base carrying a component type tag that XML serialization leaves out.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace PridaTec
{
    public abstract class BaseComponent
    {
        [XmlIgnore]
        public FxComponentType mType;
    }
}
