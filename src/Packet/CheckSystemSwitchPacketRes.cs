/*
 * Protobuf-net reply pairing a required error code with a list of integer system ids.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CheckSystemSwitchPacketRes")]
    public class CheckSystemSwitchPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly and built inline, so callers can add ids without a null check; deserialization
        /// appends to it.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _systemId = new System.Collections.Generic.List<int>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Not packed: each id is written as its own field-2 varint, so three ids cost three tags.
        /// An empty list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="systemId", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> systemId
        {
            get { return this._systemId; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
