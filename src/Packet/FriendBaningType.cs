/*
 * Protobuf-net enum with a single member, NONE, encoded as 0.
 */
namespace Packet
{
    using ProtoBuf;

    [ProtoBuf.ProtoContract(Name=@"FriendBaningType")]
    public enum FriendBaningType
    {
        [ProtoBuf.ProtoEnum(Name=@"NONE", Value=0)]
        NONE = 0
    }
}
