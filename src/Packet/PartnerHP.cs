/*
 * Holds values for one partner: a 64-bit partnerId, a required HP and an optional SP, as fields 1
 * to 3.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PartnerHP")]
    public class PartnerHP : IExtensible
    {
        private long _partnerId;
        private int _HP;
        private int _SP;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="partnerId", DataFormat=DataFormat.TwosComplement)]
        public long partnerId
        {
            get { return  this._partnerId; }
            set { this._partnerId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="HP", DataFormat=DataFormat.TwosComplement)]
        public int HP
        {
            get { return  this._HP; }
            set { this._HP = value; }
        }

        /// <summary>
        /// Optional, so protobuf-net omits SP when it equals 0. A message without field 3 therefore
        /// reads back as SP 0, which cannot be told apart from an explicit 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name="SP", DataFormat=DataFormat.TwosComplement)]
        public int SP
        {
            get { return  this._SP; }
            set { this._SP = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
