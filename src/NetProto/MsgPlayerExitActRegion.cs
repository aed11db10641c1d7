/*
 * Protobuf message with twelve fields mixing integers, a bool, a nested prize message and four
 * getter-only lists: ints, CMsgUpdateOneUnionTask, CMsgGoods and MsgGradesInfo. Scalars at their
 * defaults are skipped when written. Lists are written element by element and are empty, not null,
 * after decoding a message that lacks them. Because the lists cannot be replaced, a sender fills
 * them with Add before serializing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"MsgPlayerExitActRegion")]
    public class  MsgPlayerExitActRegion : IExtensible
    {
        private int _playerid;
        [ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        /// <summary>
        /// Repeated varints without packing: each id carries its own tag byte 0x10, so ids 4 and 9
        /// encode as 0x10 0x04 0x10 0x09.
        /// </summary>
        private readonly List<int> _PermanentBaoXiangID = new List<int>();
        [ProtoMember(2, Name=@"PermanentBaoXiangID", DataFormat = DataFormat.TwosComplement)]
        public List<int> PermanentBaoXiangID
        {
            get { return _PermanentBaoXiangID; }
        }
  
        /// <summary>
        /// Null unless field 3 is present, so readers must check it before use.
        /// </summary>
        private CCMsgOpenBaoXiang_Ret _BaoXiangPrize = null;
        [ProtoMember(3, IsRequired = false, Name=@"BaoXiangPrize", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret BaoXiangPrize
        {
            get { return _BaoXiangPrize; }
            set { _BaoXiangPrize = value; }
        }

        private int _regionid;
        [ProtoMember(4, IsRequired = false, Name=@"regionid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int regionid
        {
            get { return _regionid; }
            set { _regionid = value; }
        }

        /// <summary>
        /// Each entry is a nested CMsgUpdateOneUnionTask written under tag 0x2A; order is kept, and
        /// decoding appends entries in arrival order.
        /// </summary>
        private readonly List<CMsgUpdateOneUnionTask> _task = new List<CMsgUpdateOneUnionTask>();
        [ProtoMember(5, Name=@"task", DataFormat = DataFormat.Default)]
        public List<CMsgUpdateOneUnionTask> task
        {
            get { return _task; }
        }
  
        private int _regiontype;
        [ProtoMember(6, IsRequired = false, Name=@"regiontype", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int regiontype
        {
            get { return _regiontype; }
            set { _regiontype = value; }
        }

        /// <summary>
        /// costRMB and costRealRMB are separate fields 7 and 8; each is omitted at 0, and a
        /// negative value would take ten value bytes.
        /// </summary>
        private int _costRMB;
        [ProtoMember(7, IsRequired = false, Name=@"costRMB", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int costRMB
        {
            get { return _costRMB; }
            set { _costRMB = value; }
        }

        private int _costRealRMB;
        [ProtoMember(8, IsRequired = false, Name=@"costRealRMB", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int costRealRMB
        {
            get { return _costRealRMB; }
            set { _costRealRMB = value; }
        }

        /// <summary>
        /// Written only when true, so a missing field reads back as false.
        /// </summary>
        private bool _BackMainCity;
        [ProtoMember(9, IsRequired = false, Name=@"BackMainCity", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool BackMainCity
        {
            get { return _BackMainCity; }
            set { _BackMainCity = value; }
        }

        /// <summary>
        /// Each nested CMsgGoods entry is written under tag byte 0x52, that is (10 &lt;&lt; 3) | 2.
        /// </summary>
        private readonly List<CMsgGoods> _delgoods = new List<CMsgGoods>();
        [ProtoMember(10, Name=@"delgoods", DataFormat = DataFormat.Default)]
        public List<CMsgGoods> delgoods
        {
            get { return _delgoods; }
        }

        /// <summary>
        /// Field 11, tag 0x5A, repeats once per MsgGradesInfo entry; an empty list adds no bytes.
        /// </summary>
        private readonly List<MsgGradesInfo> _GradesInfo = new List<MsgGradesInfo>();
        [ProtoMember(11, Name=@"GradesInfo", DataFormat = DataFormat.Default)]
        public List<MsgGradesInfo> GradesInfo
        {
            get { return _GradesInfo; }
        }

        /// <summary>
        /// Field 12 is the highest number here and still fits a one-byte tag, 0x60.
        /// </summary>
        private int _GetJinBiInOutDoor;
        [ProtoMember(12, IsRequired = false, Name=@"GetJinBiInOutDoor", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int GetJinBiInOutDoor
        {
            get { return _GetJinBiInOutDoor; }
            set { _GetJinBiInOutDoor = value; }
        }
        /// <summary>
        /// Keeps fields whose numbers this class does not declare, such as a 13th, so they are
        /// re-emitted when the object is serialized again.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
