/*
 * Carries a required long partnerId at tag 1 and a required int treasureSid at tag 2. A value up
 * to 127 in either field takes one varint byte, so partnerId 5 with treasureSid 200 encodes in
 * five bytes: two tag bytes, one byte for 5 and two bytes for 200.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChangeTreasurePacket")]
    public class ChangeTreasurePacket : IExtensible
    {
        private long _partnerId;
        private int _treasureSid;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="treasureSid", DataFormat=DataFormat.TwosComplement)]
        public int treasureSid
        {
            get { return  this._treasureSid; }
            set { this._treasureSid = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
