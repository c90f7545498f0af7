/*
 * Sends three required values: long battleId at tag 1 and the ints result and rank at tags 2 and
 * 3. All use varint two's-complement encoding, so a negative result or rank costs ten bytes while
 * small positive values cost one.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BattleResultPacket")]
    public class BattleResultPacket : IExtensible
    {
        /// <summary>
        /// Same long type as BattlePacketRes.battleId, so the value can be copied across without
        /// narrowing.
        /// </summary>
        private long _battleId;
        private int _result;
        private int _rank;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="battleId", DataFormat=DataFormat.TwosComplement)]
        public long battleId
        {
            get { return  this._battleId; }
            set { this._battleId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public int result
        {
            get { return  this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
