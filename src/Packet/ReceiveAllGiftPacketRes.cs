/*
 * Protobuf-net message with a required 32-bit errorCode and two independent repeated lists of
 * 32-bit ids: receiveIds at tag 2 and sendIds at tag 3.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ReceiveAllGiftPacketRes")]
    public class ReceiveAllGiftPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Both lists exist from construction and have no setter, so they are never null;
        /// deserializing into a reused instance adds to what they already hold.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _receiveIds = new System.Collections.Generic.List<int>();
        private readonly System.Collections.Generic.List<int> _sendIds = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Unpacked: each id carries its own tag, so three ids cost three tag bytes plus their
        /// varints.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="receiveIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> receiveIds
        {
            get { return this._receiveIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="sendIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> sendIds
        {
            get { return this._sendIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
