/*
 * Carries one result as a protobuf message of four required fields: three nested messages under
 * tags 1 to 3 and the int everGet under tag 4. protobuf-net reads and writes it through the
 * ProtoContract and ProtoMember attributes. Any field numbers it does not know are kept in
 * extensionObject, so they survive a read-then-write round trip.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaResult")]
    public class KachaResult : IExtensible
    {
        private Partner _partner;
        private Acquisition _acquisition;
        private ItemAmount _itemAmount;
        private int _everGet;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partner", DataFormat=DataFormat.Default)]
        public Partner partner
        {
            get { return  this._partner; }
            set { this._partner = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="acquisition", DataFormat=DataFormat.Default)]
        public Acquisition acquisition
        {
            get { return  this._acquisition; }
            set { this._acquisition = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="itemAmount", DataFormat=DataFormat.Default)]
        public ItemAmount itemAmount
        {
            get { return  this._itemAmount; }
            set { this._itemAmount = value; }
        }

        /// <summary>
        /// TwosComplement writes a plain varint, so everGet = 1 becomes the bytes 0x20 0x01, since
        /// tag 4 &lt;&lt; 3 = 0x20. A negative value is sign-extended to ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="everGet", DataFormat=DataFormat.TwosComplement)]
        public int everGet
        {
            get { return  this._everGet; }
            set { this._everGet = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
