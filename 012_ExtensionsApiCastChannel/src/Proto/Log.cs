/*
 * Defines two protobuf messages for a cast channel log: AggregatedSocketEvent groups a list of
 * SocketEvent entries under an id, an endpoint id, an auth type and two byte counters, and Log
 * holds a list of AggregatedSocketEvent plus two eviction counters. Each type writes itself
 * through WriteTo and reports its encoded length through CalculateSize, and the two must agree
 * field for field. Parsing runs through the static Parser, which creates an empty instance and
 * fills it with MergeFrom(CodedInputStream). A scalar field equal to zero is treated as unset: it
 * is skipped when writing, sizing, hashing and merging.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Extensions.Api.CastChannel.Proto {

  /// <summary>
  /// One aggregate record; its SocketEvent entries are encoded as nested messages under field 4.
  /// </summary>
  public sealed class AggregatedSocketEvent : pb::IMessage<AggregatedSocketEvent> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AggregatedSocketEvent> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 1 in the descriptor's message list; it has to line up with the declaration order
      // known to LoggingReflection, or reflection and JSON output would describe the wrong type.
      get { return global::Extensions.Api.CastChannel.Proto.LoggingReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AggregatedSocketEvent() {
    }

    /// <summary>
    /// Scalars are copied by value, while the socket event list is cloned, so adding to or removing
    /// from the copy's list leaves the source's list unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AggregatedSocketEvent(AggregatedSocketEvent other) : this() {
      id_ = other.id_;
      endpointId_ = other.endpointId_;
      channelAuthType_ = other.channelAuthType_;
      socketEvent_ = other.socketEvent_.Clone();
      bytesRead_ = other.bytesRead_;
      bytesWritten_ = other.bytesWritten_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AggregatedSocketEvent Clone() {
      return new AggregatedSocketEvent(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "endpoint_id" field.</summary>
    public const int EndpointIdFieldNumber = 2;
    private int endpointId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EndpointId {
      get { return endpointId_; }
      set {
        endpointId_ = value;
      }
    }

    /// <summary>Field number for the "channel_auth_type" field.</summary>
    public const int ChannelAuthTypeFieldNumber = 3;
    private global::Extensions.Api.CastChannel.Proto.ChannelAuth channelAuthType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ChannelAuth ChannelAuthType {
      get { return channelAuthType_; }
      set {
        channelAuthType_ = value;
      }
    }

    /// <summary>Field number for the "socket_event" field.</summary>
    public const int SocketEventFieldNumber = 4;
    /// <summary>
    /// The list is readonly and has no setter, so it is never null; callers change its contents
    /// rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.SocketEvent> socketEvent_ = new pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.SocketEvent>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.SocketEvent> SocketEvent {
      get { return socketEvent_; }
    }

    /// <summary>Field number for the "bytes_read" field.</summary>
    public const int BytesReadFieldNumber = 5;
    private long bytesRead_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BytesRead {
      get { return bytesRead_; }
      set {
        bytesRead_ = value;
      }
    }

    /// <summary>Field number for the "bytes_written" field.</summary>
    public const int BytesWrittenFieldNumber = 6;
    private long bytesWritten_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long BytesWritten {
      get { return bytesWritten_; }
      set {
        bytesWritten_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AggregatedSocketEvent);
    }

    /// <summary>
    /// The list comparison is element by element and order-sensitive, so the same events in a
    /// different order make two messages unequal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AggregatedSocketEvent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      if (EndpointId != other.EndpointId) return false;
      if (ChannelAuthType != other.ChannelAuthType) return false;
      if(!socketEvent_.Equals(other.socketEvent_)) return false;
      if (BytesRead != other.BytesRead) return false;
      if (BytesWritten != other.BytesWritten) return false;
      return true;
    }

    /// <summary>
    /// Starts from 1 and XORs in only the nonzero scalars, so a zero field contributes nothing,
    /// matching how zero is treated as unset elsewhere.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (EndpointId != 0) hash ^= EndpointId.GetHashCode();
      if (ChannelAuthType != 0) hash ^= ChannelAuthType.GetHashCode();
      hash ^= socketEvent_.GetHashCode();
      if (BytesRead != 0L) hash ^= BytesRead.GetHashCode();
      if (BytesWritten != 0L) hash ^= BytesWritten.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag byte is the field number shifted left three bits ORed with the wire type: Id gets 8
    /// (1&lt;&lt;3|0) and BytesWritten gets 48 (6&lt;&lt;3|0). Fields are written in field-number
    /// order, and zero values produce no bytes at all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (EndpointId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(EndpointId);
      }
      if (ChannelAuthType != 0) {
        output.WriteRawTag(24);
        output.WriteEnum((int) ChannelAuthType);
      }
      // The codec writes each event with tag 34 (4<<3|2, length-delimited), followed by its length
      // and body; an empty list writes nothing.
      socketEvent_.WriteTo(output, _repeated_socketEvent_codec);
      if (BytesRead != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(BytesRead);
      }
      if (BytesWritten != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(BytesWritten);
      }
    }

    /// <summary>
    /// Mirrors WriteTo exactly; the leading 1 is the single tag byte each field needs. For Id =
    /// 300, the varint takes two bytes, so the field adds 1 + 2 = 3.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (EndpointId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(EndpointId);
      }
      if (ChannelAuthType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChannelAuthType);
      }
      size += socketEvent_.CalculateSize(_repeated_socketEvent_codec);
      if (BytesRead != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(BytesRead);
      }
      if (BytesWritten != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(BytesWritten);
      }
      return size;
    }

    /// <summary>
    /// Nonzero scalars from other overwrite this instance, and zero ones leave the current value
    /// alone, so a merge cannot reset a field to zero. Socket events are appended after the
    /// existing ones, and a null argument does nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AggregatedSocketEvent other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.EndpointId != 0) {
        EndpointId = other.EndpointId;
      }
      if (other.ChannelAuthType != 0) {
        ChannelAuthType = other.ChannelAuthType;
      }
      socketEvent_.Add(other.socketEvent_);
      if (other.BytesRead != 0L) {
        BytesRead = other.BytesRead;
      }
      if (other.BytesWritten != 0L) {
        BytesWritten = other.BytesWritten;
      }
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. Tags not listed are skipped with
    /// SkipLastField, so unknown fields are dropped rather than failing the parse. If a scalar
    /// field appears more than once, the last value read wins.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            EndpointId = input.ReadInt32();
            break;
          }
          case 24: {
            // The enum value is cast without a range check, so a number outside ChannelAuth's
            // named members is kept as a raw value.
            channelAuthType_ = (global::Extensions.Api.CastChannel.Proto.ChannelAuth) input.ReadEnum();
            break;
          }
          // Tag 34 is field 4 as a length-delimited entry; each occurrence adds entries to the
          // list instead of replacing it.
          case 34: {
            socketEvent_.AddEntriesFrom(input, _repeated_socketEvent_codec);
            break;
          }
          case 40: {
            BytesRead = input.ReadInt64();
            break;
          }
          case 48: {
            BytesWritten = input.ReadInt64();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Shared by all callers; each parse starts from a new, empty instance.
    /// </summary>
    private static readonly pb::MessageParser<AggregatedSocketEvent> _parser = new pb::MessageParser<AggregatedSocketEvent>(() => new AggregatedSocketEvent());
    /// <summary>
    /// The tag 34 here has to match the case in MergeFrom, or written events would not be read back
    /// into the list.
    /// </summary>
    private static readonly pb::FieldCodec<global::Extensions.Api.CastChannel.Proto.SocketEvent> _repeated_socketEvent_codec
        = pb::FieldCodec.ForMessage(34, global::Extensions.Api.CastChannel.Proto.SocketEvent.Parser);
  }

  /// <summary>
  /// Top-level log message; the aggregates are nested under field 1, and the two counters sit
  /// beside the list.
  /// </summary>
  public sealed class Log : pb::IMessage<Log> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Log> Parser {
      get { return _parser; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Position 2 in the same descriptor list; it has to stay in step with LoggingReflection's
      // ordering.
      get { return global::Extensions.Api.CastChannel.Proto.LoggingReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log() {
    }

    /// <summary>
    /// Clones the aggregate list so the copy's list is separate from the source's list; the
    /// counters are copied by value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log(Log other) : this() {
      aggregatedSocketEvent_ = other.aggregatedSocketEvent_.Clone();
      numEvictedAggregatedSocketEvents_ = other.numEvictedAggregatedSocketEvents_;
      numEvictedSocketEvents_ = other.numEvictedSocketEvents_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Log Clone() {
      return new Log(this);
    }

    /// <summary>Field number for the "aggregated_socket_event" field.</summary>
    public const int AggregatedSocketEventFieldNumber = 1;
    private readonly pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent> aggregatedSocketEvent_ = new pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent> AggregatedSocketEvent {
      get { return aggregatedSocketEvent_; }
    }

    /// <summary>Field number for the "num_evicted_aggregated_socket_events" field.</summary>
    public const int NumEvictedAggregatedSocketEventsFieldNumber = 2;
    /// <summary>
    /// Count kept alongside the list for aggregates that are no longer in it; the message only
    /// stores the number and does no eviction itself.
    /// </summary>
    private int numEvictedAggregatedSocketEvents_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumEvictedAggregatedSocketEvents {
      get { return numEvictedAggregatedSocketEvents_; }
      set {
        numEvictedAggregatedSocketEvents_ = value;
      }
    }

    /// <summary>Field number for the "num_evicted_socket_events" field.</summary>
    public const int NumEvictedSocketEventsFieldNumber = 3;
    private int numEvictedSocketEvents_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NumEvictedSocketEvents {
      get { return numEvictedSocketEvents_; }
      set {
        numEvictedSocketEvents_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Log);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Log other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The aggregate list is compared first and element by element, so the counters are checked
      // only when the lists match in order.
      if(!aggregatedSocketEvent_.Equals(other.aggregatedSocketEvent_)) return false;
      if (NumEvictedAggregatedSocketEvents != other.NumEvictedAggregatedSocketEvents) return false;
      if (NumEvictedSocketEvents != other.NumEvictedSocketEvents) return false;
      return true;
    }

    /// <summary>
    /// Same scheme as the aggregate's hash: the list always contributes, and the counters
    /// contribute only when nonzero.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      hash ^= aggregatedSocketEvent_.GetHashCode();
      if (NumEvictedAggregatedSocketEvents != 0) hash ^= NumEvictedAggregatedSocketEvents.GetHashCode();
      if (NumEvictedSocketEvents != 0) hash ^= NumEvictedSocketEvents.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// The list goes out under tag 10 (1&lt;&lt;3|2), with each aggregate length-prefixed and its
    /// events nested inside. The counters use tags 16 and 24 as varints.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      aggregatedSocketEvent_.WriteTo(output, _repeated_aggregatedSocketEvent_codec);
      if (NumEvictedAggregatedSocketEvents != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(NumEvictedAggregatedSocketEvents);
      }
      if (NumEvictedSocketEvents != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(NumEvictedSocketEvents);
      }
    }

    /// <summary>
    /// Must match WriteTo. With one empty aggregate and NumEvictedSocketEvents = 5, the list costs
    /// 2 bytes (tag plus a zero length) and the counter costs 1 + 1, for a total of 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += aggregatedSocketEvent_.CalculateSize(_repeated_aggregatedSocketEvent_codec);
      if (NumEvictedAggregatedSocketEvents != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumEvictedAggregatedSocketEvents);
      }
      if (NumEvictedSocketEvents != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NumEvictedSocketEvents);
      }
      return size;
    }

    /// <summary>
    /// Appends the other log's aggregates after the existing ones; a counter is overwritten only
    /// when the other's value is nonzero, so counters are replaced, not summed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Log other) {
      if (other == null) {
        return;
      }
      aggregatedSocketEvent_.Add(other.aggregatedSocketEvent_);
      if (other.NumEvictedAggregatedSocketEvents != 0) {
        NumEvictedAggregatedSocketEvents = other.NumEvictedAggregatedSocketEvents;
      }
      if (other.NumEvictedSocketEvents != 0) {
        NumEvictedSocketEvents = other.NumEvictedSocketEvents;
      }
    }

    /// <summary>
    /// Field 1 arrives under tag 10 and is added to the list. The counters use varint tags 16 and
    /// 24, and any other tag is skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            aggregatedSocketEvent_.AddEntriesFrom(input, _repeated_aggregatedSocketEvent_codec);
            break;
          }
          case 16: {
            NumEvictedAggregatedSocketEvents = input.ReadInt32();
            break;
          }
          case 24: {
            NumEvictedSocketEvents = input.ReadInt32();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<Log> _parser = new pb::MessageParser<Log>(() => new Log());
    /// <summary>
    /// Tag 10 must match both the MergeFrom case and the written tag; nested aggregates are parsed
    /// with AggregatedSocketEvent.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent> _repeated_aggregatedSocketEvent_codec
        = pb::FieldCodec.ForMessage(10, global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent.Parser);
  }

}

#endregion Designer generated code
