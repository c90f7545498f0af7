/*
 * Request carrying two required strings, sid at field 1 and token at field 2, serialized by
 * protobuf-net.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LoginPacket")]
    public class LoginPacket : IExtensible
    {
        private string _sid;
        private string _token;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="sid", DataFormat=DataFormat.Default)]
        public string sid
        {
            get { return  this._sid; }
            set { this._sid = value; }
        }

        /// <summary>
        /// The field numbers, not the property order, identify sid and token on the wire. Swapping
        /// 1 and 2 would make each side read the other's value.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="token", DataFormat=DataFormat.Default)]
        public string token
        {
            get { return  this._token; }
            set { this._token = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
