/*
 * Pairs a long partnerId at tag 1 with an int holyTreasureSid at tag 2, both as required varints.
 * These tags and types match ChangeTreasurePacket's, so bytes made for one message decode without
 * error as the other.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChangeHolyTreasurePacket")]
    public class ChangeHolyTreasurePacket : IExtensible
    {
        private long _partnerId;
        private int _holyTreasureSid;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="holyTreasureSid", DataFormat=DataFormat.TwosComplement)]
        public int holyTreasureSid
        {
            get { return  this._holyTreasureSid; }
            set { this._holyTreasureSid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
