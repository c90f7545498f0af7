/*
 * Request carrying protobuf fields 1 to 3: a required stage number plus two lists of 64-bit ids,
 * partnerIds and buffIds.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteBattlePacket")]
    public class InfiniteBattlePacket : IExtensible
    {
        private int _stage;
        /// <summary>
        /// Readonly lists created with the object, so callers add ids to them instead of assigning.
        /// An empty list puts nothing on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private readonly System.Collections.Generic.List<long> _buffIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="stage", DataFormat=DataFormat.TwosComplement)]
        public int stage
        {
            get { return  this._stage; }
            set { this._stage = value; }
        }

        /// <summary>
        /// Each id goes out with its own tag, in list order. Duplicates are sent as they are, since
        /// nothing here removes them.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return  this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="buffIds", DataFormat=DataFormat.TwosComplement)]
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
