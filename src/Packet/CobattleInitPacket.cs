/*
 * Carries an int64 activity id under tag 1 and an int32 gift state under tag 2, both required and
 * varint-encoded. An activity id of 300 takes two value bytes, AC 02, plus its key byte, while a
 * gift state under 128 takes one.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleInitPacket")]
    public class CobattleInitPacket : IExtensible
    {
        private long _activityId;
        private int _giftState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public long activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="giftState", DataFormat=DataFormat.TwosComplement)]
        public int giftState
        {
            get { return  this._giftState; }
            set { this._giftState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
