/*
 * Reply to a reward claim: a required error code and the items granted, carried as one
 * Acquisition.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AchievementRewardPacketRes")]
    public class AchievementRewardPacketRes : IExtensible
    {
        private int _errorCode;
        private Acquisition _items;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// DataFormat.Default embeds the Acquisition as a nested, length-prefixed message.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="items", DataFormat=DataFormat.Default)]
        public Acquisition items
        {
            get { return  this._items; }
            set { this._items = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
