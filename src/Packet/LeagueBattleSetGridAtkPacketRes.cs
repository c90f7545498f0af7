/*
 * Response message for the grid action request. It reports a required errorCode, an isWin flag and
 * a nested LeagueBattleGridData, and it declares a nested Action enum.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleSetGridAtkPacketRes")]
    public class LeagueBattleSetGridAtkPacketRes : IExtensible
    {
        /// <summary>
        /// ProtoEnum fixes the wire values Atk 0, Def 1 and GiveUp 2. Renaming or reordering the
        /// members therefore leaves the encoded numbers unchanged.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"Action")]
        public enum Action
        {
            [ProtoBuf.ProtoEnum(Name=@"Atk", Value=0)]
            Atk = 0,

            [ProtoBuf.ProtoEnum(Name=@"Def", Value=1)]
            Def = 1,

            [ProtoBuf.ProtoEnum(Name=@"GiveUp", Value=2)]
            GiveUp = 2
        }

        private int _errorCode;
        private bool _isWin;
        private LeagueBattleGridData _gridData;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="isWin", DataFormat=DataFormat.Default)]
        public bool isWin
        {
            get { return  this._isWin; }
            set { this._isWin = value; }
        }

        /// <summary>
        /// The nested message is written under tag 3 as a length-prefixed sub-message. Its layout
        /// is defined by LeagueBattleGridData.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="gridData", DataFormat=DataFormat.Default)]
        public LeagueBattleGridData gridData
        {
            get { return  this._gridData; }
            set { this._gridData = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
