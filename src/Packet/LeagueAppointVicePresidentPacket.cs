/*
 * Sends one required int, memberId, as tag 1 of a protobuf message. memberId = 7 encodes as the
 * two bytes 08 07, and zero is still written as 08 00 because the field is required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueAppointVicePresidentPacket")]
    public class LeagueAppointVicePresidentPacket : IExtensible
    {
        private int _memberId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="memberId", DataFormat=DataFormat.TwosComplement)]
        public int memberId
        {
            get { return  this._memberId; }
            set { this._memberId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
