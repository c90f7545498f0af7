/*
 * Reply carrying a single mail count as protobuf field 1. Unknown fields go into an extension
 * object that is created only when asked for.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetMailAmountPacketRes")]
    public class GetMailAmountPacketRes : IExtensible
    {
        private int _mailAmount;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so a count of 0 is still written rather than left out.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="mailAmount", DataFormat=DataFormat.TwosComplement)]
        public int mailAmount
        {
            get { return  this._mailAmount; }
            set { this._mailAmount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
