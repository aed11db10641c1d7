/*
 * Holds five independent int values for MsgContinuousRechargePlayerData as a protobuf-net message
 * under tags 1 to 5. Each is a plain get/set over a backing field, with no range or consistency
 * checks between them. Every field defaults to 0 and is left out of the encoding when it equals 0,
 * so an all-zero instance encodes to an empty payload and decodes back to all zeros.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgContinuousRechargePlayerData")]
    public class MsgContinuousRechargePlayerData : global::ProtoBuf.IExtensible
    {
        public MsgContinuousRechargePlayerData()
        {
        }

        private int _RechangeDayCount;

        /// <summary>
        /// The binary encoding identifies this field only by the number 1. Renaming the property or
        /// the Name string does not affect peers, but changing the number does: an old peer would
        /// drop the value into its extension data or read it into another field.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "RechangeDayCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int RechangeDayCount
        {
            get
            {
                return this._RechangeDayCount;
            }
            set
            {
                this._RechangeDayCount = value;
            }
        }

        private int _GetPrizeCount;

        /// <summary>
        /// Under TwosComplement a non-negative value is a plain varint, so 300 takes two bytes. A
        /// negative value such as -1 is sign-extended to 64 bits and costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "GetPrizeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int GetPrizeCount
        {
            get
            {
                return this._GetPrizeCount;
            }
            set
            {
                this._GetPrizeCount = value;
            }
        }

        private int _GetEndPrize;

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "GetEndPrize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int GetEndPrize
        {
            get
            {
                return this._GetEndPrize;
            }
            set
            {
                this._GetEndPrize = value;
            }
        }

        private int _CurDayChargeZuanShi;

        /// <summary>
        /// As with the other fields, no bound is enforced here; any int, including a negative one,
        /// round-trips unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "CurDayChargeZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int CurDayChargeZuanShi
        {
            get
            {
                return this._CurDayChargeZuanShi;
            }
            set
            {
                this._CurDayChargeZuanShi = value;
            }
        }

        private int _GetPrizeToday;

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "GetPrizeToday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int GetPrizeToday
        {
            get
            {
                return this._GetPrizeToday;
            }
            set
            {
                this._GetPrizeToday = value;
            }
        }
        /// <summary>
        /// This holds wire fields whose tags this class does not declare.
        /// Extensible.GetExtensionObject creates it on demand when createIfMissing is true, so a
        /// message that is decoded and then re-encoded keeps those fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
