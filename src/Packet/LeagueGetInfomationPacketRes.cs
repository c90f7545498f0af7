/*
 * Carries a protobuf-net message with seven required fields and one repeated list. The required
 * fields are an error code, two nested messages, three numbers and a string; the list holds zero
 * or more LeagueEventLog entries. Each field is written under the tag in its attribute, 1 to 8,
 * and those tags must stay fixed for the two ends to decode each other.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetInfomationPacketRes")]
    public class LeagueGetInfomationPacketRes : IExtensible
    {
        private int _errorCode;
        private LeagueInfo _leagueInfo;
        private LeagueMyInfo _myInfo;
        private int _foundation;
        private long _totalContribution;
        private long _exp;
        private string _announcement;
        /// <summary>
        /// Readonly and created up front, so the getter never returns null; protobuf-net adds
        /// decoded entries into this same instance, and an empty list writes nothing on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<LeagueEventLog> _logs = new System.Collections.Generic.List<LeagueEventLog>();
        private IExtension extensionObject;

        /// <summary>
        /// IsRequired makes protobuf-net write the value even when it is 0; TwosComplement is a
        /// plain varint, so a negative code such as -1 costs ten bytes.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// A nested message is written length-delimited: tag 2, its byte length, then LeagueInfo's
        /// own fields.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="leagueInfo", DataFormat=DataFormat.Default)]
        public LeagueInfo leagueInfo
        {
            get { return  this._leagueInfo; }
            set { this._leagueInfo = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="myInfo", DataFormat=DataFormat.Default)]
        public LeagueMyInfo myInfo
        {
            get { return  this._myInfo; }
            set { this._myInfo = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="foundation", DataFormat=DataFormat.TwosComplement)]
        public int foundation
        {
            get { return  this._foundation; }
            set { this._foundation = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="totalContribution", DataFormat=DataFormat.TwosComplement)]
        public long totalContribution
        {
            get { return  this._totalContribution; }
            set { this._totalContribution = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
        public long exp
        {
            get { return  this._exp; }
            set { this._exp = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="announcement", DataFormat=DataFormat.Default)]
        public string announcement
        {
            get { return  this._announcement; }
            set { this._announcement = value; }
        }

        /// <summary>
        /// Not required and has no setter: each LeagueEventLog is written as its own
        /// length-delimited entry under tag 8.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(8, Name="logs", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueEventLog> logs
        {
            get { return  this._logs; }
        }

        /// <summary>
        /// Keeps unknown fields from the wire so they survive a decode and re-encode; the store is
        /// created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
