/*
 * Defines a protobuf-net message with three optional fields: a command string (tag 1), a signed
 * result code (tag 2) and a sequence number (tag 3), plus storage for fields the class does not
 * declare.
 */
namespace ResponseMsgProto {
	
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResponseMsg")]
  public class ResponseMsg : global::ProtoBuf.IExtensible
  {
    public ResponseMsg() {}
    
    private string _cmd = "";
    /// <summary>
    /// Because the value matches DefaultValue(""), protobuf-net leaves cmd off the wire while it
    /// stays empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cmd", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cmd {
      get { return _cmd; }
      set { _cmd = value; }
    }
  
    private int _ret = default(int);
    /// <summary>
    /// TwosComplement writes ret as a plain varint, so a negative code costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ret", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ret {
      get { return _ret; }
      set { _ret = value; }
    }
  
    private int _seq = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int seq {
      get { return _seq; }
      set { _seq = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// extensionObject stays null until protobuf-net asks with createIfMissing true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
