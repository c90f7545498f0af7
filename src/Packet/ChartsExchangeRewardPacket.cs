/*
 * Request message that asks to exchange for a reward in a charts activity, naming the activity, an
 * item by its sid, and a type. The three required varint fields, tags 1 to 3, are always written,
 * so a zero in any of them reaches the receiver as an explicit zero rather than as an absent
 * field.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsExchangeRewardPacket")]
    public class ChartsExchangeRewardPacket : IExtensible
    {
        private int _activityId;
        private int _itemSid;
        private int _type;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="itemSid", DataFormat=DataFormat.TwosComplement)]
        public int itemSid
        {
            get { return  this._itemSid; }
            set { this._itemSid = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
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
