/*
 * Protobuf-net message that combines a required int index, a required 64-bit battleHelperId and a
 * repeated list of 64-bit partnerIds, at tags 1 to 3.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeBossBattlePacket")]
    public class AngelEyeBossBattlePacket : IExtensible
    {
        private int _index;
        /// <summary>
        /// Because it is required, it is written even when it is 0, and the message format alone
        /// cannot tell 0 apart from a value that was never set.
        /// </summary>
        private long _battleHelperId;
        /// <summary>
        /// Readonly, and filled either by Add or by a read. It is not packed, so three ids cost
        /// three separate tag-3 keys of 0x18 each.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="index", DataFormat=DataFormat.TwosComplement)]
        public int index
        {
            get { return  this._index; }
            set { this._index = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="battleHelperId", DataFormat=DataFormat.TwosComplement)]
        public long battleHelperId
        {
            get { return  this._battleHelperId; }
            set { this._battleHelperId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
