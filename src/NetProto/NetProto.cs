/*
 * Defines protobuf-net message contracts for login requests and replies, player counts, log
 * commands, batched log inserts, server-type requests, server descriptions, and GM commands with
 * their replies. Each message is a class whose properties are bound to wire fields by their
 * ProtoMember tag numbers, so both ends must agree on the tag, not the property name. Every field
 * is optional. Strings start as "", ints as 0, bools as false and the one byte array as null, and
 * a value equal to its DefaultValue is left off the wire. Each class also keeps an extension
 * object, so fields it has no property for survive a read and a re-write.
 */
namespace NetProto
{
    
  /// <summary>
  /// Login request with two string fields, LoginName at tag 1 and PassWord at tag 2. A string is
  /// written as a key byte, a varint length and its UTF-8 bytes, so LoginName "abc" becomes 0A 03
  /// 61 62 63. An empty LoginName writes nothing because it equals the DefaultValue.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRemoteLogin")]
  public class CMsgRemoteLogin : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net creates the object through this parameterless constructor when reading, so the
    /// field initializers below supply the value of any field missing from the input.
    /// </summary>
    public CMsgRemoteLogin() {}
    
    /// <summary>
    /// Starts as "" rather than null, matching the DefaultValue below, so a received message
    /// without tag 1 leaves LoginName as "".
    /// </summary>
    private string _LoginName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LoginName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string LoginName
    {
      get { return _LoginName; }
      set { _LoginName = value; }
    }
    private string _PassWord = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PassWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string PassWord
    {
      get { return _PassWord; }
      set { _PassWord = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags match no property here. protobuf-net reaches it
    /// only through the explicit GetExtensionObject below, which creates it on first need when
    /// createIfMissing is true and otherwise may hand back null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Reply to a login, carrying an int LoginRet at tag 1 and LoginName at tag 2. LoginName sits
    /// at a different tag than in CMsgRemoteLogin, so copying between the two must go by property,
    /// not by tag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRemoteLoginRet")]
  public class CMsgRemoteLoginRet : global::ProtoBuf.IExtensible
  {
    public CMsgRemoteLoginRet() {}
    
    private int _LoginRet = default(int);
    /// <summary>
    /// TwosComplement writes the int as a plain varint, so 5 becomes 08 05. A negative value such
    /// as -1 is sign-extended to 64 bits and takes ten bytes after the key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"LoginRet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int LoginRet
    {
      get { return _LoginRet; }
      set { _LoginRet = value; }
    }
    private string _LoginName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"LoginName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string LoginName
    {
      get { return _LoginName; }
      set { _LoginName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Three int fields, PlayerNum, PlayerMaxNum and ServerID, at tags 1 to 3. With PlayerNum 300
    /// and the others 0, only tag 1 is written, as 08 AC 02: the low seven bits of 300 are 0x2C,
    /// which gains the continue bit to become AC, and the remaining bits give 02.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRsPlayerNum")]
  public class CMsgRsPlayerNum : global::ProtoBuf.IExtensible
  {
    public CMsgRsPlayerNum() {}
    
    private int _PlayerNum = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"PlayerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerNum
    {
      get { return _PlayerNum; }
      set { _PlayerNum = value; }
    }
    private int _PlayerMaxNum = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"PlayerMaxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int PlayerMaxNum
    {
      get { return _PlayerMaxNum; }
      set { _PlayerMaxNum = value; }
    }
    private int _ServerID = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Carries one raw byte array at tag 1, written as key 0A, a varint length and the bytes
    /// unchanged, with no text encoding applied.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgLogCmd")]
  public class CMsgLogCmd : global::ProtoBuf.IExtensible
  {
    public CMsgLogCmd() {}
    
    /// <summary>
    /// Unlike the string fields elsewhere, this starts as null, so a message read without tag 1
    /// leaves cmd null and a reader must check it before using its length.
    /// </summary>
    private byte[] _cmd = default(byte[]);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public byte[] cmd
    {
      get { return _cmd; }
      set { _cmd = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Pairs an int cmdtype at tag 1 with a string cmd at tag 2. Its cmd is text at a different tag
    /// from the byte array cmd of CMsgLogCmd, so the two messages are not interchangeable on the
    /// wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgLogCmdText")]
  public class CMsgLogCmdText : global::ProtoBuf.IExtensible
  {
    public CMsgLogCmdText() {}
    
    private int _cmdtype = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmdtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cmdtype
    {
      get { return _cmdtype; }
      set { _cmdtype = value; }
    }
    private string _cmd = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cmd
    {
      get { return _cmd; }
      set { _cmd = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Three strings, table, col_desc and val, at tags 1 to 3, passed through as opaque text;
    /// nothing in this class checks or splits their contents.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBatInsertLog")]
  public class MsgBatInsertLog : global::ProtoBuf.IExtensible
  {
    public MsgBatInsertLog() {}
    
    private string _table = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"table", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string table
    {
      get { return _table; }
      set { _table = value; }
    }
    private string _col_desc = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"col_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string col_desc
    {
      get { return _col_desc; }
      set { _col_desc = value; }
    }
    private string _val = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"val", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string val
    {
      get { return _val; }
      set { _val = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Single int ServerType at tag 1. A request with ServerType 0 serializes to zero bytes, so the
    /// receiver cannot tell 0 from an unset field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRequestServerType")]
  public class CMsgRequestServerType : global::ProtoBuf.IExtensible
  {
    public CMsgRequestServerType() {}
    
    private int _ServerType = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerType
    {
      get { return _ServerType; }
      set { _ServerType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Eleven fields at tags 1 to 11 in declaration order: client, zone and server numbers, a type,
    /// an address pair, a path, free text, a session number, a process number and a flag. All tags
    /// stay below 16, so each key fits in one byte; a field added at tag 16 or above would need a
    /// two-byte key.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgServerData")]
  public class CMsgServerData : global::ProtoBuf.IExtensible
  {
    public CMsgServerData() {}
    
    private int _RemoteClientID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"RemoteClientID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int RemoteClientID
    {
      get { return _RemoteClientID; }
      set { _RemoteClientID = value; }
    }
    private int _Zone = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Zone
    {
      get { return _Zone; }
      set { _Zone = value; }
    }
    private int _ServerID = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// IP is kept as text and Port as a separate int; nothing here checks either for a valid value.
    /// </summary>
    private string _IP = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"IP", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string IP
    {
      get { return _IP; }
      set { _IP = value; }
    }
    private int _Port = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Port
    {
      get { return _Port; }
      set { _Port = value; }
    }
    private string _ExePath = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ExePath", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ExePath
    {
      get { return _ExePath; }
      set { _ExePath = value; }
    }
    private string _strInfo = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"strInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strInfo
    {
      get { return _strInfo; }
      set { _strInfo = value; }
    }
    /// <summary>
    /// Sessionid is tag 9 here but tag 2 in CMsgGmCmdToServer and tag 1 in CMsgGmCmdRet, so code
    /// that forwards it must copy the property rather than reuse raw bytes.
    /// </summary>
    private int _Sessionid = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Sessionid
    {
      get { return _Sessionid; }
      set { _Sessionid = value; }
    }
    private int _processID = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"processID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int processID
    {
      get { return _processID; }
      set { _processID = value; }
    }
    /// <summary>
    /// Bools go on the wire as a varint 0 or 1. True at tag 11 writes 58 01, and false writes
    /// nothing because it equals the DefaultValue.
    /// </summary>
    private bool _YYActLoad = default(bool);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"YYActLoad", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool YYActLoad
    {
      get { return _YYActLoad; }
      set { _YYActLoad = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Carries a string strInfo at tag 1 and an int Sessionid at tag 2, the reverse of
    /// CMsgGmCmdRet, where Sessionid is tag 1 and strInfo is tag 2.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGmCmdToServer")]
  public class CMsgGmCmdToServer : global::ProtoBuf.IExtensible
  {
    public CMsgGmCmdToServer() {}
    
    private string _strInfo = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"strInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strInfo
    {
      get { return _strInfo; }
      set { _strInfo = value; }
    }
    private int _Sessionid = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Sessionid
    {
      get { return _Sessionid; }
      set { _Sessionid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Six fields: ZoneID, ServerID, ClientID, CmdType and ServerType as ints at tags 1 to 5, and
    /// strInfo as a string at tag 6. Its ServerID is tag 2, while CMsgRsPlayerNum and
    /// CMsgServerData put ServerID at tag 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGmCmd")]
  public class CMsgGmCmd : global::ProtoBuf.IExtensible
  {
    public CMsgGmCmd() {}
    
    private int _ZoneID = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ZoneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ZoneID
    {
      get { return _ZoneID; }
      set { _ZoneID = value; }
    }
    private int _ServerID = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerID
    {
      get { return _ServerID; }
      set { _ServerID = value; }
    }
    private int _ClientID = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ClientID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ClientID
    {
      get { return _ClientID; }
      set { _ClientID = value; }
    }
    private int _CmdType = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"CmdType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int CmdType
    {
      get { return _CmdType; }
      set { _CmdType = value; }
    }
    private int _ServerType = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ServerType
    {
      get { return _ServerType; }
      set { _ServerType = value; }
    }
    private string _strInfo = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"strInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strInfo
    {
      get { return _strInfo; }
      set { _strInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
    /// <summary>
    /// Reply carrying Sessionid, strInfo, ExInfo and ExInt at tags 1 to 4, then areaid, serverid
    /// and servertype at tags 5 to 7. The lowercase serverid and servertype are separate from
    /// ServerID and ServerType in other messages; only the tag matters on the wire, so the case
    /// difference has no effect there.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGmCmdRet")]
  public class CMsgGmCmdRet : global::ProtoBuf.IExtensible
  {
    public CMsgGmCmdRet() {}
    
    private int _Sessionid = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int Sessionid
    {
      get { return _Sessionid; }
      set { _Sessionid = value; }
    }
    private string _strInfo = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"strInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string strInfo
    {
      get { return _strInfo; }
      set { _strInfo = value; }
    }
    private string _ExInfo = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ExInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ExInfo
    {
      get { return _ExInfo; }
      set { _ExInfo = value; }
    }
    /// <summary>
    /// ExInt 0 and ExInfo "" are both omitted when written, so a reader sees the same values
    /// whether they were sent as 0 and "" or not sent at all.
    /// </summary>
    private int _ExInt = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ExInt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ExInt
    {
      get { return _ExInt; }
      set { _ExInt = value; }
    }
    private int _areaid = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"areaid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int areaid
    {
      get { return _areaid; }
      set { _areaid = value; }
    }
    private int _serverid = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverid
    {
      get { return _serverid; }
      set { _serverid = value; }
    }
    private int _servertype = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"servertype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int servertype
    {
      get { return _servertype; }
      set { _servertype = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
