/*
 * Provides protobuf support for an authentication challenge message: a reflection holder that
 * builds a file descriptor from embedded serialized data, a three-field message class, and the
 * signature and hash algorithm enums. AuthChallenge finds its descriptor through
 * CastChannelReflection.Descriptor, so the first access to either builds the descriptor for every
 * registered type at once. Sizing and writing go through CalculateSize and WriteTo, and parsing
 * goes through the static Parser, which creates an empty instance and fills it with
 * MergeFrom(CodedInputStream). Both enum fields are always written, but the nonce is written only
 * when it is non-empty.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Extensions.Api.CastChannel {

  /// <summary>Holder for reflection information generated from cast_channel.proto</summary>
  public static class CastChannelReflection {
    #region Descriptor
    /// <summary>
    /// Cached descriptor; it stays null until the Descriptor getter first runs, and the getter
    /// returns it without rebuilding after that.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get {
        if (descriptor == null) {
          // The base64 text is a serialized descriptor for the proto file. It is decoded here only
          // once and then handed to the protobuf runtime.
          byte[] descriptorData =
              global::System.Convert.FromBase64String(
                  string.Concat(
                    "ChJjYXN0X2NoYW5uZWwucHJvdG8SG2V4dGVuc2lvbnMuYXBpLmNhc3RfY2hh",
                    "bm5lbCLjAgoLQ2FzdE1lc3NhZ2USUgoQcHJvdG9jb2xfdmVyc2lvbhgBIAEo",
                    "DjI4LmV4dGVuc2lvbnMuYXBpLmNhc3RfY2hhbm5lbC5DYXN0TWVzc2FnZS5Q",
                    "cm90b2NvbFZlcnNpb24SEQoJc291cmNlX2lkGAIgASgJEhYKDmRlc3RpbmF0",
                    "aW9uX2lkGAMgASgJEhEKCW5hbWVzcGFjZRgEIAEoCRJKCgxwYXlsb2FkX3R5",
                    "cGUYBSABKA4yNC5leHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwuQ2FzdE1l",
                    "c3NhZ2UuUGF5bG9hZFR5cGUSFAoMcGF5bG9hZF91dGY4GAYgASgJEhYKDnBh",
                    "eWxvYWRfYmluYXJ5GAcgASgMIiEKD1Byb3RvY29sVmVyc2lvbhIOCgpDQVNU",
                    "VjJfMV8wEAAiJQoLUGF5bG9hZFR5cGUSCgoGU1RSSU5HEAASCgoGQklOQVJZ",
                    "EAEitwEKDUF1dGhDaGFsbGVuZ2USTAoTc2lnbmF0dXJlX2FsZ29yaXRobRgB",
                    "IAEoDjIvLmV4dGVuc2lvbnMuYXBpLmNhc3RfY2hhbm5lbC5TaWduYXR1cmVB",
                    "bGdvcml0aG0SFAoMc2VuZGVyX25vbmNlGAIgASgMEkIKDmhhc2hfYWxnb3Jp",
                    "dGhtGAMgASgOMiouZXh0ZW5zaW9ucy5hcGkuY2FzdF9jaGFubmVsLkhhc2hB",
                    "bGdvcml0aG0imQIKDEF1dGhSZXNwb25zZRIRCglzaWduYXR1cmUYASABKAwS",
                    "HwoXY2xpZW50X2F1dGhfY2VydGlmaWNhdGUYAiABKAwSIAoYaW50ZXJtZWRp",
                    "YXRlX2NlcnRpZmljYXRlGAMgAygMEkwKE3NpZ25hdHVyZV9hbGdvcml0aG0Y",
                    "BCABKA4yLy5leHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwuU2lnbmF0dXJl",
                    "QWxnb3JpdGhtEhQKDHNlbmRlcl9ub25jZRgFIAEoDBJCCg5oYXNoX2FsZ29y",
                    "aXRobRgGIAEoDjIqLmV4dGVuc2lvbnMuYXBpLmNhc3RfY2hhbm5lbC5IYXNo",
                    "QWxnb3JpdGhtEgsKA2NybBgHIAEoDCKjAQoJQXV0aEVycm9yEkQKCmVycm9y",
                    "X3R5cGUYASABKA4yMC5leHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwuQXV0",
                    "aEVycm9yLkVycm9yVHlwZSJQCglFcnJvclR5cGUSEgoOSU5URVJOQUxfRVJS",
                    "T1IQABIKCgZOT19UTFMQARIjCh9TSUdOQVRVUkVfQUxHT1JJVEhNX1VOQVZB",
                    "SUxBQkxFEAIixgEKEURldmljZUF1dGhNZXNzYWdlEj0KCWNoYWxsZW5nZRgB",
                    "IAEoCzIqLmV4dGVuc2lvbnMuYXBpLmNhc3RfY2hhbm5lbC5BdXRoQ2hhbGxl",
                    "bmdlEjsKCHJlc3BvbnNlGAIgASgLMikuZXh0ZW5zaW9ucy5hcGkuY2FzdF9j",
                    "aGFubmVsLkF1dGhSZXNwb25zZRI1CgVlcnJvchgDIAEoCzImLmV4dGVuc2lv",
                    "bnMuYXBpLmNhc3RfY2hhbm5lbC5BdXRoRXJyb3IqSgoSU2lnbmF0dXJlQWxn",
                    "b3JpdGhtEg8KC1VOU1BFQ0lGSUVEEAASEwoPUlNBU1NBX1BLQ1MxdjE1EAES",
                    "DgoKUlNBU1NBX1BTUxACKiUKDUhhc2hBbGdvcml0aG0SCAoEU0hBMRAAEgoK",
                    "BlNIQTI1NhABYgZwcm90bzM="));
          // The empty array means the file imports no other descriptors. The type info lists the
          // two top-level enums and then five message types. This order sets the MessageTypes
          // indexes, so AuthChallenge, as the second entry, is reached at index 1.
          descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
              new pbr::FileDescriptor[] { },
              new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Extensions.Api.CastChannel.SignatureAlgorithm), typeof(global::Extensions.Api.CastChannel.HashAlgorithm), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.CastMessage), global::Extensions.Api.CastChannel.CastMessage.Parser, new[]{ "ProtocolVersion", "SourceId", "DestinationId", "Namespace", "PayloadType", "PayloadUtf8", "PayloadBinary" }, null, new[]{ typeof(global::Extensions.Api.CastChannel.CastMessage.Types.ProtocolVersion), typeof(global::Extensions.Api.CastChannel.CastMessage.Types.PayloadType) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.AuthChallenge), global::Extensions.Api.CastChannel.AuthChallenge.Parser, new[]{ "SignatureAlgorithm", "SenderNonce", "HashAlgorithm" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.AuthResponse), global::Extensions.Api.CastChannel.AuthResponse.Parser, new[]{ "Signature", "ClientAuthCertificate", "IntermediateCertificate", "SignatureAlgorithm", "SenderNonce", "HashAlgorithm", "Crl" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.AuthError), global::Extensions.Api.CastChannel.AuthError.Parser, new[]{ "ErrorType" }, null, new[]{ typeof(global::Extensions.Api.CastChannel.AuthError.Types.ErrorType) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.DeviceAuthMessage), global::Extensions.Api.CastChannel.DeviceAuthMessage.Parser, new[]{ "Challenge", "Response", "Error" }, null, null, null)
          }));
        }
        // Later calls skip the build and return the cached instance.
        return descriptor;
      }
    }
    #endregion

  }
  #region Messages
  /// <summary>
  /// Protobuf message with a signature algorithm, a sender nonce and a hash algorithm. All three
  /// are plain mutable fields with no validation except the null check on the nonce.
  /// </summary>
  public sealed class AuthChallenge : pb::IMessage<AuthChallenge> {
    /// <summary>
    /// A single shared parser for the type; its factory supplies the blank instance that parsing
    /// merges into.
    /// </summary>
    private static readonly pb::MessageParser<AuthChallenge> _parser = new pb::MessageParser<AuthChallenge>(() => new AuthChallenge());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AuthChallenge> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 depends on the registration order in CastChannelReflection; reordering that list
      // would give this class another type's descriptor.
      get { return global::Extensions.Api.CastChannel.CastChannelReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthChallenge() {
    }

    /// <summary>
    /// Copy constructor used by Clone. The enums are value copies, and the nonce field is assigned
    /// the same ByteString reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthChallenge(AuthChallenge other) : this() {
      signatureAlgorithm_ = other.signatureAlgorithm_;
      senderNonce_ = other.senderNonce_;
      hashAlgorithm_ = other.hashAlgorithm_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public AuthChallenge Clone() {
      return new AuthChallenge(this);
    }

    /// <summary>Field number for the "signature_algorithm" field.</summary>
    public const int SignatureAlgorithmFieldNumber = 1;
    /// <summary>
    /// The default is RsassaPkcs1V15 (1), not the zero value, so a new instance does not report
    /// Unspecified.
    /// </summary>
    private global::Extensions.Api.CastChannel.SignatureAlgorithm signatureAlgorithm_ = global::Extensions.Api.CastChannel.SignatureAlgorithm.RsassaPkcs1V15;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.SignatureAlgorithm SignatureAlgorithm {
      get { return signatureAlgorithm_; }
      set {
        signatureAlgorithm_ = value;
      }
    }

    /// <summary>Field number for the "sender_nonce" field.</summary>
    public const int SenderNonceFieldNumber = 2;
    /// <summary>
    /// The nonce starts as the empty ByteString rather than null, so Length checks elsewhere never
    /// meet null.
    /// </summary>
    private pb::ByteString senderNonce_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString SenderNonce {
      get { return senderNonce_; }
      set {
        // A null nonce is rejected here, which keeps the non-null invariant that Equals,
        // GetHashCode and WriteTo rely on.
        senderNonce_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hash_algorithm" field.</summary>
    public const int HashAlgorithmFieldNumber = 3;
    /// <summary>
    /// Zero is Sha1, so a new instance defaults to Sha1.
    /// </summary>
    private global::Extensions.Api.CastChannel.HashAlgorithm hashAlgorithm_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Extensions.Api.CastChannel.HashAlgorithm HashAlgorithm {
      get { return hashAlgorithm_; }
      set {
        hashAlgorithm_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // A non-AuthChallenge argument becomes null through the cast and so compares unequal.
      return Equals(other as AuthChallenge);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(AuthChallenge other) {
      // Null is never equal; the same reference is always equal without comparing fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SignatureAlgorithm != other.SignatureAlgorithm) return false;
      // ByteString's inequality operator compares contents, so two distinct nonces holding the
      // same bytes count as equal.
      if (SenderNonce != other.SenderNonce) return false;
      if (HashAlgorithm != other.HashAlgorithm) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Each field counts toward the hash only when it is non-zero or non-empty. For example,
      // Unspecified plus an empty nonce plus Sha1 gives 1.
      int hash = 1;
      if (SignatureAlgorithm != 0) hash ^= SignatureAlgorithm.GetHashCode();
      if (SenderNonce.Length != 0) hash ^= SenderNonce.GetHashCode();
      if (HashAlgorithm != 0) hash ^= HashAlgorithm.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Gives a JSON-like diagnostic text form of the message.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with wire type 0 (1 << 3 | 0). The signature algorithm is written even
      // when it is zero.
      output.WriteRawTag(8);
      output.WriteEnum((int) SignatureAlgorithm);
      // Tag 18 is field 2 with wire type 2 (2 << 3 | 2). An empty nonce is left out entirely.
      if (SenderNonce.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(SenderNonce);
      }
      // Tag 24 is field 3 as a varint (3 << 3 | 0). Like the signature algorithm, it is always
      // written, so the default Sha1 is encoded explicitly.
      output.WriteRawTag(24);
      output.WriteEnum((int) HashAlgorithm);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each tag here fits in one byte, hence the 1. These conditions must match WriteTo exactly,
      // or the computed size will not match the bytes written.
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) SignatureAlgorithm);
      if (SenderNonce.Length != 0) {
        // ComputeBytesSize includes the length prefix. For example, a 16-byte nonce gives 1 + (1 +
        // 16) = 18.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(SenderNonce);
      }
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) HashAlgorithm);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(AuthChallenge other) {
      // Merging null leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-zero or non-empty values overwrite. For example, merging a source with
      // Unspecified keeps this instance's current signature algorithm.
      if (other.SignatureAlgorithm != 0) {
        SignatureAlgorithm = other.SignatureAlgorithm;
      }
      if (other.SenderNonce.Length != 0) {
        SenderNonce = other.SenderNonce;
      }
      if (other.HashAlgorithm != 0) {
        HashAlgorithm = other.HashAlgorithm;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Repeated tags overwrite
      // earlier values, so the last one wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields with unknown tags are skipped and not kept, so they are lost if the message
            // is written out again.
            input.SkipLastField();
            break;
          case 8: {
            // The enum value is cast without a range check, so an unknown number is stored as is.
            signatureAlgorithm_ = (global::Extensions.Api.CastChannel.SignatureAlgorithm) input.ReadEnum();
            break;
          }
          case 18: {
            // This goes through the property, so the nonce also passes the null check during
            // parsing.
            SenderNonce = input.ReadBytes();
            break;
          }
          case 24: {
            hashAlgorithm_ = (global::Extensions.Api.CastChannel.HashAlgorithm) input.ReadEnum();
            break;
          }
        }
      }
    }

  }
  #endregion
  #region Enums
  /// <summary>
  /// The OriginalName attributes map each member to its proto name for reflection and JSON. The
  /// numbers are the values carried on the wire.
  /// </summary>
  public enum SignatureAlgorithm {
    [pbr::OriginalName("UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("RSASSA_PKCS1v15")] RsassaPkcs1V15 = 1,
    [pbr::OriginalName("RSASSA_PSS")] RsassaPss = 2,
  }

  /// <summary>
  /// Sha1 is 0, which is the value MergeFrom and GetHashCode treat as unset.
  /// </summary>
  public enum HashAlgorithm {
    [pbr::OriginalName("SHA1")] Sha1 = 0,
    [pbr::OriginalName("SHA256")] Sha256 = 1,
  }

  #endregion

}

#endregion Designer generated code
