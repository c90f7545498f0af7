/*
 * Protobuf-net enum naming two wire values, UNREAD as 0 and SEND_REQUEST as 1.
 */
namespace Packet
{
    using ProtoBuf;

    [ProtoBuf.ProtoContract(Name=@"FriendStatus")]
    public enum FriendStatus
    {
        [ProtoBuf.ProtoEnum(Name=@"UNREAD", Value=0)]
        UNREAD = 0,
        [ProtoBuf.ProtoEnum(Name=@"SEND_REQUEST", Value=1)]
        SEND_REQUEST = 1
    }
}
