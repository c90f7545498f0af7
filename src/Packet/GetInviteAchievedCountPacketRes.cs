/*
 * Returns a single required int, achievedCount, at tag 1 of a protobuf-net message.
 * extensionObject keeps any unknown tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetInviteAchievedCountPacketRes")]
    public class GetInviteAchievedCountPacketRes : IExtensible
    {
        private int _achievedCount;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so a count of 0 is still sent rather than left implicit.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="achievedCount", DataFormat=DataFormat.TwosComplement)]
        public int achievedCount
        {
            get { return  this._achievedCount; }
            set { this._achievedCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
