/*
 * One element of CCMsgBuyJinBi_Ret.ret, carrying three integer results (addJinbi, ratio and
 * curtime) as protobuf-net fields 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"CCMsgBuyJinBi_OneRet")]
  public class CCMsgBuyJinBi_OneRet : IExtensible
  {
    /// <summary>
    /// The public parameterless constructor lets protobuf-net create a fresh instance for each
    /// repeated element it decodes.
    /// </summary>
    public CCMsgBuyJinBi_OneRet() {}
    
    private int _addJinbi = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"addJinbi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int addJinbi
    {
      get { return _addJinbi; }
      set { _addJinbi = value; }
    }
    private int _ratio = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"ratio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ratio
    {
      get { return _ratio; }
      set { _ratio = value; }
    }
    /// <summary>
    /// curtime is a 32-bit int, so its value must fit below 2,147,483,647. Zero is never written,
    /// and a reader sees zero again when the field is absent.
    /// </summary>
    private int _curtime = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"curtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
        public int curtime
    {
      get { return _curtime; }
      set { _curtime = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
