/*
 * Pairs two integers as a small protobuf-net message: id under tag 1 and groupid under tag 2. Both
 * default to 0, which is never written, and unmapped tags go to the extension store.
 */
namespace NetProto
{
  using global::System;
  using global::System.Collections.Generic;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgOutDoorBaoXiangGroup")]
  public partial class MsgOutDoorBaoXiangGroup : global::ProtoBuf.IExtensible
  {
    public MsgOutDoorBaoXiangGroup() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Independent of id on the wire. A message with only groupid set carries tag 2 alone and
    /// decodes with id 0.
    /// </summary>
    private int _groupid;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int groupid
    {
      get { return _groupid; }
      set { _groupid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
