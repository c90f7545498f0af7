/*
 * Holds a rank and two flags as three required fields, and LeagueGetInfomationPacketRes nests it
 * at tag 3. All three are small varints, so an encoded instance stays a few bytes long.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueMyInfo")]
    public class LeagueMyInfo : IExtensible
    {
        /// <summary>
        /// Uses the same numbers as LeagueMemberInfo.LeagueMemberClass (0 to 3) but is a distinct
        /// nested type; a value converts by casting, for example
        /// (LeagueMemberInfo.LeagueMemberClass)(int)x.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"LeagueMemberClass")]
        public enum LeagueMemberClass
        {
            [ProtoBuf.ProtoEnum(Name=@"NORMAL", Value=0)]
            NORMAL = 0,

            [ProtoBuf.ProtoEnum(Name=@"VICE_PRESIDENT", Value=1)]
            VICE_PRESIDENT = 1,

            [ProtoBuf.ProtoEnum(Name=@"PRESIDENT", Value=2)]
            PRESIDENT = 2,

            [ProtoBuf.ProtoEnum(Name=@"Trainee", Value=3)]
            Trainee = 3
        }

        private LeagueMemberClass _leagueMemberClass;
        /// <summary>
        /// Bools are varints holding 0 or 1; because the fields are required, false is written as
        /// well as true.
        /// </summary>
        private bool _isWorshiped;
        private bool _isStudyResearch;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 carries the enum's ProtoEnum number, so PRESIDENT is sent as 2.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueMemberClass", DataFormat=DataFormat.Default)]
        public LeagueMemberClass leagueMemberClass
        {
            get { return  this._leagueMemberClass; }
            set { this._leagueMemberClass = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="isWorshiped", DataFormat=DataFormat.Default)]
        public bool isWorshiped
        {
            get { return  this._isWorshiped; }
            set { this._isWorshiped = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="isStudyResearch", DataFormat=DataFormat.Default)]
        public bool isStudyResearch
        {
            get { return  this._isStudyResearch; }
            set { this._isStudyResearch = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
