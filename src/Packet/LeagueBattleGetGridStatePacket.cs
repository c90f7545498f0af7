/*
 * Sends a single required int, gridIndex, under tag 1. gridIndex = 12 encodes as 08 0C, and index
 * 0 is still sent as 08 00 because required members are written even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetGridStatePacket")]
    public class LeagueBattleGetGridStatePacket : IExtensible
    {
        private int _gridIndex;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="gridIndex", DataFormat=DataFormat.TwosComplement)]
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
