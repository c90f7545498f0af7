/*
 * Holds five required fields: an error code, three ints for winCount, loseCount and
 * continueWinTime, and a nested ChartsPlayerInfo message at tag 5. The ints use varint
 * two's-complement encoding, so small non-negative values take one byte while any negative value
 * takes ten.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaGetPlayerInfoPacketRes")]
    public class ArenaGetPlayerInfoPacketRes : IExtensible
    {
        private int _errorCode;
        private int _winCount;
        private int _loseCount;
        private int _continueWinTime;
        /// <summary>
        /// Starts as null, and nothing here assigns a default, so code reading playerBasicInfo must
        /// handle null when the object was built locally without setting it.
        /// </summary>
        private ChartsPlayerInfo _playerBasicInfo;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="winCount", DataFormat=DataFormat.TwosComplement)]
        public int winCount
        {
            get { return  this._winCount; }
            set { this._winCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="loseCount", DataFormat=DataFormat.TwosComplement)]
        public int loseCount
        {
            get { return  this._loseCount; }
            set { this._loseCount = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="continueWinTime", DataFormat=DataFormat.TwosComplement)]
        public int continueWinTime
        {
            get { return  this._continueWinTime; }
            set { this._continueWinTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="playerBasicInfo", DataFormat=DataFormat.Default)]
        public ChartsPlayerInfo playerBasicInfo
        {
            get { return  this._playerBasicInfo; }
            set { this._playerBasicInfo = value; }
        }

        /// <summary>
        /// The explicit implementation keeps the extension accessor off the public surface, and
        /// protobuf-net calls it to store and replay unknown fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
