/*
 * Sends a repeated list of long partnerIds at tag 1 and nothing else.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaSetDefeatTeamPacket")]
    public class ArenaSetDefeatTeamPacket : IExtensible
    {
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        /// <summary>
        /// Not marked packed, so each id is written with its own one-byte tag followed by its
        /// varint. Ten ids therefore cost ten tag bytes plus the values.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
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
