/*
 * Protobuf-net message for the end of a trial tower battle. It holds the required integers floorId
 * and win as fields 1 and 2, then the repeated PartnerHP lists for the attack and defend sides as
 * fields 3 and 4.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerEndBattlePacket")]
    public class TrialTowerEndBattlePacket : IExtensible
    {
        private int _floorId;
        /// <summary>
        /// win is an int, not a bool, so this class passes any integer through without checking it.
        /// </summary>
        private int _win;
        /// <summary>
        /// Both HP lists are readonly and get-only. Callers add entries instead of replacing a
        /// list, and protobuf-net appends decoded elements in the same way.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _attackHpList = new System.Collections.Generic.List<PartnerHP>();
        private readonly System.Collections.Generic.List<PartnerHP> _defendHpList = new System.Collections.Generic.List<PartnerHP>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="floorId", DataFormat=DataFormat.TwosComplement)]
        public int floorId
        {
            get { return  this._floorId; }
            set { this._floorId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="win", DataFormat=DataFormat.TwosComplement)]
        public int win
        {
            get { return  this._win; }
            set { this._win = value; }
        }

        /// <summary>
        /// The change of each attacker's HP and SP in the battle.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name="attackHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> attackHpList
        {
            get { return  this._attackHpList; }
        }

        /// <summary>
        /// The change of each defender's HP and SP in the battle.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name="defendHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> defendHpList
        {
            get { return  this._defendHpList; }
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be reached through an IExtensible
        /// reference. The store for unknown fields is created lazily, and only when createIfMissing
        /// is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
