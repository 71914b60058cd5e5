/*
 * A protobuf-net message for a page of friend scores: the PlayerFriendScoreMsg list under tag 1,
 * the total page count under tag 2 and the current page number under tag 3.
 */
namespace ResponseMsgProto {
	
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResponseQueryOverScoreCmd")]
  public class ResponseQueryOverScoreCmd : global::ProtoBuf.IExtensible
  {
    public ResponseQueryOverScoreCmd() {}
    
    private readonly global::System.Collections.Generic.List<PlayerProto.PlayerFriendScoreMsg> _over_scores = new global::System.Collections.Generic.List<PlayerProto.PlayerFriendScoreMsg>();
    /// <summary>
    /// The Default data format writes each element as a length-prefixed nested message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"over_scores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerProto.PlayerFriendScoreMsg> over_scores {
      get { return _over_scores; }
    }
  
    private int _total_page = default(int);
    /// <summary>
    /// With DefaultValue 0, protobuf-net omits the field when it is 0, and a message without the
    /// field decodes as 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"total_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_page {
      get { return _total_page; }
      set { _total_page = value; }
    }
    private int _page_num = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"page_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page_num {
      get { return _page_num; }
      set { _page_num = value; }
    }

    /// <summary>
    /// Keeps fields with unknown tags for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
