/*
 * Protobuf-net message pairing a 64-bit id with a list of PlayerActivityAchievementDetail entries,
 * each nested as its own length-prefixed message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="PlayerActivityAchievementData")]
    public class PlayerActivityAchievementData : IExtensible
    {
        private long _id;
        /// <summary>
        /// Created up front and never replaced, so the list is never null, and deserializing into
        /// an existing instance appends to it rather than overwriting it.
        /// </summary>
        private readonly System.Collections.Generic.List<PlayerActivityAchievementDetail> _detail = new System.Collections.Generic.List<PlayerActivityAchievementDetail>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Not required, so an empty list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="detail", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PlayerActivityAchievementDetail> detail
        {
            get { return this._detail; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
