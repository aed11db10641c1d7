/*
 * Declares protobuf-net message contracts that map properties to numbered Protocol Buffers fields,
 * so the serializer can write each object to bytes and rebuild it from incoming bytes. The types
 * nest inside one another: MsgPutOnMoWenList carries lists of MsgPutOnFuWenInfo and
 * MsgMoWenExpInfo, MsgKenWeiFuWenAttr carries MsgFuWenAttr items, and MsgMoWenPosIndex is embedded
 * in both MsgMoWenAttrUpdate and MsgPutOnFuWenInfo. Each class keeps an extension object that
 * holds fields it does not declare, so those fields survive a read followed by a write. The
 * classes share no state and need no call order; protobuf-net fills scalars through the setters
 * and fills lists through their getters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;
using ProtoBuf;

namespace NetProto
{
	[ProtoContract(Name=@"MsgGuideRecords")]
	[Serializable]
  public class MsgGuideRecords : IExtensible
  {
    /// <summary>
    /// The list is readonly and created up front, so the property never returns null. protobuf-net
    /// adds each incoming record to this list through the getter, so no setter is needed. Merging
    /// into an instance that already has records appends to them rather than replacing them.
    /// </summary>
    private readonly List<MsgGuideRecord> _record = new List<MsgGuideRecord>();

    public MsgGuideRecords() {}

    /// <summary>
    /// DataFormat.Default writes each MsgGuideRecord as a length-prefixed embedded message, with
    /// one tag-1 entry per list item.
    /// </summary>
    [ProtoMember(1, Name=@"record", DataFormat = DataFormat.Default)]
    public List<MsgGuideRecord> record
    {
      get { return _record; }
    }
    /// <summary>
    /// Holds fields that arrive with tag numbers this class does not declare. It stays null until
    /// protobuf-net calls with createIfMissing true, so a message with no unknown fields never
    /// allocates it.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

	[ProtoContract(Name=@"MsgMoWenAttrUpdate")]
	[Serializable]
  public class MsgMoWenAttrUpdate : IExtensible
  {
    private MsgMoWenPosIndex _idx;
    private NetProto.MsgMoWenAttrUpdateType _type;
    /// <summary>
    /// Starting at "" matches DefaultValue(""), so an empty string is not written, and a message
    /// without this field reads back as "" rather than null.
    /// </summary>
    private string _str_value = "";

    public MsgMoWenAttrUpdate() {}


        /// <summary>
        /// With IsRequired false and DefaultValue(null), a null idx is left out of the output. A
        /// message without tag 1 leaves idx null, so readers must check it before use.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"idx", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MsgMoWenPosIndex idx
        {
            get { return _idx; }
            set { _idx = value; }
        }

    /// <summary>
    /// TwosComplement sends the enum's number as a plain varint, not its name. Renumbering an enum
    /// member changes what the peer decodes.
    /// </summary>
    [ProtoMember(2, IsRequired=false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(NetProto.MsgMoWenAttrUpdateType.E_MWAT_NONE)]
    public NetProto.MsgMoWenAttrUpdateType type
    {
      get { return _type; }
      set { _type = value; }
    }

    [ProtoMember(3, IsRequired=false, Name=@"str_value", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string str_value
    {
      get { return _str_value; }
      set { _str_value = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

	[ProtoContract(Name=@"CMsgFuWenAttr")]	
	[Serializable]
  public class CMsgFuWenAttr : IExtensible
  {
    private eFormationType _type;
    /// <summary>
    /// Each id is written as its own tag-2 entry, because IsPacked is not set on the member.
    /// </summary>
    private readonly List<int> _fuwenattrid = new List<int>();
    public CMsgFuWenAttr() {}
 
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(eFormationType.FORMATION_TYPE_NORMAL)]
        public eFormationType type
        {
            get { return _type; }
            set { _type = value; }
        }

    [ProtoMember(2, Name=@"fuwenattrid", DataFormat = DataFormat.TwosComplement)]
    public List<int> fuwenattrid
    {
      get { return _fuwenattrid; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

[ProtoContract(Name=@"MsgMoWenExpInfo")]
	[Serializable]
  public class MsgMoWenExpInfo : IExtensible
  {
    private long _mw_type;
    private long _mw_level;
    /// <summary>
    /// The ZigZag fields in this class must be decoded as zigzag (sint64) by the peer. A value of 1
    /// is sent as 2, and a reader expecting a plain varint would see 2.
    /// </summary>
    private long _mw_exp_by_lv;

    public MsgMoWenExpInfo() {}

        /// <summary>
        /// ZigZag keeps small negatives short: -1 encodes as 1 and 1 encodes as 2, one byte each,
        /// while TwosComplement would take ten bytes for -1. A value of 0 matches the default and
        /// is not written.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"mw_type", DataFormat = DataFormat.ZigZag)]
        [DefaultValue((long)0)]
        public long mw_type
        {
            get { return _mw_type; }
            set { _mw_type = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"mw_level", DataFormat = DataFormat.ZigZag)]
        [DefaultValue((long)0)]
        public long mw_level
        {
            get { return _mw_level; }
            set { _mw_level = value; }
        }

        [ProtoMember(3, IsRequired = false, Name = @"mw_exp_by_lv", DataFormat = DataFormat.ZigZag)]
        [DefaultValue((long)0)]
        public long mw_exp_by_lv
        {
            get { return _mw_exp_by_lv; }
            set { _mw_exp_by_lv = value; }
        }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


	[ProtoContract(Name=@"MsgPutOnMoWenList")]
	[Serializable]
  public class MsgPutOnMoWenList : IExtensible
  {
    /// <summary>
    /// Entries are read in wire order and appended. Duplicate entries are kept as they arrive.
    /// </summary>
    private readonly List<MsgPutOnFuWenInfo> _list = new List<MsgPutOnFuWenInfo>();
    private readonly List<MsgMoWenExpInfo> _mw_exp_by_level_list = new List<MsgMoWenExpInfo>();
    private string _dst_mw_name = "";
    private long _rong_lian_times;

    public MsgPutOnMoWenList() {}

        /// <summary>
        /// Tag numbers, not declaration order, identify fields on the wire. Changing a ProtoMember
        /// number breaks compatibility; moving a property does not.
        /// </summary>
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<MsgPutOnFuWenInfo> list
        {
            get { return _list; }
        }

    [ProtoMember(2, Name=@"mw_exp_by_level_list", DataFormat = DataFormat.Default)]
    public List<MsgMoWenExpInfo> mw_exp_by_level_list
    {
      get { return _mw_exp_by_level_list; }
    }

    [ProtoMember(3, IsRequired=false, Name=@"dst_mw_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string dst_mw_name
    {
      get { return _dst_mw_name; }
      set { _dst_mw_name = value; }
    }

    /// <summary>
    /// Zigzag-encoded like the MsgMoWenExpInfo fields, so the peer must treat tag 4 as a signed
    /// zigzag 64-bit field.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = @"rong_lian_times", DataFormat = DataFormat.ZigZag)]
    [DefaultValue((long)0)]
    public long rong_lian_times
    {
        get { return _rong_lian_times; }
        set { _rong_lian_times = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

	[ProtoContract(Name=@"MsgPutOnFuWenInfo")]
	[Serializable]
  public class MsgPutOnFuWenInfo : IExtensible
  {
    private MsgMoWenPosIndex _index;
    private string _mw_ori_name = "";

    public MsgPutOnFuWenInfo() {}

        [ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MsgMoWenPosIndex index
        {
            get { return _index; }
            set { _index = value; }
        }

    [ProtoMember(2, IsRequired=false, Name=@"mw_ori_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string mw_ori_name
    {
      get { return _mw_ori_name; }
      set { _mw_ori_name = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

	[ProtoContract(Name=@"MsgFuWenAttr")]	
	[Serializable]
  public class MsgFuWenAttr : IExtensible
  {
    private EFuWenPos _Pos;
    private int _attrid;

    public MsgFuWenAttr() {}
   

         /// <summary>
         /// A Pos equal to EFWP_NONE is not written. When tag 1 is absent, _Pos keeps its initial
         /// value, the enum member numbered 0, which need not be EFWP_NONE.
         /// </summary>
         [ProtoMember(1, IsRequired = false, Name = @"Pos", DataFormat = DataFormat.TwosComplement)]
         [DefaultValue(EFuWenPos.EFWP_NONE)]
        public EFuWenPos Pos
        {
            get { return _Pos; }
            set { _Pos = value; }
        }
  
    /// <summary>
    /// A value of 0 is never sent, so a reader cannot tell an attrid of 0 from a missing one.
    /// </summary>
    [ProtoMember(2, IsRequired=false, Name=@"attrid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int attrid
    {
      get { return _attrid; }
      set { _attrid = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

	[ProtoContract(Name=@"MsgKenWeiFuWenAttr")]		
	[Serializable]
  public class MsgKenWeiFuWenAttr : IExtensible
  {
    /// <summary>
    /// Declared first but serialized last, because protobuf-net writes fields in tag order and Attr
    /// uses tag 3.
    /// </summary>
    private readonly List<MsgFuWenAttr> _Attr = new List<MsgFuWenAttr>();
    private int _kenweiid;
    private eFormationType _type;
    public MsgKenWeiFuWenAttr() {}
 
  
    [ProtoMember(1, IsRequired = false, Name = @"kenweiid", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int kenweiid
    {
      get { return _kenweiid; }
      set { _kenweiid = value; }
    }

        /// <summary>
        /// When tag 2 is absent, _type stays at the enum's zero value, whatever DefaultValue names.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(eFormationType.FORMATION_TYPE_NORMAL)]
        public eFormationType type
        {
            get { return _type; }
            set { _type = value; }
        }

    [ProtoMember(3, Name=@"Attr", DataFormat = DataFormat.Default)]
    public List<MsgFuWenAttr> Attr
    {
      get { return _Attr; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  	[ProtoContract(Name=@"MsgFuWenPowOpt")]
	[Serializable]
  public class MsgFuWenPowOpt : IExtensible
  {
    private int _opt;
    private string _GoodsName = "";
    private int _GoodsNum;
    public MsgFuWenPowOpt() {}
  
    /// <summary>
    /// A value of 0 for opt, GoodsNum, or an empty GoodsName is omitted from the output and reads
    /// back the same way, since each field starts at that value.
    /// </summary>
    [ProtoMember(1, IsRequired = false, Name = @"opt", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }

    [ProtoMember(2, IsRequired=false, Name=@"GoodsName", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string GoodsName
    {
      get { return _GoodsName; }
      set { _GoodsName = value; }
    }

    [ProtoMember(3, IsRequired=false, Name=@"GoodsNum", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int GoodsNum
    {
      get { return _GoodsNum; }
      set { _GoodsNum = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}	
