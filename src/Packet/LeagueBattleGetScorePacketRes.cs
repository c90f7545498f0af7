/*
 * Wraps a required errorCode under tag 1 and a required nested LeagueBattleScoreBcPacket under tag
 * 2 as one protobuf message. The nested score is written length-delimited under key 0x12, and it
 * is the same message type that LeagueBattleGetFightStatePacketRes carries as its score field.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetScorePacketRes")]
    public class LeagueBattleGetScorePacketRes : IExtensible
    {
        private int _errorCode;
        private LeagueBattleScoreBcPacket _score;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="score", DataFormat=DataFormat.Default)]
        public LeagueBattleScoreBcPacket score
        {
            get { return  this._score; }
            set { this._score = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
