/*
 * Asks for the rank reward list of one activity. The activity is identified by a required varint
 * under tag 1, and that varint is written even when it is zero, as the bytes 0x08 0x00.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetActivityRewardListPacket")]
    public class ChartsGetActivityRewardListPacket : IExtensible
    {
        private int _activityId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
