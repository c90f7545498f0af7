/*
 * Protobuf-net message holding two required 32-bit fields, errorCode at tag 1 and starRank at tag
 * 2, both always written even when zero.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="StarRankUpPacketRes")]
    public class StarRankUpPacketRes : IExtensible
    {
        private int _errorCode;
        private int _starRank;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Nothing here ties starRank to errorCode; the field is serialized whatever errorCode
        /// holds.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="starRank", DataFormat=DataFormat.TwosComplement)]
        public int starRank
        {
            get { return  this._starRank; }
            set { this._starRank = value; }
        }

        /// <summary>
        /// Unknown tags read from the wire are preserved in the extension store and written back.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
