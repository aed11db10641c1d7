/*
 * Declares the protobuf-net contract CCMsgRequestQuanFuXianGouLiBaoInfo_Ret, which pairs two ints
 * with three repeated fields. Nothing in the type ties the lengths of liBaoLeftAmount,
 * goodsOriName and libaoPrices together, so any matching by index depends on the code that fills
 * and reads them.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgRequestQuanFuXianGouLiBaoInfo_Ret")]
    public class CCMsgRequestQuanFuXianGouLiBaoInfo_Ret : IExtensible
    {
        private int _subID;
        private int _playerLeftBuyTimes;
        /// <summary>
        /// The three lists are built once and have no setters; protobuf-net adds decoded elements
        /// to them, so they are never null and start empty.
        /// </summary>
        private readonly List<int> _liBaoLeftAmount = new List<int>();
        private readonly List<string> _goodsOriName = new List<string>();
        private readonly List<int> _libaoPrices = new List<int>();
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

        /// <summary>
        /// Repeated ints are written unpacked here, with each element under its own tag 3 key: a
        /// list of three values costs three keys.
        /// </summary>
        [ProtoMember(3, Name="liBaoLeftAmount", DataFormat=DataFormat.TwosComplement)]
        public List<int> liBaoLeftAmount
        {
            get
            {
                return this._liBaoLeftAmount;
            }
        }

        [ProtoMember(4, Name="goodsOriName", DataFormat=DataFormat.Default)]
        public List<string> goodsOriName
        {
            get
            {
                return this._goodsOriName;
            }
        }

        [ProtoMember(5, Name="libaoPrices", DataFormat=DataFormat.TwosComplement)]
        public List<int> libaoPrices
        {
            get
            {
                return this._libaoPrices;
            }
        }

        /// <summary>
        /// Declared last but numbered 2. protobuf-net writes fields in tag order, so moving this
        /// property in the source leaves the bytes unchanged, while changing its number breaks
        /// compatibility with existing readers.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="playerLeftBuyTimes", DataFormat=DataFormat.TwosComplement)]
        public int playerLeftBuyTimes
        {
            get
            {
                return this._playerLeftBuyTimes;
            }
            set
            {
                this._playerLeftBuyTimes = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
