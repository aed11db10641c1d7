/*
 * Wraps a repeated list of CMsgRegionObject entries as a single protobuf message; an empty list
 * encodes to zero bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgAllRegionObjcet")]
    public class  CMsgAllRegionObjcet : IExtensible
    {
        /// <summary>
        /// Getter-only, so decoding appends each incoming element to this list, and callers fill it
        /// with Add rather than assigning a new list.
        /// </summary>
        private readonly List<CMsgRegionObject> _objects = new List<CMsgRegionObject>();
        [ProtoMember(1, Name=@"objects", DataFormat = DataFormat.Default)]
        public List<CMsgRegionObject> objects
        {
            get { return _objects; }
        }

        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
