/*
 * Carries an int64 activity id under tag 1 and an int32 gift state under tag 2, both required. Its
 * fields and tags match the init message exactly, so the same bytes parse as either type; for
 * example id 5 with state 1 encodes as 08 05 10 01.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CobattleGiftStatePacketRes")]
    public class CobattleGiftStatePacketRes : IExtensible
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
