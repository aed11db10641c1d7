/*
 * Declares CCMsgQuery1stChongZhiAward_Ret, a protobuf-net contract holding a list of
 * CCMsg1stChongZhiItem. Each item has three ints and four repeated fields: oriName, mStart, count
 * and isShining. These are kept as separate lists, not as a list of per-entry messages as
 * CCMsgShiningAwardItem is. The type does not keep the four lists the same length, so pairing
 * their elements by position is left to the code that fills and reads them.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsg1stChongZhiItem")]
    public class CCMsg1stChongZhiItem : IExtensible
    {
        private int _mJE;
        private int _mJinBi;
        private int _mRmb;
        /// <summary>
        /// All four lists are built once with no setters. protobuf-net appends decoded elements to
        /// them, so each is non-null and starts empty.
        /// </summary>
        private readonly List<string> _oriName = new List<string>();
        private readonly List<int> _mStart = new List<int>();
        private readonly List<int> _count = new List<int>();
        private readonly List<bool> _isShining = new List<bool>();
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="mJE", DataFormat=DataFormat.TwosComplement)]
        public int mJE
        {
            get
            {
                return this._mJE;
            }
            set
            {
                this._mJE = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="mJinBi", DataFormat=DataFormat.TwosComplement)]
        public int mJinBi
        {
            get
            {
                return this._mJinBi;
            }
            set
            {
                this._mJinBi = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="mRmb", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int mRmb
        {
            get
            {
                return this._mRmb;
            }
            set
            {
                this._mRmb = value;
            }
        }

        [ProtoMember(4, Name="oriName", DataFormat=DataFormat.Default)]
        public List<string> oriName
        {
            get
            {
                return this._oriName;
            }
        }

        /// <summary>
        /// Unpacked repeated varint: each element is written as its own tag 5 key and value, so
        /// three entries cost three keys.
        /// </summary>
        [ProtoMember(5, Name="mStart", DataFormat=DataFormat.TwosComplement)]
        public List<int> mStart
        {
            get
            {
                return this._mStart;
            }
        }

        [ProtoMember(6, Name="count", DataFormat=DataFormat.TwosComplement)]
        public List<int> count
        {
            get
            {
                return this._count;
            }
        }

        /// <summary>
        /// Each bool is a separate tag 7 entry holding 0 or 1. Unlike a single bool field, false
        /// elements are still written, so the list keeps its length and positions.
        /// </summary>
        [ProtoMember(7, Name="isShining", DataFormat=DataFormat.Default)]
        public List<bool> isShining
        {
            get
            {
                return this._isShining;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgQuery1stChongZhiAward_Ret")]
    public class CCMsgQuery1stChongZhiAward_Ret : IExtensible
    {
        private readonly List<CCMsg1stChongZhiItem> _items = new List<CCMsg1stChongZhiItem>();
        private IExtension extensionObject;

        /// <summary>
        /// Items go out as length-delimited embedded messages under tag 1, in list order.
        /// </summary>
        [ProtoMember(1, Name="items", DataFormat=DataFormat.Default)]
        public List<CCMsg1stChongZhiItem> items
        {
            get
            {
                return this._items;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
