/*
 * Defines three protobuf message classes for a device authentication exchange: a response carrying
 * a signature, certificates, a nonce, two algorithm codes and a revocation list; an error carrying
 * one enum code; and a wrapper holding optional response, error and challenge sub-messages. Each
 * class writes itself with WriteTo, whose output length must match CalculateSize exactly.
 * MergeFrom(CodedInputStream) rebuilds a message by reading tags until the input ends and skipping
 * unrecognised ones. The static Parser creates an empty instance and merges input into it, so
 * fields absent from the input keep their initial values. The wrapper hands encoding, sizing,
 * merging and cloning of its parts to the part classes themselves.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
namespace Extensions.Api.CastChannel {

  /// <summary>
  /// Authentication response from receiver to sender.
  /// </summary>
  public sealed class AuthResponse : pb::IMessage<AuthResponse> {
    /// <summary>
    /// Shared parser whose factory yields a fresh AuthResponse, so every parse starts from the
    /// field initializers below before input is merged in.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AuthResponse> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 is this message's position in the file descriptor's message list; the indices used
      // by all three classes depend on message order in that descriptor.
      get { return global::Extensions.Api.CastChannel.CastChannelReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "signature" field.</summary>
    public const int SignatureFieldNumber = 1;
    /// <summary>
    /// Bytes fields start as the empty ByteString rather than null, so getters never return null
    /// and an empty value counts as absent when writing and merging.
    /// </summary>
    private pb::ByteString signature_ = pb::ByteString.Empty;

    /// <summary>Field number for the "client_auth_certificate" field.</summary>
    public const int ClientAuthCertificateFieldNumber = 2;
    private pb::ByteString clientAuthCertificate_ = pb::ByteString.Empty;

    /// <summary>Field number for the "intermediate_certificate" field.</summary>
    public const int IntermediateCertificateFieldNumber = 3;
    /// <summary>
    /// Codec carrying tag 26 (field 3, wire type 2), written before each certificate so that every
    /// element is its own length-delimited entry.
    /// </summary>
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_intermediateCertificate_codec
        = pb::FieldCodec.ForBytes(26);
    private readonly pbc::RepeatedField<pb::ByteString> intermediateCertificate_ = new pbc::RepeatedField<pb::ByteString>();

    /// <summary>Field number for the "signature_algorithm" field.</summary>
    public const int SignatureAlgorithmFieldNumber = 4;
    /// <summary>
    /// Starts as RsassaPkcs1V15, which a parsed message keeps when the input has no tag 32.
    /// </summary>
    private global::Extensions.Api.CastChannel.SignatureAlgorithm signatureAlgorithm_ = global::Extensions.Api.CastChannel.SignatureAlgorithm.RsassaPkcs1V15;

    /// <summary>Field number for the "sender_nonce" field.</summary>
    public const int SenderNonceFieldNumber = 5;
    private pb::ByteString senderNonce_ = pb::ByteString.Empty;

    /// <summary>Field number for the "hash_algorithm" field.</summary>
    public const int HashAlgorithmFieldNumber = 6;
    /// <summary>
    /// No initializer, so this starts at the enum's zero value, which WriteTo still emits and
    /// MergeFrom(AuthResponse) treats as unset.
    /// </summary>
    private global::Extensions.Api.CastChannel.HashAlgorithm hashAlgorithm_;

    /// <summary>Field number for the "crl" field.</summary>
    public const int CrlFieldNumber = 7;
    private pb::ByteString crl_ = pb::ByteString.Empty;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthResponse() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthResponse(AuthResponse other) : this() {
      // ByteString values are immutable in Google.Protobuf, so copies can share them; only the
      // mutable certificate list gets its own Clone.
      signature_ = other.signature_;
      clientAuthCertificate_ = other.clientAuthCertificate_;
      intermediateCertificate_ = other.intermediateCertificate_.Clone();
      signatureAlgorithm_ = other.signatureAlgorithm_;
      senderNonce_ = other.senderNonce_;
      hashAlgorithm_ = other.hashAlgorithm_;
      crl_ = other.crl_;
    }

    /// <summary>
    /// Deep copy: editing the clone's certificate list leaves this instance's list unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthResponse Clone() {
      return new AuthResponse(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Signature {
      get { return signature_; }
      set {
        // Setters reject null through CheckNotNull, which keeps the never-null state that the
        // Length checks in WriteTo, CalculateSize and MergeFrom rely on.
        signature_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ClientAuthCertificate {
      get { return clientAuthCertificate_; }
      set {
        clientAuthCertificate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<pb::ByteString> IntermediateCertificate {
      // Read-only property: callers add or clear entries on the returned list itself, and the
      // field is replaced only in the copy constructor.
      get { return intermediateCertificate_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.SignatureAlgorithm SignatureAlgorithm {
      get { return signatureAlgorithm_; }
      set {
        signatureAlgorithm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString SenderNonce {
      get { return senderNonce_; }
      set {
        senderNonce_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.HashAlgorithm HashAlgorithm {
      get { return hashAlgorithm_; }
      set {
        hashAlgorithm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Crl {
      get { return crl_; }
      set {
        crl_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-AuthResponse argument becomes null through the as cast, which the typed overload
      // reports as unequal.
      return Equals(other as AuthResponse);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AuthResponse other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // ByteString's != compares contents, so two messages holding equal bytes in separate buffers
      // are equal.
      if (Signature != other.Signature) return false;
      if (ClientAuthCertificate != other.ClientAuthCertificate) return false;
      // RepeatedField equality compares element by element in order, so the same certificates in a
      // different order make the messages unequal.
      if(!intermediateCertificate_.Equals(other.intermediateCertificate_)) return false;
      if (SignatureAlgorithm != other.SignatureAlgorithm) return false;
      if (SenderNonce != other.SenderNonce) return false;
      if (HashAlgorithm != other.HashAlgorithm) return false;
      if (Crl != other.Crl) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-empty or non-zero fields; since Equals compares the same
      // fields, equal messages get equal hashes.
      int hash = 1;
      if (Signature.Length != 0) hash ^= Signature.GetHashCode();
      if (ClientAuthCertificate.Length != 0) hash ^= ClientAuthCertificate.GetHashCode();
      hash ^= intermediateCertificate_.GetHashCode();
      if (SignatureAlgorithm != default(global::Extensions.Api.CastChannel.SignatureAlgorithm)) hash ^= SignatureAlgorithm.GetHashCode();
      if (SenderNonce.Length != 0) hash ^= SenderNonce.GetHashCode();
      if (HashAlgorithm != default(global::Extensions.Api.CastChannel.HashAlgorithm)) hash ^= HashAlgorithm.GetHashCode();
      if (Crl.Length != 0) hash ^= Crl.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logging and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag byte is (field number << 3) | wire type: 10 is field 1 with wire type 2
      // (length-delimited). Empty bytes fields are left out entirely.
      if (Signature.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(Signature);
      }
      if (ClientAuthCertificate.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(ClientAuthCertificate);
      }
      // Writes one tag-26 entry per certificate; an empty list writes nothing.
      intermediateCertificate_.WriteTo(output, _repeated_intermediateCertificate_codec);
      // Unlike the bytes fields, both enum fields are written even at their zero value: 32 is
      // field 4 as a varint, and 48 below is field 6.
      output.WriteRawTag(32);
      output.WriteEnum((int) SignatureAlgorithm);
      if (SenderNonce.Length != 0) {
        output.WriteRawTag(42);
        output.WriteBytes(SenderNonce);
      }
      output.WriteRawTag(48);
      output.WriteEnum((int) HashAlgorithm);
      if (Crl.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(Crl);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Signature.Length != 0) {
        // Adds one tag byte, the length varint and the data; a 3-byte signature adds 1 + 1 + 3 =
        // 5. Every tag here is below 128, so one byte suffices.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Signature);
      }
      if (ClientAuthCertificate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ClientAuthCertificate);
      }
      size += intermediateCertificate_.CalculateSize(_repeated_intermediateCertificate_codec);
      // Counted unconditionally to match WriteTo, which always emits both enum fields; a zero
      // value adds 1 + 1 = 2 bytes.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SignatureAlgorithm);
      if (SenderNonce.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(SenderNonce);
      }
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) HashAlgorithm);
      if (Crl.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Crl);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AuthResponse other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // Empty bytes and zero enums in the source count as unset and never overwrite this message,
      // so a merge cannot clear a field back to empty.
      if (other.Signature.Length != 0) {
        Signature = other.Signature;
      }
      if (other.ClientAuthCertificate.Length != 0) {
        ClientAuthCertificate = other.ClientAuthCertificate;
      }
      // Certificates are appended, not replaced: merging a message with two certificates into one
      // that has one leaves three.
      intermediateCertificate_.Add(other.intermediateCertificate_);
      // default(...) is the enum value 0; a source whose algorithm is 0 leaves this message's
      // current value in place.
      if (other.SignatureAlgorithm != default(global::Extensions.Api.CastChannel.SignatureAlgorithm)) {
        SignatureAlgorithm = other.SignatureAlgorithm;
      }
      if (other.SenderNonce.Length != 0) {
        SenderNonce = other.SenderNonce;
      }
      if (other.HashAlgorithm != default(global::Extensions.Api.CastChannel.HashAlgorithm)) {
        HashAlgorithm = other.HashAlgorithm;
      }
      if (other.Crl.Length != 0) {
        Crl = other.Crl;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a later occurrence of a
      // singular field overwrites the earlier one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags, including a known field number with an unexpected wire type, are
            // skipped and not kept, so re-serializing drops them.
            input.SkipLastField();
            break;
          case 10: {
            Signature = input.ReadBytes();
            break;
          }
          case 18: {
            ClientAuthCertificate = input.ReadBytes();
            break;
          }
          case 26: {
            // Reads the entry at the current tag and appends it, so repeated tag-26 entries
            // accumulate in wire order.
            intermediateCertificate_.AddEntriesFrom(input, _repeated_intermediateCertificate_codec);
            break;
          }
          case 32: {
            // The number is cast straight into the backing field with no range check, so values
            // outside the declared members are kept as read.
            signatureAlgorithm_ = (global::Extensions.Api.CastChannel.SignatureAlgorithm) input.ReadEnum();
            break;
          }
          case 42: {
            SenderNonce = input.ReadBytes();
            break;
          }
          case 48: {
            hashAlgorithm_ = (global::Extensions.Api.CastChannel.HashAlgorithm) input.ReadEnum();
            break;
          }
          case 58: {
            Crl = input.ReadBytes();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Factory-based parser shared by all threads; each parse gets its own new instance.
    /// </summary>
    private static readonly pb::MessageParser<AuthResponse> _parser = new pb::MessageParser<AuthResponse>(() => new AuthResponse());
  }

  /// <summary>
  /// Authentication error from device to sender.
  /// </summary>
  public sealed class AuthError : pb::IMessage<AuthError> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AuthError> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Extensions.Api.CastChannel.CastChannelReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "error_type" field.</summary>
    public const int ErrorTypeFieldNumber = 1;
    /// <summary>
    /// Starts at InternalError, the enum's zero value, so a parsed message without tag 8 reports
    /// InternalError.
    /// </summary>
    private global::Extensions.Api.CastChannel.AuthError.Types.ErrorType errorType_ = global::Extensions.Api.CastChannel.AuthError.Types.ErrorType.InternalError;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthError() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthError(AuthError other) : this() {
      errorType_ = other.errorType_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthError Clone() {
      return new AuthError(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.AuthError.Types.ErrorType ErrorType {
      get { return errorType_; }
      set {
        errorType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as AuthError);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AuthError other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ErrorType != other.ErrorType) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // InternalError (0) counts as unset and is left out of the hash, so a default message hashes
      // to 1.
      if (ErrorType != global::Extensions.Api.CastChannel.AuthError.Types.ErrorType.InternalError) hash ^= ErrorType.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with wire type 0, written even for InternalError; every serialized
      // AuthError is therefore at least two bytes, and NoTls encodes as 08 01.
      output.WriteRawTag(8);
      output.WriteEnum((int) ErrorType);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ErrorType);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AuthError other) {
      if (other == null) {
        return;
      }
      // Only codes other than InternalError overwrite, so merging a default error never resets an
      // existing code.
      if (other.ErrorType != global::Extensions.Api.CastChannel.AuthError.Types.ErrorType.InternalError) {
        ErrorType = other.ErrorType;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Unchecked cast: a number outside 0 to 2 is stored as is and written back unchanged.
            errorType_ = (global::Extensions.Api.CastChannel.AuthError.Types.ErrorType) input.ReadEnum();
            break;
          }
        }
      }
    }
    #region Nested types
    /// <summary>Container for nested types declared in the AuthError message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Members carry their wire numbers; the OriginalName attributes map each one to its schema
      /// name.
      /// </summary>
      public enum ErrorType {
        [pbr::OriginalName("INTERNAL_ERROR")] InternalError = 0,
        [pbr::OriginalName("NO_TLS")] NoTls = 1,
        [pbr::OriginalName("SIGNATURE_ALGORITHM_UNAVAILABLE")] SignatureAlgorithmUnavailable = 2,
      }

    }
    #endregion

    private static readonly pb::MessageParser<AuthError> _parser = new pb::MessageParser<AuthError>(() => new AuthError());
  }

  /// <summary>
  /// Wraps all authentication-related messages. The payload is filled depending
  /// on the message type.
  /// </summary>
  public sealed class DeviceAuthMessage : pb::IMessage<DeviceAuthMessage> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DeviceAuthMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 4 in the file descriptor's message list.
      get { return global::Extensions.Api.CastChannel.CastChannelReflection.Descriptor.MessageTypes[4]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "challenge" field.</summary>
    public const int ChallengeFieldNumber = 1;
    /// <summary>
    /// Sub-message fields stay null until they are set or read, and null means absent: WriteTo,
    /// CalculateSize and GetHashCode skip them.
    /// </summary>
    private global::Extensions.Api.CastChannel.AuthChallenge challenge_;

    /// <summary>Field number for the "response" field.</summary>
    public const int ResponseFieldNumber = 2;
    private global::Extensions.Api.CastChannel.AuthResponse response_;

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 3;
    private global::Extensions.Api.CastChannel.AuthError error_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DeviceAuthMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DeviceAuthMessage(DeviceAuthMessage other) : this() {
      // Each present part is deep-copied through its own Clone, so changes to the copy do not
      // reach the source; absent parts stay null.
      Challenge = other.challenge_ != null ? other.Challenge.Clone() : null;
      Response = other.response_ != null ? other.Response.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public DeviceAuthMessage Clone() {
      return new DeviceAuthMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.AuthChallenge Challenge {
      get { return challenge_; }
      set {
        // Stores the given instance without copying, so the caller and this message share it; null
        // is accepted and clears the part.
        challenge_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.AuthResponse Response {
      get { return response_; }
      set {
        response_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.AuthError Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as DeviceAuthMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(DeviceAuthMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls the part's own Equals: two
      // absent parts are equal, and one absent part makes the messages unequal.
      if (!object.Equals(Challenge, other.Challenge)) return false;
      if (!object.Equals(Response, other.Response)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (challenge_ != null) hash ^= Challenge.GetHashCode();
      if (response_ != null) hash ^= Response.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (challenge_ != null) {
        output.WriteRawTag(10);
        // WriteMessage prefixes the part with its CalculateSize result as a length varint, so each
        // part's size and write methods must agree.
        output.WriteMessage(Challenge);
      }
      if (response_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Response);
      }
      if (error_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Error);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (challenge_ != null) {
        // Adds the tag byte, the length varint and the nested size; an AuthError holding NoTls is
        // 2 bytes, so it adds 1 + 1 + 2 = 4.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Challenge);
      }
      if (response_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Response);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(DeviceAuthMessage other) {
      if (other == null) {
        return;
      }
      // A present source part is merged field by field into this one, with an empty part created
      // first when needed, instead of replacing it.
      if (other.challenge_ != null) {
        if (challenge_ == null) {
          challenge_ = new global::Extensions.Api.CastChannel.AuthChallenge();
        }
        Challenge.MergeFrom(other.Challenge);
      }
      if (other.response_ != null) {
        if (response_ == null) {
          response_ = new global::Extensions.Api.CastChannel.AuthResponse();
        }
        Response.MergeFrom(other.Response);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Extensions.Api.CastChannel.AuthError();
        }
        Error.MergeFrom(other.Error);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A repeated tag 10 merges into the existing challenge rather than replacing it, the
            // protobuf rule for singular message fields.
            if (challenge_ == null) {
              challenge_ = new global::Extensions.Api.CastChannel.AuthChallenge();
            }
            // ReadMessage reads the length prefix and limits the nested MergeFrom to that many
            // bytes.
            input.ReadMessage(challenge_);
            break;
          }
          case 18: {
            if (response_ == null) {
              response_ = new global::Extensions.Api.CastChannel.AuthResponse();
            }
            input.ReadMessage(response_);
            break;
          }
          case 26: {
            if (error_ == null) {
              error_ = new global::Extensions.Api.CastChannel.AuthError();
            }
            input.ReadMessage(error_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Parsing starts from a DeviceAuthMessage with all three parts null.
    /// </summary>
    private static readonly pb::MessageParser<DeviceAuthMessage> _parser = new pb::MessageParser<DeviceAuthMessage>(() => new DeviceAuthMessage());
  }

}
#endregion Messages

#endregion Designer generated code
