/*
 * Protobuf message pairing two integer totals with six lists of integers and a list of
 * CMsgDuoQiPlayer records. Every list is getter-only and created with the object, so a decoder
 * appends incoming values to the existing lists and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgDuoQiResult")]
    public class  CMsgDuoQiResult : IExtensible
    {
        private int _duoqicount0;
        [ProtoMember(1, IsRequired = false, Name=@"duoqicount0", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int duoqicount0
        {
            get { return _duoqicount0; }
            set { _duoqicount0 = value; }
        }

        private int _duoqicount1;
        [ProtoMember(2, IsRequired = false, Name=@"duoqicount1", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int duoqicount1
        {
            get { return _duoqicount1; }
            set { _duoqicount1 = value; }
        }

        /// <summary>
        /// Not marked packed, so each element is written with its own tag: values 3 and 7 encode as
        /// 0x18 0x03 0x18 0x07 rather than as one length-prefixed block.
        /// </summary>
        private readonly List<int> _MaxBeDamagePlayer = new List<int>();
        [ProtoMember(3, Name=@"MaxBeDamagePlayer", DataFormat = DataFormat.TwosComplement)]
        public List<int> MaxBeDamagePlayer
        {
            get { return _MaxBeDamagePlayer; }
        }
  
        /// <summary>
        /// Merging bytes into an instance that already holds values adds to these lists rather than
        /// replacing them, so an instance that is reused needs its lists cleared first.
        /// </summary>
        private readonly List<int> _MaxKDAPlayer = new List<int>();
        [ProtoMember(4, Name=@"MaxKDAPlayer", DataFormat = DataFormat.TwosComplement)]
        public List<int> MaxKDAPlayer
        {
            get { return _MaxKDAPlayer; }
        }
  
        private readonly List<int> _MaxKiller = new List<int>();
        [ProtoMember(5, Name=@"MaxKiller", DataFormat = DataFormat.TwosComplement)]
        public List<int> MaxKiller
        {
            get { return _MaxKiller; }
        }
  
        private readonly List<int> _MinDeadPlayer = new List<int>();
        [ProtoMember(6, Name=@"MinDeadPlayer", DataFormat = DataFormat.TwosComplement)]
        public List<int> MinDeadPlayer
        {
            get { return _MinDeadPlayer; }
        }
  
        private readonly List<int> _MaxHitHelper = new List<int>();
        [ProtoMember(7, Name=@"MaxHitHelper", DataFormat = DataFormat.TwosComplement)]
        public List<int> MaxHitHelper
        {
            get { return _MaxHitHelper; }
        }
  
        private readonly List<int> _MaxQiZiPlayer = new List<int>();
        [ProtoMember(8, Name=@"MaxQiZiPlayer", DataFormat = DataFormat.TwosComplement)]
        public List<int> MaxQiZiPlayer
        {
            get { return _MaxQiZiPlayer; }
        }
  
        /// <summary>
        /// Each CMsgDuoQiPlayer is written as a length-prefixed nested message under tag 0x4A; a
        /// player whose members are all default is still sent as a zero-length entry, so the list
        /// count survives.
        /// </summary>
        private readonly List<CMsgDuoQiPlayer> _playerinfo = new List<CMsgDuoQiPlayer>();
        [ProtoMember(9, Name=@"playerinfo", DataFormat = DataFormat.Default)]
        public List<CMsgDuoQiPlayer> playerinfo
        {
            get { return _playerinfo; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
