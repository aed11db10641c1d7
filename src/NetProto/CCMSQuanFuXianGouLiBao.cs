/*
 * Defines an activity message and the entry it repeats. The entry is a wide record of ints and
 * floats. The activity holds the shared base-info at tag 1 and a list of these entries at tag 2.
 * The entry has a name string, four ints at tags 2–4 and 11, three amount-and-time int pairs at
 * tags 5–10, and five floats at tags 12–16. Every scalar is optional and is left out when it holds
 * its default.
 */
namespace NetProto
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSQuanFuXianGouLiBaoActivity")]
  public class CCMSQuanFuXianGouLiBaoActivity : global::ProtoBuf.IExtensible
  {
    public CCMSQuanFuXianGouLiBaoActivity() {}
    
    private CCMsgTimeActivityBaseInfo _baseActivityInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"baseActivityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CCMsgTimeActivityBaseInfo baseActivityInfo
    {
      get { return _baseActivityInfo; }
      set { _baseActivityInfo = value; }
    }
    /// <summary>
    /// Each list element is an entry of up to sixteen fields, written as one nested
    /// length-delimited record under tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CCMSGQuanFuXianGouLiBao> _awardItem = new global::System.Collections.Generic.List<CCMSGQuanFuXianGouLiBao>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CCMSGQuanFuXianGouLiBao> awardItem
    {
      get { return _awardItem; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Entry message: tags 1–11 are varint or string fields, and tags 12–16 are fixed-size floats.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMSGQuanFuXianGouLiBao")]
  public class CCMSGQuanFuXianGouLiBao : global::ProtoBuf.IExtensible
  {
    public CCMSGQuanFuXianGouLiBao() {}

    /// <summary>
    /// Starts as "" so that an absent tag 1 reads back as empty and never as null; "" is also left
    /// out on write.
    /// </summary>
    private string _GoodsOriName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"GoodsOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string GoodsOriName
    {
      get { return _GoodsOriName; }
      set { _GoodsOriName = value; }
    }
    /// <summary>
    /// TwosComplement varint after key byte 0x10 ((2 &lt;&lt; 3) | 0): a value of 50 takes one
    /// byte, 200 takes two, and a negative value takes ten.
    /// </summary>
    private int _NeedRmb;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"NeedRmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NeedRmb
    {
      get { return _NeedRmb; }
      set { _NeedRmb = value; }
    }
    /// <summary>
    /// Varint at tag 3; 0 equals the default and is not sent, so a reader sees 0 whether it was
    /// sent or not.
    /// </summary>
    private int _TotalAmount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"TotalAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int TotalAmount
    {
      get { return _TotalAmount; }
      set { _TotalAmount = value; }
    }
    /// <summary>
    /// Varint at tag 4, following the same omit-on-zero rule as the other ints.
    /// </summary>
    private int _NotSystemReduceAmount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"NotSystemReduceAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int NotSystemReduceAmount
    {
      get { return _NotSystemReduceAmount; }
      set { _NotSystemReduceAmount = value; }
    }
    /// <summary>
    /// The first of three int pairs: tag 5 holds this value and tag 6 the matching time value.
    /// </summary>
    private int _FirstStageReduceAmount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"FirstStageReduceAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int FirstStageReduceAmount
    {
      get { return _FirstStageReduceAmount; }
      set { _FirstStageReduceAmount = value; }
    }
    /// <summary>
    /// Int at tag 6; the three pairs go 5/6, 7/8 and 9/10, so each ReduceAmount tag is followed by
    /// its Time tag.
    /// </summary>
    private int _FirstStageTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"FirstStageTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int FirstStageTime
    {
      get { return _FirstStageTime; }
      set { _FirstStageTime = value; }
    }
    /// <summary>
    /// The second pair's value at tag 7; its time value follows at tag 8.
    /// </summary>
    private int _SecondStageReduceAmount;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"SecondStageReduceAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SecondStageReduceAmount
    {
      get { return _SecondStageReduceAmount; }
      set { _SecondStageReduceAmount = value; }
    }
    private int _SecondStageTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"SecondStageTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int SecondStageTime
    {
      get { return _SecondStageTime; }
      set { _SecondStageTime = value; }
    }
    /// <summary>
    /// The third pair's value at tag 9; its time value follows at tag 10.
    /// </summary>
    private int _ThirdStageReduceAmount;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ThirdStageReduceAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ThirdStageReduceAmount
    {
      get { return _ThirdStageReduceAmount; }
      set { _ThirdStageReduceAmount = value; }
    }
    private int _ThirdStageTime;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"ThirdStageTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ThirdStageTime
    {
      get { return _ThirdStageTime; }
      set { _ThirdStageTime = value; }
    }
    /// <summary>
    /// Varint at tag 11; this tag still fits in a one-byte key, since (11 &lt;&lt; 3) | 0 = 88.
    /// </summary>
    private int _LeftAmount;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"LeftAmount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LeftAmount
    {
      get { return _LeftAmount; }
      set { _LeftAmount = value; }
    }
    /// <summary>
    /// FixedSize writes a float as four bytes with wire type 5; the key for tag 12 is (12 &lt;&lt;
    /// 3) | 5 = 101, which is one byte. 0f equals the default and is skipped.
    /// </summary>
    private float _StartFrameTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"StartFrameTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float StartFrameTime
    {
      get { return _StartFrameTime; }
      set { _StartFrameTime = value; }
    }
    /// <summary>
    /// Fixed 4-byte float at tag 13, so every non-zero value adds five bytes, key included.
    /// </summary>
    private float _LastSystemReduceFrameTime;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"LastSystemReduceFrameTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float LastSystemReduceFrameTime
    {
      get { return _LastSystemReduceFrameTime; }
      set { _LastSystemReduceFrameTime = value; }
    }
    /// <summary>
    /// Fixed 4-byte float at tag 14; the three DeltaTime floats at tags 14–16 match the three stage
    /// pairs in the same order.
    /// </summary>
    private float _FirstStageDeltaTimeSystemReduceOne;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"FirstStageDeltaTimeSystemReduceOne", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float FirstStageDeltaTimeSystemReduceOne
    {
      get { return _FirstStageDeltaTimeSystemReduceOne; }
      set { _FirstStageDeltaTimeSystemReduceOne = value; }
    }
    private float _SecondStageDeltaTimeSystemReduceOne;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"SecondStageDeltaTimeSystemReduceOne", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float SecondStageDeltaTimeSystemReduceOne
    {
      get { return _SecondStageDeltaTimeSystemReduceOne; }
      set { _SecondStageDeltaTimeSystemReduceOne = value; }
    }
    private float _ThirdStageDeltaTimeSystemReduceOne;
    /// <summary>
    /// Tag 16 is the first tag here that needs a two-byte key: (16 &lt;&lt; 3) | 5 = 133, which is
    /// written as the varint 0x85 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"ThirdStageDeltaTimeSystemReduceOne", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float ThirdStageDeltaTimeSystemReduceOne
    {
      get { return _ThirdStageDeltaTimeSystemReduceOne; }
      set { _ThirdStageDeltaTimeSystemReduceOne = value; }
    }

    /// <summary>
    /// Unknown fields of each entry are kept here; it stays null when every tag on the wire is
    /// known.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
