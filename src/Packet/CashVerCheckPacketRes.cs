/*
 * Returns errorCode, version and refreshState as three required int varints under tags 1 to 3 of a
 * protobuf-net message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashVerCheckPacketRes")]
    public class CashVerCheckPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Here version is tag 2, while the int version in CashGetBasicInfoPacket is tag 1 and in
        /// CashBuyPacket is tag 4; members that share a name do not share a position on the wire.
        /// </summary>
        private int _version;
        private int _refreshState;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="refreshState", DataFormat=DataFormat.TwosComplement)]
        public int refreshState
        {
            get { return  this._refreshState; }
            set { this._refreshState = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
