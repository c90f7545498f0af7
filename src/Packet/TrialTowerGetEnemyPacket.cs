/*
 * Protobuf-net message carrying only a required floorId as field 1, varint-encoded. Unknown fields
 * are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerGetEnemyPacket")]
    public class TrialTowerGetEnemyPacket : IExtensible
    {
        private int _floorId;
        private IExtension extensionObject;

        /// <summary>
        /// Written even when 0, because IsRequired is true.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorId", DataFormat=DataFormat.TwosComplement)]
        public int floorId
        {
            get { return  this._floorId; }
            set { this._floorId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
