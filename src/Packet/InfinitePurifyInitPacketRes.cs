/*
 * A protobuf-net reply whose only content is a repeated list of InfiniteBingo messages under tag
 * 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfinitePurifyInitPacketRes")]
    public class InfinitePurifyInitPacketRes : IExtensible
    {
        /// <summary>
        /// Readonly and created up front, so bingos is never null; protobuf-net appends decoded
        /// entries to this list, and a reply without tag 1 leaves it empty.
        /// </summary>
        private readonly System.Collections.Generic.List<InfiniteBingo> _bingos = new System.Collections.Generic.List<InfiniteBingo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="bingos", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<InfiniteBingo> bingos
        {
            get { return this._bingos; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
