/*
 * Declares two protobuf-net message contracts. CCMsgBuyQuanFuXianGouLiBao carries subID and
 * liBaoIndex. CCMsgBuyQuanFuXianGouLiBao_Ret carries the same two values plus ret. Both keep any
 * fields they do not declare in an extension object, so those fields survive a read-and-write
 * round trip.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgBuyQuanFuXianGouLiBao")]
    public class CCMsgBuyQuanFuXianGouLiBao : IExtensible
    {
        private int _subID;
        private int _liBaoIndex;
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired=false with DefaultValue(0) lets protobuf-net skip the field when it holds 0,
        /// so a reader cannot tell an explicit 0 from an absent field; both read back as 0.
        /// TwosComplement is plain varint encoding: 300 takes two bytes, while -1 takes ten.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="liBaoIndex", DataFormat=DataFormat.TwosComplement)]
        public int liBaoIndex
        {
            get
            {
                return this._liBaoIndex;
            }
            set
            {
                this._liBaoIndex = value;
            }
        }

        /// <summary>
        /// Hands protobuf-net the store for fields whose tags this contract does not declare. The
        /// store is created only when createIfMissing is true, and keeping it lets such fields be
        /// written back out unchanged.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgBuyQuanFuXianGouLiBao_Ret")]
    public class CCMsgBuyQuanFuXianGouLiBao_Ret : IExtensible
    {
        private int _subID;
        private int _ret;
        private int _liBaoIndex;
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="ret", DataFormat=DataFormat.TwosComplement)]
        public int ret
        {
            get
            {
                return this._ret;
            }
            set
            {
                this._ret = value;
            }
        }

        /// <summary>
        /// liBaoIndex is tag 3 here but tag 2 in CCMsgBuyQuanFuXianGouLiBao, so the two contracts
        /// do not share a wire layout even though they share property names.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="liBaoIndex", DataFormat=DataFormat.TwosComplement)]
        public int liBaoIndex
        {
            get
            {
                return this._liBaoIndex;
            }
            set
            {
                this._liBaoIndex = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
