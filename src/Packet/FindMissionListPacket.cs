/*
 * A protobuf-net message whose only declared content is missionListId, a long at tag 1.
 * Unrecognised tags survive decoding in extensionObject.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindMissionListPacket")]
    public class FindMissionListPacket : IExtensible
    {
        private long _missionListId;
        private IExtension extensionObject;

        /// <summary>
        /// Written as an unsigned varint of the two's-complement value, so 300 takes two bytes and
        /// a negative value takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="missionListId", DataFormat=DataFormat.TwosComplement)]
        public long missionListId
        {
            get { return  this._missionListId; }
            set { this._missionListId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
