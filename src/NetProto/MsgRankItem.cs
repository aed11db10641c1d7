/*
 * Describes one entry of a ranking for protobuf-net. guid, score and rank are required and always
 * written. The other members are optional, and their defaults match their initializers, so empty
 * strings and zeros are omitted and read back unchanged. MsgRankList carries these entries in two
 * repeated lists.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
  [Serializable, ProtoContract(Name=@"MsgRankItem")]
  public class MsgRankItem : IExtensible
  {
    public MsgRankItem() {}
    
    /// <summary>
    /// Required, so a guid of 0 is still serialized.
    /// </summary>
    private uint _guid;
    [ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
    public uint guid
    {
      get { return _guid; }
      set { _guid = value; }
    }
    /// <summary>
    /// A signed int sent as a plain varint, so a negative score costs 10 bytes. It is always
    /// written.
    /// </summary>
    private int _score;
    [ProtoMember(2, IsRequired = true, Name=@"score", DataFormat = DataFormat.TwosComplement)]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    /// <summary>
    /// Required and signed, like score. A rank of 0 still appears on the wire.
    /// </summary>
    private int _rank;
    [ProtoMember(3, IsRequired = true, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// An empty string is omitted, and an absent tag 4 yields "" rather than null.
    /// </summary>
    private string _name = "";
    [ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _union_name = "";
    [ProtoMember(5, IsRequired = false, Name=@"union_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string union_name
    {
      get { return _union_name; }
      set { _union_name = value; }
    }
    /// <summary>
    /// Optional ints like this one are skipped when 0. For example, res_id = 7 becomes key 0x30
    /// then 0x07.
    /// </summary>
    private int _res_id = default(int);
    [ProtoMember(6, IsRequired = false, Name=@"res_id", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int res_id
    {
      get { return _res_id; }
      set { _res_id = value; }
    }
    private string _server_name = "";
    [ProtoMember(7, IsRequired = false, Name=@"server_name", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string server_name
    {
      get { return _server_name; }
      set { _server_name = value; }
    }
    private int _level = default(int);
    [ProtoMember(8, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _tou_xiang_kuang = default(int);
    [ProtoMember(9, IsRequired = false, Name=@"tou_xiang_kuang", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int tou_xiang_kuang
    {
      get { return _tou_xiang_kuang; }
      set { _tou_xiang_kuang = value; }
    }
    private int _WjIndex = default(int);
    [ProtoMember(10, IsRequired = false, Name=@"WjIndex", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int WjIndex
    {
      get { return _WjIndex; }
      set { _WjIndex = value; }
    }
    private int _WjStar = default(int);
    [ProtoMember(11, IsRequired = false, Name=@"WjStar", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int WjStar
    {
      get { return _WjStar; }
      set { _WjStar = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue are both 0.0, so an unset time is omitted.
    /// </summary>
    private double _time = default(double);
    [ProtoMember(12, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(double))]
    public double time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Tags jump from 12 to 20, so 13 through 19 are unused by this class. Any new member must pick
    /// a tag that does not collide with an existing one.
    /// </summary>
    private int _arena_team = default(int);
    [ProtoMember(20, IsRequired = false, Name=@"arena_team", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int arena_team
    {
      get { return _arena_team; }
      set { _arena_team = value; }
    }
    private string _leader = "";
    [ProtoMember(21, IsRequired = false, Name=@"leader", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string leader
    {
      get { return _leader; }
      set { _leader = value; }
    }
    private string _icon = "";
    [ProtoMember(22, IsRequired = false, Name=@"icon", DataFormat = DataFormat.Default)]
    [DefaultValue("")]
    public string icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    /// <summary>
    /// Signed and optional. A count of 0 is not written.
    /// </summary>
    private int _count = default(int);
    [ProtoMember(23, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _vip = default(int);
    [ProtoMember(24, IsRequired = false, Name=@"vip", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int vip
    {
      get { return _vip; }
      set { _vip = value; }
    }
    /// <summary>
    /// A zero is omitted, so a reader cannot tell "no previous rank" from a previous rank of 0.
    /// </summary>
    private int _pre_rank = default(int);
    [ProtoMember(25, IsRequired = false, Name=@"pre_rank", DataFormat = DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int pre_rank
    {
      get { return _pre_rank; }
      set { _pre_rank = value; }
    }
    /// <summary>
    /// Stores unknown tags so a relay or re-serialize keeps them.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
