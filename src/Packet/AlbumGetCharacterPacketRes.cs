/*
 * Protobuf-net message with a required errorCode and a repeated list of 64-bit characterIds.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AlbumGetCharacterPacketRes")]
    public class AlbumGetCharacterPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Never null and never reassigned. An empty list contributes no bytes. Because the member
        /// is not packed, each element is written separately under tag 2.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _characterIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="characterIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> characterIds
        {
            // Returns the live list, so any change made through it goes straight into the message.
            get { return this._characterIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
