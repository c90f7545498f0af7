/*
 * Request message naming a researchType as a required varint int. The code here gives no meaning
 * to particular values and does not check their range.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBuyResearchPacket")]
    public class LeagueBuyResearchPacket : IExtensible
    {
        private int _researchType;
        private IExtension extensionObject;

        /// <summary>
        /// The value is written even when it is zero.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="researchType", DataFormat=DataFormat.TwosComplement)]
        public int researchType
        {
            get { return  this._researchType; }
            set { this._researchType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
