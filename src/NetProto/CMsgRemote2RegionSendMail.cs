/*
 * Protobuf-net message of thirteen optional scalar fields and two repeated fields, using tags 1 to
 * 15. Tag numbers, not declaration order, fix the wire layout: GoodsList is declared right after
 * Text yet uses tag 9. Scalars still at their default are omitted. The two lists have no setters
 * and are filled in place on decode. CMsgRemote2RegionSendMailByPlayerID uses many of the same
 * property names at different tags, so the two classes cannot read each other's bytes.
 */
namespace NetProto {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgRemote2RegionSendMail")]
  public class CMsgRemote2RegionSendMail : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Parameterless constructor the serializer can use to create instances before filling them.
    /// Field initializers run as part of it, so every string starts as "" and both lists exist
    /// before any field is read.
    /// </summary>
    public CMsgRemote2RegionSendMail() {}
    
    private string _Name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    private string _SenderName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SenderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string SenderName {
      get { return _SenderName; }
      set { _SenderName = value; }
    }
    /// <summary>
    /// Plain strings; nothing here splits, parses or checks IconIDSet or IconIDSetSprite.
    /// </summary>
    private string _IconIDSet = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IconIDSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IconIDSet {
      get { return _IconIDSet; }
      set { _IconIDSet = value; }
    }
    private string _IconIDSetSprite = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IconIDSetSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IconIDSetSprite {
      get { return _IconIDSetSprite; }
      set { _IconIDSetSprite = value; }
    }
    private string _Text = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Text {
      get { return _Text; }
      set { _Text = value; }
    }
    
    /// <summary>
    /// Readonly and created once, so it is never null. Protobuf-net adds decoded elements through
    /// the getter, so merging into an instance that already holds items appends to them rather than
    /// replacing them. Each MsgActGoodsCfg is written as its own length-prefixed tag-9 record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _GoodsList = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();
    [global::ProtoBuf.ProtoMember(9, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> GoodsList {
      get { return _GoodsList; }
    }
      
    private int _RMBItem;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"RMBItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RMBItem {
      get { return _RMBItem; }
      set { _RMBItem = value; }
    }
    private int _RealRMB;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"RealRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RealRMB {
      get { return _RealRMB; }
      set { _RealRMB = value; }
    }
    /// <summary>
    /// false is the default and is omitted, so only true is ever sent. An absent tag 8 decodes as
    /// false.
    /// </summary>
    private bool _RealRMBCheckBill = default(bool);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"RealRMBCheckBill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool RealRMBCheckBill {
      get { return _RealRMBCheckBill; }
      set { _RealRMBCheckBill = value; }
    }
    /// <summary>
    /// ZoneID through Sessionid are varint ints at tags 10 to 14 with default 0, and a 0 in any of
    /// them is never written.
    /// </summary>
    private int _ZoneID;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ZoneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ZoneID {
      get { return _ZoneID; }
      set { _ZoneID = value; }
    }
    private int _ServerID;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID {
      get { return _ServerID; }
      set { _ServerID = value; }
    }
    private int _ClientID;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ClientID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ClientID {
      get { return _ClientID; }
      set { _ClientID = value; }
    }
    private int _ServerType;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerType {
      get { return _ServerType; }
      set { _ServerType = value; }
    }
    private int _Sessionid;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Sessionid {
      get { return _Sessionid; }
      set { _Sessionid = value; }
    }
    
    /// <summary>
    /// Repeated string at tag 15, written as one tag-15 record per entry in list order. An empty
    /// list writes nothing, and duplicate entries are sent as they are.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _Accounts = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(15, Name=@"Accounts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> Accounts {
      get { return _Accounts; }
    }
      /// <summary>
      /// Lazily created unknown-field storage, so tags outside 1 to 15 survive a decode and
      /// re-encode.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
