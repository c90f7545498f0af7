/*
 * Protobuf-net message with a required errorCode and battleId (fields 1 and 2) and two repeated
 * PartnerHP lists, partnerHpList and enemyHPList (fields 3 and 4). Each list element is encoded as
 * one embedded message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TrialTowerStartBattlePacketRes")]
    public class TrialTowerStartBattlePacketRes : IExtensible
    {
        private int _errorCode;
        private int _battleId;
        /// <summary>
        /// Both lists are readonly and get-only, and decoding appends to them. Merging a second
        /// message into the same instance therefore adds to the earlier entries instead of
        /// replacing them.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _partnerHpList = new System.Collections.Generic.List<PartnerHP>();
        private readonly System.Collections.Generic.List<PartnerHP> _enemyHPList = new System.Collections.Generic.List<PartnerHP>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="battleId", DataFormat=DataFormat.TwosComplement)]
        public int battleId
        {
            get { return  this._battleId; }
            set { this._battleId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="partnerHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> partnerHpList
        {
            get { return  this._partnerHpList; }
        }

        /// <summary>
        /// The wire name enemyHPList is capitalised differently from partnerHpList. Only field
        /// number 4 matters for binary encoding.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, Name="enemyHPList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> enemyHPList
        {
            get { return  this._enemyHPList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
