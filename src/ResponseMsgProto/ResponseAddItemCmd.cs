/*
 * A protobuf-net message holding two repeated int fields: item ids under tag 1 and amounts under
 * tag 2.
 */
namespace ResponseMsgProto {
	
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResponseAddItemCmd")]
  public class ResponseAddItemCmd : global::ProtoBuf.IExtensible
  {
    public ResponseAddItemCmd() {}
    
    /// <summary>
    /// A read-only list with no setter; protobuf-net fills it by adding each decoded element.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _item_ids = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// TwosComplement writes plain varints, so a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"item_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> item_ids {
      get { return _item_ids; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _amounts = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"amounts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> amounts {
      get { return _amounts; }
    }

    /// <summary>
    /// Holds fields with unknown tags so they survive a decode and re-encode.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
