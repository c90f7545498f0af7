/*
 * Reply holding a repeated list of Kingdom messages as field 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MissionProgressInitPacketRes")]
    public class MissionProgressInitPacketRes : IExtensible
    {
        /// <summary>
        /// Readonly and getter-only, so protobuf-net appends decoded items to this existing list.
        /// An empty list writes nothing, and a reply with no kingdoms reads back as an empty list,
        /// never null.
        /// </summary>
        private readonly System.Collections.Generic.List<Kingdom> _kingdoms = new System.Collections.Generic.List<Kingdom>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="kingdoms", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Kingdom> kingdoms
        {
            get { return  this._kingdoms; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
