/*
 * A small message holding two required ints, bondingId and section, as fields 1 and 2. Both are
 * written as varints even at 0, and unknown fields survive in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PartnerBondingDetail")]
    public class PartnerBondingDetail : IExtensible
    {
        private int _bondingId;
        private int _section;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="bondingId", DataFormat=DataFormat.TwosComplement)]
        public int bondingId
        {
            get { return  this._bondingId; }
            set { this._bondingId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="section", DataFormat=DataFormat.TwosComplement)]
        public int section
        {
            get { return  this._section; }
            set { this._section = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
