/*
 * Returns a required long battleId at tag 1 and a repeated ItemAmount list, reward, at tag 2. The
 * list may be empty, and then only battleId is written.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BattlePacketRes")]
    public class BattlePacketRes : IExtensible
    {
        private long _battleId;
        /// <summary>
        /// Readonly and filled through the getter, so callers add rewards with reward.Add rather
        /// than assigning a new list.
        /// </summary>
        private readonly System.Collections.Generic.List<ItemAmount> _reward = new System.Collections.Generic.List<ItemAmount>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="battleId", DataFormat=DataFormat.TwosComplement)]
        public long battleId
        {
            get { return  this._battleId; }
            set { this._battleId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="reward", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ItemAmount> reward
        {
            get { return this._reward; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
