/*
 * Asks by one required int64 activity id under tag 1. Unknown fields read from the wire are kept
 * in extensionObject, created only on demand, so serializing again keeps them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGetGiftPacket")]
    public class CobattleGetGiftPacket : IExtensible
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
