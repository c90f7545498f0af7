/*
 * Reply carrying an error code and a list of Store entries. The list has no setter, so
 * protobuf-net fills it in place when decoding.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetStorePacketRes")]
    public class GetStorePacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly and created with the object, so storeList is never null. An empty list writes
        /// nothing for field 2.
        /// </summary>
        private readonly System.Collections.Generic.List<Store> _storeList = new System.Collections.Generic.List<Store>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Repeated field: each Store goes out as its own tagged nested message, in list order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="storeList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Store> storeList
        {
            get { return this._storeList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
