/*
 * Request carrying one required int, mineId, at protobuf field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRewardPacket")]
    public class MineRewardPacket : IExtensible
    {
        private int _mineId;
        private IExtension extensionObject;

        /// <summary>
        /// mineId is written as a varint even when it is 0. A value such as 200 takes two bytes
        /// after the tag.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="mineId", DataFormat=DataFormat.TwosComplement)]
        public int mineId
        {
            get { return  this._mineId; }
            set { this._mineId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
