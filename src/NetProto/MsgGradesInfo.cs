/*
 * Protobuf message of three optional integers, written as varints under fields 1 to 3 and listed
 * in MsgPlayerExitActRegion.GradesInfo.
 */
using System;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"MsgGradesInfo")]
    public class  MsgGradesInfo : IExtensible
    {
        private int _WjIndex;
        [ProtoMember(1, IsRequired = false, Name=@"WjIndex", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int WjIndex
        {
            get { return _WjIndex; }
            set { _WjIndex = value; }
        }

        /// <summary>
        /// A KillCount of 2 with a DeadCount of 0 encodes as 0x10 0x02 only; the zero count is left
        /// out and reads back as 0.
        /// </summary>
        private int _KillCount;
        [ProtoMember(2, IsRequired = false, Name=@"KillCount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int KillCount
        {
            get { return _KillCount; }
            set { _KillCount = value; }
        }

        private int _DeadCount;
        [ProtoMember(3, IsRequired = false, Name=@"DeadCount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int DeadCount
        {
            get { return _DeadCount; }
            set { _DeadCount = value; }
        }
        /// <summary>
        /// Stores unknown fields across a decode and re-encode.
        /// </summary>
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
