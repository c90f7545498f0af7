/*
 * Sends a required long missionId at tag 1, a repeated list of long partnerIds at tag 2 and a
 * required int battleHelperId at tag 3. The tags, not the order of the fields in the class, fix
 * each value's identity on the wire.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="BattlePacket")]
    public class BattlePacket : IExtensible
    {
        private long _missionId;
        private readonly System.Collections.Generic.List<long> _partnerIds = new System.Collections.Generic.List<long>();
        /// <summary>
        /// Required, so 0 is still written, and the receiver cannot tell an unset id from an
        /// explicit 0 by whether the field is present.
        /// </summary>
        private int _battleHelperId;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="missionId", DataFormat=DataFormat.TwosComplement)]
        public long missionId
        {
            get { return  this._missionId; }
            set { this._missionId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="partnerIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> partnerIds
        {
            get { return this._partnerIds; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="battleHelperId", DataFormat=DataFormat.TwosComplement)]
        public int battleHelperId
        {
            get { return  this._battleHelperId; }
            set { this._battleHelperId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
