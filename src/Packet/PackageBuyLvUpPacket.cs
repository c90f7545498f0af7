/*
 * Request carrying five required fields: system, id and lv as varint ints, and billingData and
 * confirmTransactions as strings. Each is written even at its default value, and unknown fields
 * are kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PackageBuyLvUpPacket")]
    public class PackageBuyLvUpPacket : IExtensible
    {
        private int _system;
        private int _id;
        private int _lv;
        /// <summary>
        /// Both strings start null, unlike the ints, which start at 0. The class supplies no
        /// default text for them.
        /// </summary>
        private string _billingData;
        private string _confirmTransactions;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="system", DataFormat=DataFormat.TwosComplement)]
        public int system
        {
            get { return  this._system; }
            set { this._system = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        /// <summary>
        /// Strings use DataFormat.Default, which is length-prefixed UTF-8 on the wire. The int
        /// fields use TwosComplement varints.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="billingData", DataFormat=DataFormat.Default)]
        public string billingData
        {
            get { return  this._billingData; }
            set { this._billingData = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="confirmTransactions", DataFormat=DataFormat.Default)]
        public string confirmTransactions
        {
            get { return  this._confirmTransactions; }
            set { this._confirmTransactions = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
