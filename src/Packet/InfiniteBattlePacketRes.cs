/*
 * Reply carrying a required battleId and bonusItemAmount as fields 1 and 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteBattlePacketRes")]
    public class InfiniteBattlePacketRes : IExtensible
    {
        private int _battleId;
        private int _bonusItemAmount;
        private IExtension extensionObject;

        /// <summary>
        /// Both fields are written even when 0, so a reader cannot tell an unset value from a real
        /// 0.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="battleId", DataFormat=DataFormat.TwosComplement)]
        public int battleId
        {
            get { return  this._battleId; }
            set { this._battleId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="bonusItemAmount", DataFormat=DataFormat.TwosComplement)]
        public int bonusItemAmount
        {
            get { return  this._bonusItemAmount; }
            set { this._bonusItemAmount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
