/*
 * Bundles three integer amounts with two repeated lists of drop records into one protobuf-net
 * message. The scalars use tags 1 to 3 and are skipped when zero. The lists under tags 4 and 5 are
 * created with the object, filled by appending during deserialization, and written one element per
 * entry.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTeamPrizeInfo")]
  public partial class MsgTeamPrizeInfo : global::ProtoBuf.IExtensible
  {
    public MsgTeamPrizeInfo() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _JinBi;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"JinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int JinBi
    {
      get { return _JinBi; }
      set { _JinBi = value; }
    }
    private int _Exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Exp
    {
      get { return _Exp; }
      set { _Exp = value; }
    }
    /// <summary>
    /// Get-only and never null, so callers add or clear items rather than replace the list. Each
    /// CMsgDropGoods item is written as its own length-prefixed tag 4 entry, in list order.
    /// </summary>
    private readonly List<CMsgDropGoods> _dropGoods = new List<CMsgDropGoods>();
    [global::ProtoBuf.ProtoMember(4, Name=@"dropGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<CMsgDropGoods> dropGoods
    {
      get { return _dropGoods; }
    }
  
    /// <summary>
    /// Same pattern as dropGoods, under tag 5. The two lists are independent, so either may be
    /// empty while the other is not.
    /// </summary>
    private readonly List<CMsgDropRoles> _dropRoles = new List<CMsgDropRoles>();
    [global::ProtoBuf.ProtoMember(5, Name=@"dropRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<CMsgDropRoles> dropRoles
    {
      get { return _dropRoles; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
