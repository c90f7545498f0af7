/*
 * Response holding a required int error code and a list of GuarderInfo messages, the same element
 * type that Mine uses for its guarders.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineGuarderListPacketRes")]
    public class MineGuarderListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Never null and getter-only. protobuf-net appends each decoded GuarderInfo, so reading
        /// into the same instance twice would keep the entries from the first read.
        /// </summary>
        private readonly System.Collections.Generic.List<GuarderInfo> _guarders = new System.Collections.Generic.List<GuarderInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="guarders", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<GuarderInfo> guarders
        {
            get { return  this._guarders; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
