/*
 * Protobuf-net message of three required 32-bit integers, nested inside the detail list of
 * PlayerActivityAchievementData.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PlayerActivityAchievementDetail")]
    public class PlayerActivityAchievementDetail : IExtensible
    {
        private int _id;
        private int _type;
        private int _progress;
        private IExtension extensionObject;

        /// <summary>
        /// All three fields are required and so always written, even at zero; with two's-complement
        /// encoding a negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public int id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="progress", DataFormat=DataFormat.TwosComplement)]
        public int progress
        {
            get { return  this._progress; }
            set { this._progress = value; }
        }

        /// <summary>
        /// Unknown fields read from the wire are kept in the lazily created extension store and
        /// written back on reserialization.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
