/*
 * Message carrying two PartnerHP lists, partnerHpList at field 1 and enemyHpList at field 2, with
 * no error code. It uses the same element type as MineRobBattlePacketRes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRobBattleResultPacket")]
    public class MineRobBattleResultPacket : IExtensible
    {
        /// <summary>
        /// Both lists are readonly and never null. Because no field is required, an instance with
        /// empty lists serializes to zero bytes.
        /// </summary>
        private readonly System.Collections.Generic.List<PartnerHP> _partnerHpList = new System.Collections.Generic.List<PartnerHP>();
        private readonly System.Collections.Generic.List<PartnerHP> _enemyHpList = new System.Collections.Generic.List<PartnerHP>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="partnerHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> partnerHpList
        {
            get { return  this._partnerHpList; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="enemyHpList", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<PartnerHP> enemyHpList
        {
            get { return  this._enemyHpList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
