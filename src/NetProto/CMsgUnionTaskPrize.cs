/*
 * Protobuf message with an integer taskid, a nested CCMsgOpenBaoXiang_Ret under Prize and a bool
 * getprize, each optional and skipped at its default.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CMsgUnionTaskPrize")]
    public class  CMsgUnionTaskPrize : IExtensible
    {
        private int _taskid;
        [ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        /// <summary>
        /// Null by default and after decoding a message without field 2, so code reading Prize must
        /// handle null.
        /// </summary>
        private CCMsgOpenBaoXiang_Ret _Prize = null;
        [ProtoMember(2, IsRequired = false, Name=@"Prize", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret Prize
        {
            get { return _Prize; }
            set { _Prize = value; }
        }

        /// <summary>
        /// Only true is written, as tag 0x18 followed by 0x01; absent or false both read back as
        /// false.
        /// </summary>
        private bool _getprize;
        [ProtoMember(3, IsRequired = false, Name=@"getprize", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool getprize
        {
            get { return _getprize; }
            set { _getprize = value; }
        }
        /// <summary>
        /// Keeps unknown fields so they are written back out when the object is encoded again.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
