/*
 * Protobuf-net message with fields 1 to 4: an integer id and locate, an optional Partner and an hp
 * value.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A partner who may guard, or guards, a treasure pit, with the HP it has.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GuarderInfo")]
    public class GuarderInfo : IExtensible
    {
        private int _id;
        private int _locate;
        private Partner _partner;
        private int _hp;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="locate", DataFormat=DataFormat.TwosComplement)]
        public int locate
        {
            get { return  this._locate; }
            set { this._locate = value; }
        }

        /// <summary>
        /// The only optional member. Protobuf-net skips it when null, so readers must allow partner
        /// to be null after decoding. The three integers are always sent.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=false, Name="partner", DataFormat=DataFormat.Default)]
        public Partner partner
        {
            get { return  this._partner; }
            set { this._partner = value; }
        }

        /// <summary>
        /// Stored as sent, with no clamping. Nothing here keeps hp non-negative.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="hp", DataFormat=DataFormat.TwosComplement)]
        public int hp
        {
            get { return  this._hp; }
            set { this._hp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
