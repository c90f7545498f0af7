/*
 * Combines a Node at tag 1 and an int errorCode at tag 2 in one protobuf-net message.
 * extensionObject carries any other tags through decoding and re-encoding.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindNodePacketRes")]
    public class FindNodePacketRes : IExtensible
    {
        private Node _node;
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Remains null when tag 1 is missing from the decoded bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="node", DataFormat=DataFormat.Default)]
        public Node node
        {
            get { return  this._node; }
            set { this._node = value; }
        }

        /// <summary>
        /// Always serialized, zero included, since IsRequired is true.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
