/*
 * Pairs a Kingdom value at tag 1 with an int errorCode at tag 2 in one protobuf-net message.
 * Protobuf-net writes members in tag order, and extensionObject keeps undeclared tags across a
 * round trip.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="FindKingdomPacketRes")]
    public class FindKingdomPacketRes : IExtensible
    {
        private Kingdom _kingdom;
        private int _errorCode;
        private IExtension extensionObject;

        /// <summary>
        /// Remains null after decoding when tag 1 was absent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="kingdom", DataFormat=DataFormat.Default)]
        public Kingdom kingdom
        {
            get { return  this._kingdom; }
            set { this._kingdom = value; }
        }

        /// <summary>
        /// errorCode is always written, including 0, because IsRequired is set.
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
