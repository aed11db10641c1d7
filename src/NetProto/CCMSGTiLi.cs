/*
 * Defines an activity message and the award entry that it repeats. The activity wraps the shared
 * base-info at tag 1 and a list of award entries at tag 2. Each entry carries an int type, two
 * strings, an int amount and a name string. Every optional scalar falls back to its DefaultValue
 * when it is absent, so a sparse message still reads into a fully filled object.
 */
namespace NetProto
{
  /// <summary>
  /// The container is read and written the same way as the other activity messages: nullable base
  /// info plus an appended-to list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGTiLiActivity")]
  public class CCMSGTiLiActivity : global::ProtoBuf.IExtensible
  {
    public CCMSGTiLiActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    private readonly global::System.Collections.Generic.List<CCMSGTiLiActivityAward> _awardItem = new global::System.Collections.Generic.List<CCMSGTiLiActivityAward>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGTiLiActivityAward> awardItem
    {
      get { return _awardItem; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGTiLiActivityAward")]
  public class CCMSGTiLiActivityAward : global::ProtoBuf.IExtensible
  {
    public CCMSGTiLiActivityAward() {}
    
    /// <summary>
    /// Varint at tag 1; a type of 0 is never sent, so a reader cannot tell a 0 that was sent from a
    /// field that was left out.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Starts as "" rather than null, so reading code can call string methods safely when tag 2 is
    /// absent; an empty string equals the default and is skipped on write.
    /// </summary>
    private string _timeBegin = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timeBegin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string timeBegin
    {
      get { return _timeBegin; }
      set { _timeBegin = value; }
    }
    /// <summary>
    /// Handled like timeBegin: "" by default, and left out of the output when it is empty.
    /// </summary>
    private string _TimeEnd = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"TimeEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string TimeEnd
    {
      get { return _TimeEnd; }
      set { _TimeEnd = value; }
    }
    /// <summary>
    /// Varint at tag 4 after key byte 0x20 ((4 &lt;&lt; 3) | 0); 0 is the default and is omitted.
    /// </summary>
    private int _awardTiLi;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"awardTiLi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int awardTiLi
    {
      get { return _awardTiLi; }
      set { _awardTiLi = value; }
    }
    /// <summary>
    /// Length-delimited UTF-8 at tag 5; for "", which is the default, no bytes are written.
    /// </summary>
    private string _awardName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"awardName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string awardName
    {
      get { return _awardName; }
      set { _awardName = value; }
    }

    /// <summary>
    /// This store belongs only to this award type.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
