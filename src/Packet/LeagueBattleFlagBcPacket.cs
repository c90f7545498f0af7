/*
 * Pairs two required ints, flagIndex under tag 1 and gridIndex under tag 2, as a protobuf message,
 * and both are written even when zero. It is also the element type of flagDatas in
 * LeagueBattleGetFightStatePacketRes, where each instance is nested as a length-delimited entry.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleFlagBcPacket")]
    public class LeagueBattleFlagBcPacket : IExtensible
    {
        private int _flagIndex;
        private int _gridIndex;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="flagIndex", DataFormat=DataFormat.TwosComplement)]
        public int flagIndex
        {
            get { return  this._flagIndex; }
            set { this._flagIndex = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gridIndex", DataFormat=DataFormat.TwosComplement)]
        public int gridIndex
        {
            get { return  this._gridIndex; }
            set { this._gridIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
