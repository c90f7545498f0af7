/*
 * Request to claim one achievement's reward, naming it by a type and a long id under tags 1 and 2,
 * both required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AchievementRewardPacket")]
    public class AchievementRewardPacket : IExtensible
    {
        private int _type;
        private long _id;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// The id is a 64-bit varint, matching AchievementData's id.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="id", DataFormat=DataFormat.TwosComplement)]
        public long id
        {
            get { return  this._id; }
            set { this._id = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
