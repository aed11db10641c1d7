/*
 * Groups two repeated lists of MsgAHItem, sells (tag 1) and buys (tag 2), in one protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgAHData")]
  public class MsgAHData : IExtensible
  {
    public MsgAHData() {}
    
    /// <summary>
    /// The list is readonly with a getter only, so decoded items are appended to this instance.
    /// Callers fill it with Add rather than by assignment.
    /// </summary>
    private readonly List<MsgAHItem> _sells = new List<MsgAHItem>();
    [ProtoMember(1, Name=@"sells", DataFormat = DataFormat.Default)]
    public List<MsgAHItem> sells
    {
      get { return _sells; }
    }
  
    private readonly List<MsgAHItem> _buys = new List<MsgAHItem>();
    [ProtoMember(2, Name=@"buys", DataFormat = DataFormat.Default)]
    public List<MsgAHItem> buys
    {
      get { return _buys; }
    }
  
    /// <summary>
    /// Keeps unknown tags so they are written back out.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
