/*
 * Carries two required integers, a player id and an answer, at tags 1 and 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueJoinAnswerPacket")]
    public class LeagueJoinAnswerPacket : IExtensible
    {
        private int _playerId;
        private int _answer;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerId", DataFormat=DataFormat.TwosComplement)]
        public int playerId
        {
            get { return  this._playerId; }
            set { this._playerId = value; }
        }

        /// <summary>
        /// answer is a bare int with no enum behind it in this class, so each value means whatever
        /// the reading code takes it to mean; 0 is still written because the field is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="answer", DataFormat=DataFormat.TwosComplement)]
        public int answer
        {
            get { return  this._answer; }
            set { this._answer = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
