/*
 * Protobuf-net message carrying three independent repeated lists of sub-messages: Partner at tag
 * 1, Equipment at tag 2 and Treasure at tag 3. Each element is written as its own length-prefixed
 * entry. Nothing here links entries across the lists or keeps their lengths equal.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="RivalPartnerInfo")]
    public class RivalPartnerInfo : IExtensible
    {
        /// <summary>
        /// All three lists exist from construction and have no setter, so they are never null, and
        /// reading into a reused instance adds to what they already hold.
        /// </summary>
        private readonly System.Collections.Generic.List<Partner> _partnerDatas = new System.Collections.Generic.List<Partner>();
        private readonly System.Collections.Generic.List<Equipment> _equipments = new System.Collections.Generic.List<Equipment>();
        private readonly System.Collections.Generic.List<Treasure> _treasures = new System.Collections.Generic.List<Treasure>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="partnerDatas", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Partner> partnerDatas
        {
            get { return  this._partnerDatas; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="equipments", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Equipment> equipments
        {
            get { return  this._equipments; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="treasures", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Treasure> treasures
        {
            get { return  this._treasures; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
