/*
 * Defines three chat channel kinds for protobuf serialization, each with a fixed wire name and
 * value.
 */
namespace Packet {
    using ProtoBuf;

    [ProtoContract(Name="ChatChannelType")]
    public enum ChatChannelType
    {
        [ProtoEnum(Name="GLOBAL", Value=0)]
        GLOBAL = 0,
        [ProtoEnum(Name="LEAGUE", Value=1)]
        LEAGUE = 1,
        [ProtoEnum(Name="PRIVATE", Value=2)]
        PRIVATE = 2
    }
}
