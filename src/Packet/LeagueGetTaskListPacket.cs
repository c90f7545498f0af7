/*
 * Sends a single required enum, type, which selects one of the two GetTaskType values.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetTaskListPacket")]
    public class LeagueGetTaskListPacket : IExtensible
    {
        /// <summary>
        /// The ProtoEnum values are the numbers sent on the wire, so NORMAL encodes as 0 and
        /// REFRESH_WITH_DAIMOND as 1; renumbering them breaks compatibility with the other side.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"GetTaskType")]
        public enum GetTaskType
        {
            [ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
            NORMAL = 0,

            [ProtoBuf.ProtoEnum(Name=@"REFRESH_WITH_DAIMOND", Value=1)]
            REFRESH_WITH_DAIMOND = 1
        }

        private GetTaskType _type;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so NORMAL (0) is written explicitly instead of being dropped as a default.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public GetTaskType type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
