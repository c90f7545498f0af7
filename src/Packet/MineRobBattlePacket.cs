/*
 * Request with a required int mineId, a required int named free, and two lists of long ids,
 * partnerIds and buffIds, at fields 1 to 4. Only the two lists may be left empty, and empty lists
 * add nothing to the output.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRobBattlePacket")]
    public class MineRobBattlePacket : IExtensible
    {
        private int _mineId;
        private int _free;
        /// <summary>
        /// Both id lists are readonly and never null. Callers fill them with Add, and protobuf-net
        /// appends to them on read.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _buffIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="mineId", DataFormat=DataFormat.TwosComplement)]
        public int mineId
        {
            get { return  this._mineId; }
            set { this._mineId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="free", DataFormat=DataFormat.TwosComplement)]
        public int free
        {
            get { return  this._free; }
            set { this._free = value; }
        }

        /// <summary>
        /// The list is not packed, so each long is written with its own tag. Three partner ids
        /// therefore cost three tags plus three varints, not one length-prefixed block.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, Name="buffIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> buffIds
        {
            get { return  this._buffIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
