/*
 * Asks by one required int64 activity id under tag 1, varint-encoded; GetExtensionObject allocates
 * the store for unknown fields only when createIfMissing is true.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetRankPacket")]
    public class CobattleGetRankPacket : IExtensible
    {
        private long _activityId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public long activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
