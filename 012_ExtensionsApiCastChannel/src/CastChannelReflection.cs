/*
 * Exposes the file descriptor for CastChannel.proto, which the message classes index by position
 * to reach their own descriptors; the getter returns the static field as it stands.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Extensions.Api.CastChannel {

  /// <summary>
  /// Holder for reflection information generated from CastChannel.proto
  /// </summary>
  public static partial class CastChannelReflection {

    #region Descriptor
    /// <summary>File descriptor for CastChannel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;
  }
  #endregion
}

#endregion Designer generated code
