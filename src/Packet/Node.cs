/*
 * A node with a 64-bit id and a repeated list of MissionList entries, each of which in turn nests
 * a Mission message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Node")]
    public class Node : IExtensible
    {
        private long _nodeId;
        /// <summary>
        /// Getter-only list filled in place by protobuf-net. Each MissionList on the wire is
        /// appended, so deserializing into an existing Node adds to the entries it already holds
        /// rather than replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<MissionList> _missionListArray = new System.Collections.Generic.List<MissionList>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="nodeId", DataFormat=DataFormat.TwosComplement)]
        public long nodeId
        {
            get { return  this._nodeId; }
            set { this._nodeId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="missionListArray", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<MissionList> missionListArray
        {
            get { return  this._missionListArray; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
