/*
 * Reply to an achievement list request: an error code and two repeated lists of AchievementData,
 * one for achievements and one for month cards.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AchievementListPacketRes")]
    public class AchievementListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// The lists are created here and have no setters, so deserializing appends entries to
        /// them. An absent field leaves an empty list, never null.
        /// </summary>
        private readonly System.Collections.Generic.List<AchievementData> _achievements = new System.Collections.Generic.List<AchievementData>();
        private readonly System.Collections.Generic.List<AchievementData> _monthCards = new System.Collections.Generic.List<AchievementData>();
        private IExtension extensionObject;

        /// <summary>
        /// The error code is required, and the service code in this program treats 0 as success.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="achievements", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<AchievementData> achievements
        {
            get { return this._achievements; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="monthCards", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<AchievementData> monthCards
        {
            get { return this._monthCards; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
