/*
 * Holds one socket event record as a proto3 message: an event-type enum, a 64-bit timestamp, two
 * strings, two int32 codes and six further enums. Every field has a zero or empty default. WriteTo
 * and CalculateSize emit only non-default fields, in field-number order, and
 * MergeFrom(CodedInputStream) reads them back tag by tag. MergeFrom(SocketEvent) overlays the
 * non-default values of another instance. Equality and hashing compare all twelve fields by value,
 * and the schema descriptor comes from LoggingReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Extensions.Api.CastChannel.Proto {

  #region Messages
  public sealed class SocketEvent : pb::IMessage<SocketEvent>
  {
    /// <summary>
    /// The parser calls this factory for a fresh all-default instance and merges the input into it,
    /// so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<SocketEvent> _parser = new pb::MessageParser<SocketEvent>(() => new SocketEvent());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SocketEvent> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 depends on SocketEvent being the first message type registered in
      // LoggingReflection; reordering that list would hand this class another message's
      // descriptor.
      get { return global::Extensions.Api.CastChannel.Proto.LoggingReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit IMessage member, so code holding only the interface gets the same static
    /// descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SocketEvent() {
    }
    /// <summary>
    /// Copies field by field. Every field is a value type, an enum or an immutable string, so the
    /// copy shares nothing mutable with its source. A null other throws NullReferenceException on
    /// the first read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SocketEvent(SocketEvent other) : this() {
      type_ = other.type_;
      timestampMicros_ = other.timestampMicros_;
      details_ = other.details_;
      netReturnValue_ = other.netReturnValue_;
      messageNamespace_ = other.messageNamespace_;
      readyState_ = other.readyState_;
      connectionState_ = other.connectionState_;
      readState_ = other.readState_;
      writeState_ = other.writeState_;
      errorState_ = other.errorState_;
      challengeReplyErrorType_ = other.challengeReplyErrorType_;
      nssErrorCode_ = other.nssErrorCode_;
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SocketEvent Clone() {
      // The result is Equals to this instance until either side is changed.
      return new SocketEvent(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Zero is the proto3 default, here as for every numeric and enum field in this class. A zero
    /// value is treated as not set by WriteTo, CalculateSize, GetHashCode and
    /// MergeFrom(SocketEvent).
    /// </summary>
    private global::Extensions.Api.CastChannel.Proto.EventType type_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.EventType Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>Field number for the "timestamp_micros" field.</summary>
    public const int TimestampMicrosFieldNumber = 2;
    private long timestampMicros_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TimestampMicros {
      get { return timestampMicros_; }
      set {
        timestampMicros_ = value;
      }
    }

    /// <summary>Field number for the "details" field.</summary>
    public const int DetailsFieldNumber = 3;
    /// <summary>
    /// Starts as an empty string, and the setter rejects null. As a result, the Details.Length
    /// checks in hashing, sizing and writing never meet a null.
    /// </summary>
    private string details_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Details {
      get { return details_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; assign an empty string to clear the
        // field.
        details_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "net_return_value" field.</summary>
    public const int NetReturnValueFieldNumber = 4;
    private int netReturnValue_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NetReturnValue {
      get { return netReturnValue_; }
      set {
        netReturnValue_ = value;
      }
    }

    /// <summary>Field number for the "message_namespace" field.</summary>
    public const int MessageNamespaceFieldNumber = 5;
    /// <summary>
    /// Same rule as details_: empty by default, with null rejected by the setter.
    /// </summary>
    private string messageNamespace_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string MessageNamespace {
      get { return messageNamespace_; }
      set {
        messageNamespace_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ready_state" field.</summary>
    public const int ReadyStateFieldNumber = 6;
    private global::Extensions.Api.CastChannel.Proto.ReadyState readyState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ReadyState ReadyState {
      get { return readyState_; }
      set {
        readyState_ = value;
      }
    }

    /// <summary>Field number for the "connection_state" field.</summary>
    public const int ConnectionStateFieldNumber = 7;
    private global::Extensions.Api.CastChannel.Proto.ConnectionState connectionState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ConnectionState ConnectionState {
      get { return connectionState_; }
      set {
        connectionState_ = value;
      }
    }

    /// <summary>Field number for the "read_state" field.</summary>
    public const int ReadStateFieldNumber = 8;
    private global::Extensions.Api.CastChannel.Proto.ReadState readState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ReadState ReadState {
      get { return readState_; }
      set {
        readState_ = value;
      }
    }

    /// <summary>Field number for the "write_state" field.</summary>
    public const int WriteStateFieldNumber = 9;
    private global::Extensions.Api.CastChannel.Proto.WriteState writeState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.WriteState WriteState {
      get { return writeState_; }
      set {
        writeState_ = value;
      }
    }

    /// <summary>Field number for the "error_state" field.</summary>
    public const int ErrorStateFieldNumber = 10;
    private global::Extensions.Api.CastChannel.Proto.ErrorState errorState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ErrorState ErrorState {
      get { return errorState_; }
      set {
        errorState_ = value;
      }
    }

    /// <summary>Field number for the "challenge_reply_error_type" field.</summary>
    public const int ChallengeReplyErrorTypeFieldNumber = 11;
    private global::Extensions.Api.CastChannel.Proto.ChallengeReplyErrorType challengeReplyErrorType_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.Proto.ChallengeReplyErrorType ChallengeReplyErrorType {
      get { return challengeReplyErrorType_; }
      set {
        challengeReplyErrorType_ = value;
      }
    }

    /// <summary>Field number for the "nss_error_code" field.</summary>
    public const int NssErrorCodeFieldNumber = 12;
    private int nssErrorCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NssErrorCode {
      get { return nssErrorCode_; }
      set {
        nssErrorCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-SocketEvent argument, or null, becomes null through the as cast and compares
      // unequal.
      return Equals(other as SocketEvent);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SocketEvent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares every field. Strings compare by value, so two separately built messages with
      // identical contents are equal.
      if (Type != other.Type) return false;
      if (TimestampMicros != other.TimestampMicros) return false;
      if (Details != other.Details) return false;
      if (NetReturnValue != other.NetReturnValue) return false;
      if (MessageNamespace != other.MessageNamespace) return false;
      if (ReadyState != other.ReadyState) return false;
      if (ConnectionState != other.ConnectionState) return false;
      if (ReadState != other.ReadState) return false;
      if (WriteState != other.WriteState) return false;
      if (ErrorState != other.ErrorState) return false;
      if (ChallengeReplyErrorType != other.ChallengeReplyErrorType) return false;
      if (NssErrorCode != other.NssErrorCode) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field only, so an all-default message
      // hashes to 1 and equal messages hash alike. Example: with only NetReturnValue = 5 set, the
      // int hash is 5 and the result is 1 ^ 5 = 4.
      int hash = 1;
      if (Type != 0) hash ^= Type.GetHashCode();
      if (TimestampMicros != 0L) hash ^= TimestampMicros.GetHashCode();
      if (Details.Length != 0) hash ^= Details.GetHashCode();
      if (NetReturnValue != 0) hash ^= NetReturnValue.GetHashCode();
      if (MessageNamespace.Length != 0) hash ^= MessageNamespace.GetHashCode();
      if (ReadyState != 0) hash ^= ReadyState.GetHashCode();
      if (ConnectionState != 0) hash ^= ConnectionState.GetHashCode();
      if (ReadState != 0) hash ^= ReadState.GetHashCode();
      if (WriteState != 0) hash ^= WriteState.GetHashCode();
      if (ErrorState != 0) hash ^= ErrorState.GetHashCode();
      if (ChallengeReplyErrorType != 0) hash ^= ChallengeReplyErrorType.GetHashCode();
      if (NssErrorCode != 0) hash ^= NssErrorCode.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces diagnostic JSON through the protobuf JsonFormatter, for logs and debugging rather
      // than wire exchange.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is the field number shifted left three bits, ORed with the wire type. Type is
      // field 1 as a varint: 1 << 3 | 0 = 8. Details is field 3, length-delimited: 3 << 3 | 2 =
      // 26. NssErrorCode is field 12: 12 << 3 = 96. Skipped defaults read back as the same
      // defaults.
      if (Type != 0) {
        output.WriteRawTag(8);
        // Enums are written as their int value, so numbers outside the declared members round-trip
        // unchanged.
        output.WriteEnum((int) Type);
      }
      if (TimestampMicros != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(TimestampMicros);
      }
      if (Details.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Details);
      }
      if (NetReturnValue != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(NetReturnValue);
      }
      if (MessageNamespace.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(MessageNamespace);
      }
      if (ReadyState != 0) {
        output.WriteRawTag(48);
        output.WriteEnum((int) ReadyState);
      }
      if (ConnectionState != 0) {
        output.WriteRawTag(56);
        output.WriteEnum((int) ConnectionState);
      }
      if (ReadState != 0) {
        output.WriteRawTag(64);
        output.WriteEnum((int) ReadState);
      }
      if (WriteState != 0) {
        output.WriteRawTag(72);
        output.WriteEnum((int) WriteState);
      }
      if (ErrorState != 0) {
        output.WriteRawTag(80);
        output.WriteEnum((int) ErrorState);
      }
      if (ChallengeReplyErrorType != 0) {
        output.WriteRawTag(88);
        output.WriteEnum((int) ChallengeReplyErrorType);
      }
      if (NssErrorCode != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(NssErrorCode);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must mirror WriteTo field for field, because the protobuf library sizes buffers and length
      // prefixes from it. Every tag here is below 128, so each present field costs one tag byte
      // plus its payload. Example: Details = "abc" adds 1 + (1 length byte + 3) = 5.
      // NetReturnValue = -1 adds 1 + 10, because a negative int32 is sign-extended to a ten-byte
      // varint.
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (TimestampMicros != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TimestampMicros);
      }
      if (Details.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Details);
      }
      if (NetReturnValue != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NetReturnValue);
      }
      if (MessageNamespace.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MessageNamespace);
      }
      if (ReadyState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ReadyState);
      }
      if (ConnectionState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ConnectionState);
      }
      if (ReadState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ReadState);
      }
      if (WriteState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) WriteState);
      }
      if (ErrorState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorState);
      }
      if (ChallengeReplyErrorType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChallengeReplyErrorType);
      }
      if (NssErrorCode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NssErrorCode);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SocketEvent other) {
      // A null source is ignored. Only non-default source fields overwrite, so a merge never
      // resets a field to zero or empty. Example: a source with Type set and NetReturnValue 0,
      // merged into a target holding NetReturnValue 7, changes Type and leaves 7.
      if (other == null) {
        return;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.TimestampMicros != 0L) {
        TimestampMicros = other.TimestampMicros;
      }
      if (other.Details.Length != 0) {
        Details = other.Details;
      }
      if (other.NetReturnValue != 0) {
        NetReturnValue = other.NetReturnValue;
      }
      if (other.MessageNamespace.Length != 0) {
        MessageNamespace = other.MessageNamespace;
      }
      if (other.ReadyState != 0) {
        ReadyState = other.ReadyState;
      }
      if (other.ConnectionState != 0) {
        ConnectionState = other.ConnectionState;
      }
      if (other.ReadState != 0) {
        ReadState = other.ReadState;
      }
      if (other.WriteState != 0) {
        WriteState = other.WriteState;
      }
      if (other.ErrorState != 0) {
        ErrorState = other.ErrorState;
      }
      if (other.ChallengeReplyErrorType != 0) {
        ChallengeReplyErrorType = other.ChallengeReplyErrorType;
      }
      if (other.NssErrorCode != 0) {
        NssErrorCode = other.NssErrorCode;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Fields may arrive in any order
      // and may repeat, and each case overwrites, so the last occurrence wins. Fields absent from
      // the input keep their current values, so this merges rather than resets.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so re-serializing drops them. These include
            // a known field number sent with another wire type.
            input.SkipLastField();
            break;
          case 8: {
            // Enum values go straight into the backing field with a plain cast, so a number
            // outside the declared members is stored rather than rejected.
            type_ = (global::Extensions.Api.CastChannel.Proto.EventType) input.ReadEnum();
            break;
          }
          case 16: {
            TimestampMicros = input.ReadInt64();
            break;
          }
          case 26: {
            Details = input.ReadString();
            break;
          }
          case 32: {
            NetReturnValue = input.ReadInt32();
            break;
          }
          case 42: {
            MessageNamespace = input.ReadString();
            break;
          }
          case 48: {
            readyState_ = (global::Extensions.Api.CastChannel.Proto.ReadyState) input.ReadEnum();
            break;
          }
          case 56: {
            connectionState_ = (global::Extensions.Api.CastChannel.Proto.ConnectionState) input.ReadEnum();
            break;
          }
          case 64: {
            readState_ = (global::Extensions.Api.CastChannel.Proto.ReadState) input.ReadEnum();
            break;
          }
          case 72: {
            writeState_ = (global::Extensions.Api.CastChannel.Proto.WriteState) input.ReadEnum();
            break;
          }
          case 80: {
            errorState_ = (global::Extensions.Api.CastChannel.Proto.ErrorState) input.ReadEnum();
            break;
          }
          case 88: {
            challengeReplyErrorType_ = (global::Extensions.Api.CastChannel.Proto.ChallengeReplyErrorType) input.ReadEnum();
            break;
          }
          case 96: {
            NssErrorCode = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
