/*
 * Builds the protobuf file descriptor for the cast-channel logging schema once per process and
 * exposes it through a static property. The static constructor decodes an embedded base64 blob
 * holding the serialized descriptor. It then hands the bytes to the Google.Protobuf reflection
 * layer together with the CLR enum types and, for each message class, its parser and property
 * names. Message classes such as SocketEvent read their own MessageDescriptor out of this shared
 * descriptor by index. The order of types registered here and the order of definitions inside the
 * blob therefore have to agree.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Extensions.Api.CastChannel.Proto {

  /// <summary>Holder for reflection information generated from logging.proto</summary>
  public static class LoggingReflection {

    #region Descriptor
    /// <summary>
    /// Set exactly once, by the static constructor, and never reassigned. The CLR runs the static
    /// constructor before the first access to any static member, so callers of Descriptor never see
    /// this unset.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Entry point for reflection over the logging schema. Message types, enums and their fields
    /// are looked up through MessageTypes and EnumTypes on the returned object, and those indexes
    /// follow the registration order given below.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

	/// <summary>
	/// Runs at most once, on the first use of the class, and the runtime serializes that run across
	/// threads, so no locking is needed. If anything in it throws, the exception surfaces as a
	/// TypeInitializationException on that access and on every later one. Each message class that
	/// reads its descriptor through here then fails the same way.
	/// </summary>
	static LoggingReflection() {
      // The serialized descriptor is split into fixed-length pieces and joined before decoding.
      // Editing a piece by hand breaks either the base64 decode, which throws FormatException, or
      // the descriptor parse that follows. Any schema change has to update this blob and the
      // message classes together.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg1sb2dnaW5nLnByb3RvEiFleHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwu",
            "cHJvdG8i/QQKC1NvY2tldEV2ZW50EjoKBHR5cGUYASABKA4yLC5leHRlbnNp",
            "b25zLmFwaS5jYXN0X2NoYW5uZWwucHJvdG8uRXZlbnRUeXBlEhgKEHRpbWVz",
            "dGFtcF9taWNyb3MYAiABKAMSDwoHZGV0YWlscxgDIAEoCRIYChBuZXRfcmV0",
            "dXJuX3ZhbHVlGAQgASgFEhkKEW1lc3NhZ2VfbmFtZXNwYWNlGAUgASgJEkIK",
            "C3JlYWR5X3N0YXRlGAYgASgOMi0uZXh0ZW5zaW9ucy5hcGkuY2FzdF9jaGFu",
            "bmVsLnByb3RvLlJlYWR5U3RhdGUSTAoQY29ubmVjdGlvbl9zdGF0ZRgHIAEo",
            "DjIyLmV4dGVuc2lvbnMuYXBpLmNhc3RfY2hhbm5lbC5wcm90by5Db25uZWN0",
            "aW9uU3RhdGUSQAoKcmVhZF9zdGF0ZRgIIAEoDjIsLmV4dGVuc2lvbnMuYXBp",
            "LmNhc3RfY2hhbm5lbC5wcm90by5SZWFkU3RhdGUSQgoLd3JpdGVfc3RhdGUY",
            "CSABKA4yLS5leHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwucHJvdG8uV3Jp",
            "dGVTdGF0ZRJCCgtlcnJvcl9zdGF0ZRgKIAEoDjItLmV4dGVuc2lvbnMuYXBp",
            "LmNhc3RfY2hhbm5lbC5wcm90by5FcnJvclN0YXRlEl4KGmNoYWxsZW5nZV9y",
            "ZXBseV9lcnJvcl90eXBlGAsgASgOMjouZXh0ZW5zaW9ucy5hcGkuY2FzdF9j",
            "aGFubmVsLnByb3RvLkNoYWxsZW5nZVJlcGx5RXJyb3JUeXBlEhYKDm5zc19l",
            "cnJvcl9jb2RlGAwgASgFIvQBChVBZ2dyZWdhdGVkU29ja2V0RXZlbnQSCgoC",
            "aWQYASABKAUSEwoLZW5kcG9pbnRfaWQYAiABKAUSSQoRY2hhbm5lbF9hdXRo",
            "X3R5cGUYAyABKA4yLi5leHRlbnNpb25zLmFwaS5jYXN0X2NoYW5uZWwucHJv",
            "dG8uQ2hhbm5lbEF1dGgSRAoMc29ja2V0X2V2ZW50GAQgAygLMi4uZXh0ZW5z",
            "aW9ucy5hcGkuY2FzdF9jaGFubmVsLnByb3RvLlNvY2tldEV2ZW50EhIKCmJ5",
            "dGVzX3JlYWQYBSABKAMSFQoNYnl0ZXNfd3JpdHRlbhgGIAEoAyKxAQoDTG9n",
            "ElkKF2FnZ3JlZ2F0ZWRfc29ja2V0X2V2ZW50GAEgAygLMjguZXh0ZW5zaW9u",
            "cy5hcGkuY2FzdF9jaGFubmVsLnByb3RvLkFnZ3JlZ2F0ZWRTb2NrZXRFdmVu",
            "dBIsCiRudW1fZXZpY3RlZF9hZ2dyZWdhdGVkX3NvY2tldF9ldmVudHMYAiAB",
            "KAUSIQoZbnVtX2V2aWN0ZWRfc29ja2V0X2V2ZW50cxgDIAEoBSrABgoJRXZl",
            "bnRUeXBlEhYKEkVWRU5UX1RZUEVfVU5LTk9XThAAEhcKE0NBU1RfU09DS0VU",
            "X0NSRUFURUQQARIXChNSRUFEWV9TVEFURV9DSEFOR0VEEAISHAoYQ09OTkVD",
            "VElPTl9TVEFURV9DSEFOR0VEEAMSFgoSUkVBRF9TVEFURV9DSEFOR0VEEAQS",
            "FwoTV1JJVEVfU1RBVEVfQ0hBTkdFRBAFEhcKE0VSUk9SX1NUQVRFX0NIQU5H",
            "RUQQBhISCg5DT05ORUNUX0ZBSUxFRBAHEhYKElRDUF9TT0NLRVRfQ09OTkVD",
            "VBAIEh0KGVRDUF9TT0NLRVRfU0VUX0tFRVBfQUxJVkUQCRIYChRTU0xfQ0VS",
            "VF9XSElURUxJU1RFRBAKEhYKElNTTF9TT0NLRVRfQ09OTkVDVBALEhUKEVNT",
            "TF9JTkZPX09CVEFJTkVEEAwSGwoXREVSX0VOQ09ERURfQ0VSVF9PQlRBSU4Q",
            "DRIcChhSRUNFSVZFRF9DSEFMTEVOR0VfUkVQTFkQDhIYChRBVVRIX0NIQUxM",
            "RU5HRV9SRVBMWRAPEhUKEUNPTk5FQ1RfVElNRURfT1VUEBASFwoTU0VORF9N",
            "RVNTQUdFX0ZBSUxFRBAREhQKEE1FU1NBR0VfRU5RVUVVRUQQEhIQCgxTT0NL",
            "RVRfV1JJVEUQExITCg9NRVNTQUdFX1dSSVRURU4QFBIPCgtTT0NLRVRfUkVB",
            "RBAVEhAKDE1FU1NBR0VfUkVBRBAWEhEKDVNPQ0tFVF9DTE9TRUQQGRIfChtT",
            "U0xfQ0VSVF9FWENFU1NJVkVfTElGRVRJTUUQGhIbChdDSEFOTkVMX1BPTElD",
            "WV9FTkZPUkNFRBAbEh8KG1RDUF9TT0NLRVRfQ09OTkVDVF9DT01QTEVURRAc",
            "Eh8KG1NTTF9TT0NLRVRfQ09OTkVDVF9DT01QTEVURRAdEh0KGVNTTF9TT0NL",
            "RVRfQ09OTkVDVF9GQUlMRUQQHhIeChpTRU5EX0FVVEhfQ0hBTExFTkdFX0ZB",
            "SUxFRBAfEiAKHEFVVEhfQ0hBTExFTkdFX1JFUExZX0lOVkFMSUQQIBIUChBQ",
            "SU5HX1dSSVRFX0VSUk9SECEqPgoLQ2hhbm5lbEF1dGgSFAoQU1NMX1VOS05P",
            "V05fWkVSTxAAEgcKA1NTTBABEhAKDFNTTF9WRVJJRklFRBACKqMBCgpSZWFk",
            "eVN0YXRlEhwKGFJFQURZX1NUQVRFX1VOS05PV05fWkVSTxAAEhQKEFJFQURZ",
            "X1NUQVRFX05PTkUQARIaChZSRUFEWV9TVEFURV9DT05ORUNUSU5HEAISFAoQ",
            "UkVBRFlfU1RBVEVfT1BFThADEhcKE1JFQURZX1NUQVRFX0NMT1NJTkcQBBIW",
            "ChJSRUFEWV9TVEFURV9DTE9TRUQQBSqsAwoPQ29ubmVjdGlvblN0YXRlEhsK",
            "F0NPTk5fU1RBVEVfVU5LTk9XTl9aRVJPEAASFgoSQ09OTl9TVEFURV9VTktO",
            "T1dOEAESGgoWQ09OTl9TVEFURV9UQ1BfQ09OTkVDVBACEiMKH0NPTk5fU1RB",
            "VEVfVENQX0NPTk5FQ1RfQ09NUExFVEUQAxIaChZDT05OX1NUQVRFX1NTTF9D",
            "T05ORUNUEAQSIwofQ09OTl9TVEFURV9TU0xfQ09OTkVDVF9DT01QTEVURRAF",
            "EiIKHkNPTk5fU1RBVEVfQVVUSF9DSEFMTEVOR0VfU0VORBAGEisKJ0NPTk5f",
            "U1RBVEVfQVVUSF9DSEFMTEVOR0VfU0VORF9DT01QTEVURRAHEiwKKENPTk5f",
            "U1RBVEVfQVVUSF9DSEFMTEVOR0VfUkVQTFlfQ09NUExFVEUQCBIcChhDT05O",
            "X1NUQVRFX1NUQVJUX0NPTk5FQ1QQCRIXChNDT05OX1NUQVRFX0ZJTklTSEVE",
            "EGQSFAoQQ09OTl9TVEFURV9FUlJPUhBlEhYKEkNPTk5fU1RBVEVfVElNRU9V",
            "VBBmKsIBCglSZWFkU3RhdGUSGwoXUkVBRF9TVEFURV9VTktOT1dOX1pFUk8Q",
            "ABIWChJSRUFEX1NUQVRFX1VOS05PV04QARITCg9SRUFEX1NUQVRFX1JFQUQQ",
            "AhIcChhSRUFEX1NUQVRFX1JFQURfQ09NUExFVEUQAxIaChZSRUFEX1NUQVRF",
            "X0RPX0NBTExCQUNLEAQSGwoXUkVBRF9TVEFURV9IQU5ETEVfRVJST1IQBRIU",
            "ChBSRUFEX1NUQVRFX0VSUk9SEGQq4gEKCldyaXRlU3RhdGUSHAoYV1JJVEVf",
            "U1RBVEVfVU5LTk9XTl9aRVJPEAASFwoTV1JJVEVfU1RBVEVfVU5LTk9XThAB",
            "EhUKEVdSSVRFX1NUQVRFX1dSSVRFEAISHgoaV1JJVEVfU1RBVEVfV1JJVEVf",
            "Q09NUExFVEUQAxIbChdXUklURV9TVEFURV9ET19DQUxMQkFDSxAEEhwKGFdS",
            "SVRFX1NUQVRFX0hBTkRMRV9FUlJPUhAFEhUKEVdSSVRFX1NUQVRFX0VSUk9S",
            "EGQSFAoQV1JJVEVfU1RBVEVfSURMRRBlKvsCCgpFcnJvclN0YXRlEh4KGkNI",
            "QU5ORUxfRVJST1JfVU5LTk9XTl9aRVJPEAASFgoSQ0hBTk5FTF9FUlJPUl9O",
            "T05FEAESIgoeQ0hBTk5FTF9FUlJPUl9DSEFOTkVMX05PVF9PUEVOEAISJgoi",
            "Q0hBTk5FTF9FUlJPUl9BVVRIRU5USUNBVElPTl9FUlJPUhADEh8KG0NIQU5O",
            "RUxfRVJST1JfQ09OTkVDVF9FUlJPUhAEEh4KGkNIQU5ORUxfRVJST1JfU09D",
            "S0VUX0VSUk9SEAUSIQodQ0hBTk5FTF9FUlJPUl9UUkFOU1BPUlRfRVJST1IQ",
            "BhIhCh1DSEFOTkVMX0VSUk9SX0lOVkFMSURfTUVTU0FHRRAHEiQKIENIQU5O",
            "RUxfRVJST1JfSU5WQUxJRF9DSEFOTkVMX0lEEAgSIQodQ0hBTk5FTF9FUlJP",
            "Ul9DT05ORUNUX1RJTUVPVVQQCRIZChVDSEFOTkVMX0VSUk9SX1VOS05PV04Q",
            "CirYBgoXQ2hhbGxlbmdlUmVwbHlFcnJvclR5cGUSJgoiQ0hBTExFTkdFX1JF",
            "UExZX0VSUk9SX1VOS05PV05fWkVSTxAAEh4KGkNIQUxMRU5HRV9SRVBMWV9F",
            "UlJPUl9OT05FEAESKQolQ0hBTExFTkdFX1JFUExZX0VSUk9SX1BFRVJfQ0VS",
            "VF9FTVBUWRACEiwKKENIQUxMRU5HRV9SRVBMWV9FUlJPUl9XUk9OR19QQVlM",
            "T0FEX1RZUEUQAxIkCiBDSEFMTEVOR0VfUkVQTFlfRVJST1JfTk9fUEFZTE9B",
            "RBAEEjAKLENIQUxMRU5HRV9SRVBMWV9FUlJPUl9QQVlMT0FEX1BBUlNJTkdf",
            "RkFJTEVEEAUSJwojQ0hBTExFTkdFX1JFUExZX0VSUk9SX01FU1NBR0VfRVJS",
            "T1IQBhIlCiFDSEFMTEVOR0VfUkVQTFlfRVJST1JfTk9fUkVTUE9OU0UQBxIv",
            "CitDSEFMTEVOR0VfUkVQTFlfRVJST1JfRklOR0VSUFJJTlRfTk9UX0ZPVU5E",
            "EAgSLQopQ0hBTExFTkdFX1JFUExZX0VSUk9SX0NFUlRfUEFSU0lOR19GQUlM",
            "RUQQCRI3CjNDSEFMTEVOR0VfUkVQTFlfRVJST1JfQ0VSVF9OT1RfU0lHTkVE",
            "X0JZX1RSVVNURURfQ0EQChIzCi9DSEFMTEVOR0VfUkVQTFlfRVJST1JfQ0FO",
            "Tk9UX0VYVFJBQ1RfUFVCTElDX0tFWRALEi8KK0NIQUxMRU5HRV9SRVBMWV9F",
            "UlJPUl9TSUdORURfQkxPQlNfTUlTTUFUQ0gQDBI7CjdDSEFMTEVOR0VfUkVQ",
            "TFlfRVJST1JfVExTX0NFUlRfVkFMSURJVFlfUEVSSU9EX1RPT19MT05HEA0S",
            "PQo5Q0hBTExFTkdFX1JFUExZX0VSUk9SX1RMU19DRVJUX1ZBTElEX1NUQVJU",
            "X0RBVEVfSU5fRlVUVVJFEA4SKgomQ0hBTExFTkdFX1JFUExZX0VSUk9SX1RM",
            "U19DRVJUX0VYUElSRUQQDxIlCiFDSEFMTEVOR0VfUkVQTFlfRVJST1JfQ1JM",
            "X0lOVkFMSUQQEBImCiJDSEFMTEVOR0VfUkVQTFlfRVJST1JfQ0VSVF9SRVZP",
            "S0VEEBFiBnByb3RvMw=="));
      // The empty array means the schema depends on no other descriptor file. The first array
      // registers eight enum types and the second registers three message types, each paired with
      // the definition at the same position in the blob. SocketEvent is listed first and so
      // becomes MessageTypes[0], which is what SocketEvent.Descriptor reads. Each name list gives,
      // in field order, the CLR property bound to each field. The three trailing nulls mean that
      // message has no oneof groups, nested enums or nested message types.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Extensions.Api.CastChannel.Proto.EventType), typeof(global::Extensions.Api.CastChannel.Proto.ChannelAuth), typeof(global::Extensions.Api.CastChannel.Proto.ReadyState), typeof(global::Extensions.Api.CastChannel.Proto.ConnectionState), typeof(global::Extensions.Api.CastChannel.Proto.ReadState), typeof(global::Extensions.Api.CastChannel.Proto.WriteState), typeof(global::Extensions.Api.CastChannel.Proto.ErrorState), typeof(global::Extensions.Api.CastChannel.Proto.ChallengeReplyErrorType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.Proto.SocketEvent), global::Extensions.Api.CastChannel.Proto.SocketEvent.Parser, new[]{ "Type", "TimestampMicros", "Details", "NetReturnValue", "MessageNamespace", "ReadyState", "ConnectionState", "ReadState", "WriteState", "ErrorState", "ChallengeReplyErrorType", "NssErrorCode" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent), global::Extensions.Api.CastChannel.Proto.AggregatedSocketEvent.Parser, new[]{ "Id", "EndpointId", "ChannelAuthType", "SocketEvent", "BytesRead", "BytesWritten" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Extensions.Api.CastChannel.Proto.Log), global::Extensions.Api.CastChannel.Proto.Log.Parser, new[]{ "AggregatedSocketEvent", "NumEvictedAggregatedSocketEvents", "NumEvictedSocketEvents" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
