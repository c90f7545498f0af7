/*
 * Returns errorCode and one nested LeagueBattleGridData as required fields, plus a repeated list
 * of LeagueBattleTeamData, in one protobuf message. The list is readonly with no setter, so it is
 * never null and protobuf-net appends to it through Add.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGetGridStatePacketRes")]
    public class LeagueBattleGetGridStatePacketRes : IExtensible
    {
        /// <summary>
        /// Fixes wire numbers 0 to 6 for seven states. Each ProtoEnum Value matches the C# value,
        /// so reordering members keeps the numbers, but renumbering changes their meaning for the
        /// other side.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"GridState")]
        public enum GridState
        {
            [ProtoBuf.ProtoEnum(Name=@"StartPos", Value=0)]
            StartPos = 0,

            [ProtoBuf.ProtoEnum(Name=@"EnemyStartPos", Value=1)]
            EnemyStartPos = 1,

            [ProtoBuf.ProtoEnum(Name=@"Monster", Value=2)]
            Monster = 2,

            [ProtoBuf.ProtoEnum(Name=@"OtherTeam", Value=3)]
            OtherTeam = 3,

            [ProtoBuf.ProtoEnum(Name=@"MyTeam", Value=4)]
            MyTeam = 4,

            [ProtoBuf.ProtoEnum(Name=@"None", Value=5)]
            None = 5,

            [ProtoBuf.ProtoEnum(Name=@"Fighting", Value=6)]
            Fighting = 6
        }

        private int _errorCode;
        private LeagueBattleGridData _gridData;
        private readonly System.Collections.Generic.List<LeagueBattleTeamData> _teamData = new System.Collections.Generic.List<LeagueBattleTeamData>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="gridData", DataFormat=DataFormat.Default)]
        public LeagueBattleGridData gridData
        {
            get { return  this._gridData; }
            set { this._gridData = value; }
        }

        /// <summary>
        /// Every team is written as a separate tag-3 entry with key 0x1A; an empty list writes no
        /// bytes, and readers get it back empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, Name="teamData", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<LeagueBattleTeamData> teamData
        {
            get { return  this._teamData; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
