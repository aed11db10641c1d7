/*
 * Declares CCMsgRequest3DayChongZhiItem, a protobuf-net contract of three int fields and a
 * repeated field of embedded CMsgGoods messages.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgRequest3DayChongZhiItem")]
    public class CCMsgRequest3DayChongZhiItem : IExtensible
    {
        private int _ID;
        private int _chongZhiRMB;
        private int _jinbiAward;
        /// <summary>
        /// Created once and exposed without a setter, so protobuf-net fills it by calling Add. The
        /// list is never null, and reading into an instance that already holds goods adds to them
        /// rather than replacing them.
        /// </summary>
        private readonly List<CMsgGoods> _goodsAward = new List<CMsgGoods>();
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="ID", DataFormat=DataFormat.TwosComplement)]
        public int ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="chongZhiRMB", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int chongZhiRMB
        {
            get
            {
                return this._chongZhiRMB;
            }
            set
            {
                this._chongZhiRMB = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="jinbiAward", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int jinbiAward
        {
            get
            {
                return this._jinbiAward;
            }
            set
            {
                this._jinbiAward = value;
            }
        }

        /// <summary>
        /// DataFormat.Default on a list of messages writes each element as its own length-delimited
        /// entry under tag 4; an empty list writes nothing, so it reads back the same as an absent
        /// field.
        /// </summary>
        [ProtoMember(4, Name="goodsAward", DataFormat=DataFormat.Default)]
        public List<CMsgGoods> goodsAward
        {
            get
            {
                return this._goodsAward;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
