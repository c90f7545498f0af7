/*
 * Holds a protobuf-net message of three int varints and two strings. The tag numbers 1 to 5 fix
 * the binary layout, not the property names, so renumbering a member breaks compatibility with
 * peers that use the old layout. Every member is marked required, so each one is written even when
 * it holds its default value.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="CashBuyPacket")]
    public class CashBuyPacket : IExtensible
    {
        private int _goodId;
        private string _confirmTransactions;
        private string _billingData;
        /// <summary>
        /// version is a plain varint, not zigzag-encoded: 3 takes one byte, but any negative value
        /// is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        private int _version;
        private int _activityId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="goodId", DataFormat=DataFormat.TwosComplement)]
        public int goodId
        {
            get { return  this._goodId; }
            set { this._goodId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="confirmTransactions", DataFormat=DataFormat.Default)]
        public string confirmTransactions
        {
            get { return  this._confirmTransactions; }
            set { this._confirmTransactions = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="billingData", DataFormat=DataFormat.Default)]
        public string billingData
        {
            get { return  this._billingData; }
            set { this._billingData = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="version", DataFormat=DataFormat.TwosComplement)]
        public int version
        {
            get { return  this._version; }
            set { this._version = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="activityId", DataFormat=DataFormat.TwosComplement)]
        public int activityId
        {
            get { return  this._activityId; }
            set { this._activityId = value; }
        }

        /// <summary>
        /// Fields read from the wire whose tags this class does not declare are kept in
        /// extensionObject and written out again when the object is serialized.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
