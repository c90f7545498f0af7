/*
 * Returns an error code and a single nested LeagueMemberInfo, and both are required.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueJoinAnswerPacketRes")]
    public class LeagueJoinAnswerPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Holds a reference, so changing the object after assignment changes what gets serialized.
        /// </summary>
        private LeagueMemberInfo _member;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// DataFormat.Default on a message type means length-delimited: tag 2 and the byte length
        /// come first, then the member's own encoded fields.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="member", DataFormat=DataFormat.Default)]
        public LeagueMemberInfo member
        {
            get { return  this._member; }
            set { this._member = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
