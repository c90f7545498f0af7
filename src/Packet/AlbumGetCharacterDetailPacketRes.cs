/*
 * Protobuf-net message that carries a required errorCode and a repeated list of 64-bit storyIds.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AlbumGetCharacterDetailPacketRes")]
    public class AlbumGetCharacterDetailPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Allocated at construction and exposed without a setter. Callers fill it with Add, and a
        /// decoded message merges into it. Order is preserved and repeated values are not removed.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _storyIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="storyIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> storyIds
        {
            get { return this._storyIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Passing false returns the existing store, or null if there is none, and allocates
            // nothing.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
