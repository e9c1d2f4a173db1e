/*
 * Defines four Protocol Buffers messages for the coordinator's gRPC contract and a static holder
 * that builds their shared file descriptor from embedded bytes. Each message keeps its fields in
 * private backing fields and writes only non-default values, in field-number order, through
 * InternalWriteTo. CalculateSize returns the same byte count that InternalWriteTo produces, and
 * InternalMergeFrom reads the fields back while keeping unrecognized tags in _unknownFields so
 * they survive a round trip. JoinSessionInfo nests a JoinResult and a DeviceInfo, and JoinResult
 * nests a Timestamp, so clone, equality, size, write and merge all recurse into those children.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace CoordinatorService.Grpc {

  /// <summary>Holder for reflection information generated from Protos/SensorService.proto</summary>
  public static class SensorServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for Protos/SensorService.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once in the static constructor below; every message class's Descriptor property
    /// reads it through SensorServiceReflection.Descriptor, so the runtime runs that constructor
    /// before the first such read.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Builds the descriptor by turning the Base64 text into bytes and passing them to
    /// FromGeneratedCode together with the descriptors of the three well-known files this one
    /// imports: Empty, Wrappers and Timestamp.
    /// </summary>
    static SensorServiceReflection() {
      // The pieces are joined by string.Concat before decoding, so any edit to one piece changes
      // the decoded bytes; text that is not valid Base64 makes FromBase64String throw
      // FormatException, which reaches callers as a TypeInitializationException on first use of
      // the class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChpQcm90b3MvU2Vuc29yU2VydmljZS5wcm90bxIXY29vcmRpbmF0b3JzZXJ2",
            "aWNlLmdycGMaG2dvb2dsZS9wcm90b2J1Zi9lbXB0eS5wcm90bxoeZ29vZ2xl",
            "L3Byb3RvYnVmL3dyYXBwZXJzLnByb3RvGh9nb29nbGUvcHJvdG9idWYvdGlt",
            "ZXN0YW1wLnByb3RvIj4KHENhblN0YXJ0Sm9pbmluZ1Nlc3Npb25SZXN1bHQS",
            "HgoWam9pbmluZ1Nlc3Npb25DYW5TdGFydBgBIAEoCCKDAQoPSm9pblNlc3Np",
            "b25JbmZvEjcKCmpvaW5SZXN1bHQYASABKAsyIy5jb29yZGluYXRvcnNlcnZp",
            "Y2UuZ3JwYy5Kb2luUmVzdWx0EjcKCmRldmljZUluZm8YAiABKAsyIy5jb29y",
            "ZGluYXRvcnNlcnZpY2UuZ3JwYy5EZXZpY2VJbmZvIqsCCgpKb2luUmVzdWx0",
            "EhQKDGllZWVfYWRkcmVzcxgBIAEoBBIXCg9uZXR3b3JrX2FkZHJlc3MYAiAB",
            "KA0SPgoGc3RhdHVzGAMgASgOMi4uY29vcmRpbmF0b3JzZXJ2aWNlLmdycGMu",
            "Sm9pblJlc3VsdC5Kb2luU3RhdHVzEjIKDmpvaW5fZGF0ZV90aW1lGAQgASgL",
            "MhouZ29vZ2xlLnByb3RvYnVmLlRpbWVzdGFtcCJ6CgpKb2luU3RhdHVzEgsK",
            "B1N1Y2Nlc3MQABIKCgZGYWlsZWQQARIPCgtOZXR3b3JrRnVsbBACEhQKEE91",
            "dGRhdGVkU29mdHdhcmUQAxILCgdQZW5kaW5nEAQSCwoHVGltZW91dBAFEhIK",
            "DkhhcmR3YXJlRGVmZWN0EAYijAEKCkRldmljZUluZm8SFAoMaWVlZV9hZGRy",
            "ZXNzGAEgASgEEhcKD25ldHdvcmtfYWRkcmVzcxgCIAEoDRIYChBzb2Z0d2Fy",
            "ZV92ZXJzaW9uGAMgASgJEhgKEGhhcmR3YXJlX3ZlcnNpb24YBCABKAkSGwoT",
            "aGFzX2hhcmR3YXJlX2RlZmVjdBgFIAEoCDLOAQoNU2Vuc29yU2VydmljZRJU",
            "Cg5Kb2luaW5nU2Vzc2lvbhIWLmdvb2dsZS5wcm90b2J1Zi5FbXB0eRooLmNv",
            "b3JkaW5hdG9yc2VydmljZS5ncnBjLkpvaW5TZXNzaW9uSW5mbzABEmcKFkNh",
            "blN0YXJ0Sm9pbmluZ1Nlc3Npb24SFi5nb29nbGUucHJvdG9idWYuRW1wdHka",
            "NS5jb29yZGluYXRvcnNlcnZpY2UuZ3JwYy5DYW5TdGFydEpvaW5pbmdTZXNz",
            "aW9uUmVzdWx0QhqqAhdDb29yZGluYXRvclNlcnZpY2UuR3JwY2IGcHJvdG8z"));
      // The GeneratedClrTypeInfo entries are matched to messages by position, from
      // CanStartJoiningSessionResult at 0 to DeviceInfo at 3, which are the same MessageTypes
      // indexes the classes read; each entry also lists the property names in field-number order
      // and, for JoinResult only, its nested JoinStatus enum, so reordering either list would
      // mismatch reflection-based access such as JSON formatting.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Google.Protobuf.WellKnownTypes.EmptyReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.WrappersReflection.Descriptor, global::Google.Protobuf.WellKnownTypes.TimestampReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::CoordinatorService.Grpc.CanStartJoiningSessionResult), global::CoordinatorService.Grpc.CanStartJoiningSessionResult.Parser, new[]{ "JoiningSessionCanStart" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::CoordinatorService.Grpc.JoinSessionInfo), global::CoordinatorService.Grpc.JoinSessionInfo.Parser, new[]{ "JoinResult", "DeviceInfo" }, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::CoordinatorService.Grpc.JoinResult), global::CoordinatorService.Grpc.JoinResult.Parser, new[]{ "IeeeAddress", "NetworkAddress", "Status", "JoinDateTime" }, null, new[]{ typeof(global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus) }, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::CoordinatorService.Grpc.DeviceInfo), global::CoordinatorService.Grpc.DeviceInfo.Parser, new[]{ "IeeeAddress", "NetworkAddress", "SoftwareVersion", "HardwareVersion", "HasHardwareDefect" }, null, null, null, null)
          }));
    }
    #endregion

  }
#region Messages
/// <summary>
/// Carries one flag as field 1; false is the default and is never written, so an empty payload
/// parses to a message whose flag is false.
/// </summary>
public sealed class CanStartJoiningSessionResult : pb::IMessage<CanStartJoiningSessionResult>, pb::IBufferMessage
{
    /// <summary>
    /// Shared parser whose factory lambda creates a fresh instance for every parse, so parsed
    /// messages never share state with one another.
    /// </summary>
    private static readonly pb::MessageParser<CanStartJoiningSessionResult> _parser = new pb::MessageParser<CanStartJoiningSessionResult>(() => new CanStartJoiningSessionResult());
    /// <summary>
    /// Stays null until a parse or merge meets a tag this class does not handle; writing, sizing,
    /// equality and hashing all include it when present, so unrecognized data is kept through a
    /// read-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CanStartJoiningSessionResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 0 is this class's position in the type list registered by SensorServiceReflection.
      get { return global::CoordinatorService.Grpc.SensorServiceReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CanStartJoiningSessionResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CanStartJoiningSessionResult(CanStartJoiningSessionResult other) : this() {
      joiningSessionCanStart_ = other.joiningSessionCanStart_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CanStartJoiningSessionResult Clone() {
      return new CanStartJoiningSessionResult(this);
    }

    /// <summary>Field number for the "joiningSessionCanStart" field.</summary>
    public const int JoiningSessionCanStartFieldNumber = 1;
    private bool joiningSessionCanStart_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool JoiningSessionCanStart {
      get { return joiningSessionCanStart_; }
      set {
        joiningSessionCanStart_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // A non-matching type becomes null through the as cast, and the typed overload returns false
      // for null.
      return Equals(other as CanStartJoiningSessionResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CanStartJoiningSessionResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (JoiningSessionCanStart != other.JoiningSessionCanStart) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default values; for example, with no unknown fields a
      // false flag gives 1, while a true flag gives 1 ^ 1 = 0 because true hashes to 1.
      int hash = 1;
      if (JoiningSessionCanStart != false) hash ^= JoiningSessionCanStart.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON text through JsonFormatter.ToDiagnosticString, using the field
      // names from the descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands this message to the stream, which calls back into InternalWriteTo through the
      // IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (JoiningSessionCanStart != false) {
        // Tag 8 is field 1 with the varint wire type: (1 << 3) | 0.
        output.WriteRawTag(8);
        output.WriteBool(JoiningSessionCanStart);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (JoiningSessionCanStart != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CanStartJoiningSessionResult other) {
      if (other == null) {
        return;
      }
      if (other.JoiningSessionCanStart != false) {
        JoiningSessionCanStart = other.JoiningSessionCanStart;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            JoiningSessionCanStart = input.ReadBool();
            break;
          }
        }
      }
    }

  }

/// <summary>
/// Pairs a JoinResult with a DeviceInfo as fields 1 and 2; either one may be null, which means the
/// field is absent and is not written.
/// </summary>
public sealed class JoinSessionInfo : pb::IMessage<JoinSessionInfo>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<JoinSessionInfo> _parser = new pb::MessageParser<JoinSessionInfo>(() => new JoinSessionInfo());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<JoinSessionInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 1 is this class's position in the type list registered by SensorServiceReflection.
      get { return global::CoordinatorService.Grpc.SensorServiceReflection.Descriptor.MessageTypes[1]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinSessionInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinSessionInfo(JoinSessionInfo other) : this() {
      // Nested messages are cloned rather than shared, so editing the copy's JoinResult or
      // DeviceInfo leaves the source untouched.
      joinResult_ = other.joinResult_ != null ? other.joinResult_.Clone() : null;
      deviceInfo_ = other.deviceInfo_ != null ? other.deviceInfo_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinSessionInfo Clone() {
      return new JoinSessionInfo(this);
    }

    /// <summary>Field number for the "joinResult" field.</summary>
    public const int JoinResultFieldNumber = 1;
    private global::CoordinatorService.Grpc.JoinResult joinResult_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::CoordinatorService.Grpc.JoinResult JoinResult {
      get { return joinResult_; }
      set {
        // Accepts null, which removes the field from the output and makes it compare equal only to
        // another null.
        joinResult_ = value;
      }
    }

    /// <summary>Field number for the "deviceInfo" field.</summary>
    public const int DeviceInfoFieldNumber = 2;
    private global::CoordinatorService.Grpc.DeviceInfo deviceInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::CoordinatorService.Grpc.DeviceInfo DeviceInfo {
      get { return deviceInfo_; }
      set {
        // Same null rule as JoinResult: null means the field is absent.
        deviceInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as JoinSessionInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(JoinSessionInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Children compare through their own Equals field by field, and the static Equals treats two
      // nulls as equal and a null with a non-null as unequal.
      if (!Equals(JoinResult, other.JoinResult)) return false;
      if (!Equals(DeviceInfo, other.DeviceInfo)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only present children contribute, so a holder with both children null and no unknown
      // fields hashes to 1.
      if (joinResult_ != null) hash ^= JoinResult.GetHashCode();
      if (deviceInfo_ != null) hash ^= DeviceInfo.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (joinResult_ != null) {
        // Tag 10 is field 1 with the length-delimited wire type, (1 << 3) | 2; WriteMessage writes
        // the child's size and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(JoinResult);
      }
      if (deviceInfo_ != null) {
        // Tag 18 is field 2 with the length-delimited wire type: (2 << 3) | 2.
        output.WriteRawTag(18);
        output.WriteMessage(DeviceInfo);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (joinResult_ != null) {
        // One tag byte plus ComputeMessageSize, which counts both the length prefix and the
        // child's body; a 20-byte JoinResult therefore adds 1 + 1 + 20 = 22.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(JoinResult);
      }
      if (deviceInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceInfo);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(JoinSessionInfo other) {
      if (other == null) {
        return;
      }
      // Merges recursively: a missing child is created empty first, and an existing child keeps
      // any field that other's child leaves at its default.
      if (other.joinResult_ != null) {
        if (joinResult_ == null) {
          JoinResult = new global::CoordinatorService.Grpc.JoinResult();
        }
        JoinResult.MergeFrom(other.JoinResult);
      }
      if (other.deviceInfo_ != null) {
        if (deviceInfo_ == null) {
          DeviceInfo = new global::CoordinatorService.Grpc.DeviceInfo();
        }
        DeviceInfo.MergeFrom(other.DeviceInfo);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // An existing JoinResult is reused, so a second occurrence of tag 10 in the input
            // merges into the first instead of replacing it.
            if (joinResult_ == null) {
              JoinResult = new global::CoordinatorService.Grpc.JoinResult();
            }
            input.ReadMessage(JoinResult);
            break;
          }
          case 18: {
            // Same reuse rule for tag 18: repeated DeviceInfo occurrences merge field by field.
            if (deviceInfo_ == null) {
              DeviceInfo = new global::CoordinatorService.Grpc.DeviceInfo();
            }
            input.ReadMessage(DeviceInfo);
            break;
          }
        }
      }
    }

  }

/// <summary>
/// Outcome of one device's join: its addresses, the join status and when it joined.
/// </summary>
public sealed class JoinResult : pb::IMessage<JoinResult>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<JoinResult> _parser = new pb::MessageParser<JoinResult>(() => new JoinResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<JoinResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 2 is this class's position in the type list registered by SensorServiceReflection.
      get { return global::CoordinatorService.Grpc.SensorServiceReflection.Descriptor.MessageTypes[2]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinResult(JoinResult other) : this() {
      // The two addresses and the enum are copied by value; only the Timestamp needs a Clone to
      // stay separate from the source.
      ieeeAddress_ = other.ieeeAddress_;
      networkAddress_ = other.networkAddress_;
      status_ = other.status_;
      joinDateTime_ = other.joinDateTime_ != null ? other.joinDateTime_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public JoinResult Clone() {
      return new JoinResult(this);
    }

    /// <summary>Field number for the "ieee_address" field.</summary>
    public const int IeeeAddressFieldNumber = 1;
    /// <summary>
    /// Sent as a uint64 varint; 0 counts as unset, so it is neither written nor copied by
    /// MergeFrom.
    /// </summary>
    private ulong ieeeAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong IeeeAddress {
      get { return ieeeAddress_; }
      set {
        ieeeAddress_ = value;
      }
    }

    /// <summary>Field number for the "network_address" field.</summary>
    public const int NetworkAddressFieldNumber = 2;
    /// <summary>
    /// Sent as a uint32 varint; an address of 0 is skipped on write, so it reads back as 0 whether
    /// it was sent or not.
    /// </summary>
    private uint networkAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint NetworkAddress {
      get { return networkAddress_; }
      set {
        networkAddress_ = value;
      }
    }

    /// <summary>Field number for the "status" field.</summary>
    public const int StatusFieldNumber = 3;
    /// <summary>
    /// Starts at Unknown, the zero value, which InternalWriteTo skips and MergeFrom does not copy.
    /// </summary>
    private global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus status_ = global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    /// <summary>Field number for the "join_date_time" field.</summary>
    public const int JoinDateTimeFieldNumber = 4;
    /// <summary>
    /// Null means absent; when it is set, the Timestamp is written as a nested message under tag
    /// 34.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp joinDateTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Google.Protobuf.WellKnownTypes.Timestamp JoinDateTime {
      get { return joinDateTime_; }
      set {
        joinDateTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as JoinResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(JoinResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Scalars and the enum are compared directly, and the Timestamp is compared through its own
      // Equals, so a null matches only another null.
      if (IeeeAddress != other.IeeeAddress) return false;
      if (NetworkAddress != other.NetworkAddress) return false;
      if (Status != other.Status) return false;
      if (!Equals(JoinDateTime, other.JoinDateTime)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Each non-default field XORs its hash into the running value, so a message with all
      // defaults and no unknown fields hashes to 1.
      if (IeeeAddress != 0UL) hash ^= IeeeAddress.GetHashCode();
      if (NetworkAddress != 0) hash ^= NetworkAddress.GetHashCode();
      if (Status != global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus.Unknown) hash ^= Status.GetHashCode();
      if (joinDateTime_ != null) hash ^= JoinDateTime.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (IeeeAddress != 0UL) {
        output.WriteRawTag(8);
        // Tag 8: field 1, varint. WriteUInt64 uses one byte per 7 bits of value, up to 10 bytes
        // for a full 64-bit address.
        output.WriteUInt64(IeeeAddress);
      }
      if (NetworkAddress != 0) {
        // Tag 16 is field 2 with the varint wire type: (2 << 3) | 0.
        output.WriteRawTag(16);
        output.WriteUInt32(NetworkAddress);
      }
      if (Status != global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus.Unknown) {
        // Tag 24 is field 3 with the varint wire type: (3 << 3) | 0.
        output.WriteRawTag(24);
        // The enum is written as its int value, so any number stored in Status is written whether
        // or not it has a named member.
        output.WriteEnum((int) Status);
      }
      if (joinDateTime_ != null) {
        // Tag 34 is field 4 with the length-delimited wire type: (4 << 3) | 2.
        output.WriteRawTag(34);
        output.WriteMessage(JoinDateTime);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (IeeeAddress != 0UL) {
        // For example, an IeeeAddress of 300 needs 9 bits and therefore two varint bytes, so this
        // adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(IeeeAddress);
      }
      if (NetworkAddress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NetworkAddress);
      }
      if (Status != global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus.Unknown) {
        // Sized from the int value; a Status of 6 costs one tag byte and one value byte, 1 + 1 =
        // 2.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Status);
      }
      if (joinDateTime_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(JoinDateTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(JoinResult other) {
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so an other whose Status is Unknown leaves this Status
      // unchanged.
      if (other.IeeeAddress != 0UL) {
        IeeeAddress = other.IeeeAddress;
      }
      if (other.NetworkAddress != 0) {
        NetworkAddress = other.NetworkAddress;
      }
      if (other.Status != global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus.Unknown) {
        Status = other.Status;
      }
      if (other.joinDateTime_ != null) {
        // A missing Timestamp is created before merging, so seconds and nanos that other leaves at
        // zero keep this message's values.
        if (joinDateTime_ == null) {
          JoinDateTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        JoinDateTime.MergeFrom(other.JoinDateTime);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Same loop as the other messages; tags 8, 16 and 24 are varints, and 34 is the
      // length-delimited Timestamp.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            IeeeAddress = input.ReadUInt64();
            break;
          }
          case 16: {
            NetworkAddress = input.ReadUInt32();
            break;
          }
          case 24: {
            // ReadEnum returns the raw number, and the cast keeps it even when no JoinStatus
            // member has that value, so such a number round-trips unchanged through
            // InternalWriteTo.
            Status = (global::CoordinatorService.Grpc.JoinResult.Types.JoinStatus) input.ReadEnum();
            break;
          }
          case 34: {
            // An existing Timestamp is reused, so repeated tag 34 occurrences merge into one
            // instance.
            if (joinDateTime_ == null) {
              JoinDateTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(JoinDateTime);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the JoinResult message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// The C# names follow the coordinator's join states; OriginalName keeps each number's name in
      /// the embedded descriptor, which JSON text reads and writes.
      /// </summary>
      public enum JoinStatus {
        /// <summary>
        /// Unknown, at 0, is the value every JoinResult starts with and the one value never written
        /// to the wire.
        /// </summary>
        [pbr::OriginalName("Success")] Unknown = 0,
        [pbr::OriginalName("Failed")] Accept = 1,
        [pbr::OriginalName("NetworkFull")] Queued = 2,
        [pbr::OriginalName("OutdatedSoftware")] Alreadyjoined = 3,
        [pbr::OriginalName("Pending")] Denyalreadyqueued = 4,
        [pbr::OriginalName("Timeout")] Denyincompatiblefirmware = 5,
        /// <summary>
        /// Hardwaredefect, at 6, is the highest named number; larger numbers still parse and are
        /// stored as bare values.
        /// </summary>
        [pbr::OriginalName("HardwareDefect")] Hardwaredefect = 6,
      }

    }
    #endregion

  }

/// <summary>
/// Describes one device through its two addresses, two version strings and a defect flag, carried
/// as fields 1 to 5.
/// </summary>
public sealed class DeviceInfo : pb::IMessage<DeviceInfo>, pb::IBufferMessage
{
    private static readonly pb::MessageParser<DeviceInfo> _parser = new pb::MessageParser<DeviceInfo>(() => new DeviceInfo());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DeviceInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 3 is this class's position in the type list registered by SensorServiceReflection.
      get { return global::CoordinatorService.Grpc.SensorServiceReflection.Descriptor.MessageTypes[3]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DeviceInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DeviceInfo(DeviceInfo other) : this() {
      ieeeAddress_ = other.ieeeAddress_;
      networkAddress_ = other.networkAddress_;
      // Strings are immutable in .NET, so sharing the references gives a full copy.
      softwareVersion_ = other.softwareVersion_;
      hardwareVersion_ = other.hardwareVersion_;
      hasHardwareDefect_ = other.hasHardwareDefect_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DeviceInfo Clone() {
      return new DeviceInfo(this);
    }

    /// <summary>Field number for the "ieeeAddress" field.</summary>
    public const int IeeeAddressFieldNumber = 1;
    private ulong ieeeAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong IeeeAddress {
      get { return ieeeAddress_; }
      set {
        ieeeAddress_ = value;
      }
    }

    /// <summary>Field number for the "networkAddress" field.</summary>
    public const int NetworkAddressFieldNumber = 2;
    private uint networkAddress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint NetworkAddress {
      get { return networkAddress_; }
      set {
        networkAddress_ = value;
      }
    }

    /// <summary>Field number for the "softwareVersion" field.</summary>
    public const int SoftwareVersionFieldNumber = 3;
    /// <summary>
    /// Starts empty and never null: the setter rejects null through
    /// ProtoPreconditions.CheckNotNull, which throws ArgumentNullException, so the Length checks
    /// below need no null guard.
    /// </summary>
    private string softwareVersion_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string SoftwareVersion {
      get { return softwareVersion_; }
      set {
        softwareVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hardwareVersion" field.</summary>
    public const int HardwareVersionFieldNumber = 4;
    /// <summary>
    /// Same non-null rule as SoftwareVersion; the empty string counts as unset.
    /// </summary>
    private string hardwareVersion_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string HardwareVersion {
      get { return hardwareVersion_; }
      set {
        hardwareVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hasHardwareDefect" field.</summary>
    public const int HasHardwareDefectFieldNumber = 5;
    private bool hasHardwareDefect_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool HasHardwareDefect {
      get { return hasHardwareDefect_; }
      set {
        hasHardwareDefect_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as DeviceInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DeviceInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IeeeAddress != other.IeeeAddress) return false;
      if (NetworkAddress != other.NetworkAddress) return false;
      // String inequality in C# compares by value, ordinally, not by reference.
      if (SoftwareVersion != other.SoftwareVersion) return false;
      if (HardwareVersion != other.HardwareVersion) return false;
      if (HasHardwareDefect != other.HasHardwareDefect) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (IeeeAddress != 0UL) hash ^= IeeeAddress.GetHashCode();
      if (NetworkAddress != 0) hash ^= NetworkAddress.GetHashCode();
      // Empty strings, like zero addresses and a false flag, contribute nothing to the hash.
      if (SoftwareVersion.Length != 0) hash ^= SoftwareVersion.GetHashCode();
      if (HardwareVersion.Length != 0) hash ^= HardwareVersion.GetHashCode();
      if (HasHardwareDefect != false) hash ^= HasHardwareDefect.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (IeeeAddress != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(IeeeAddress);
      }
      if (NetworkAddress != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(NetworkAddress);
      }
      if (SoftwareVersion.Length != 0) {
        // Tag 26 is field 3, length-delimited; WriteString writes the UTF-8 byte count and then
        // the bytes.
        output.WriteRawTag(26);
        output.WriteString(SoftwareVersion);
      }
      if (HardwareVersion.Length != 0) {
        // Tag 34 is field 4, length-delimited here as well; the same tag number is used for
        // JoinDateTime in JoinResult, but the two never clash because each message decodes its own
        // tags.
        output.WriteRawTag(34);
        output.WriteString(HardwareVersion);
      }
      if (HasHardwareDefect != false) {
        // Tag 40 is field 5 with the varint wire type: (5 << 3) | 0.
        output.WriteRawTag(40);
        output.WriteBool(HasHardwareDefect);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (IeeeAddress != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(IeeeAddress);
      }
      if (NetworkAddress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(NetworkAddress);
      }
      if (SoftwareVersion.Length != 0) {
        // ComputeStringSize counts the UTF-8 bytes plus their length prefix; for "abc" that is 1 +
        // 3, so this line adds 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SoftwareVersion);
      }
      if (HardwareVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HardwareVersion);
      }
      if (HasHardwareDefect != false) {
        // A true flag costs one tag byte plus one value byte.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DeviceInfo other) {
      if (other == null) {
        return;
      }
      // Non-default values in other overwrite this message's; an empty string, a zero address or a
      // false flag in other leaves this message's value as it was.
      if (other.IeeeAddress != 0UL) {
        IeeeAddress = other.IeeeAddress;
      }
      if (other.NetworkAddress != 0) {
        NetworkAddress = other.NetworkAddress;
      }
      if (other.SoftwareVersion.Length != 0) {
        SoftwareVersion = other.SoftwareVersion;
      }
      if (other.HardwareVersion.Length != 0) {
        HardwareVersion = other.HardwareVersion;
      }
      if (other.HasHardwareDefect != false) {
        HasHardwareDefect = other.HasHardwareDefect;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0; a field that appears more than once keeps its last
      // value, and unhandled tags go to the unknown-field set.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            IeeeAddress = input.ReadUInt64();
            break;
          }
          case 16: {
            NetworkAddress = input.ReadUInt32();
            break;
          }
          case 26: {
            // ReadString decodes the length-prefixed UTF-8 bytes and assigns the result through
            // the property, which never receives null here.
            SoftwareVersion = input.ReadString();
            break;
          }
          case 34: {
            HardwareVersion = input.ReadString();
            break;
          }
          case 40: {
            // Tag 40 reads as a bool; as with the other scalars, a later occurrence replaces an
            // earlier one.
            HasHardwareDefect = input.ReadBool();
            break;
          }
        }
      }
    }

  }

#endregion

}

#endregion Designer generated code
