/*
 * A protobuf-net reply with five required varint fields and a nested InfinitePlayerInfo message
 * under tag 6. Every field is marked required, so each scalar is written even when it holds its
 * default of 0. The nested message reuses InfinitePlayerInfo's own tag numbers inside its
 * length-prefixed block.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteInitPacketRes")]
    public class InfiniteInitPacketRes : IExtensible
    {
        private int _serverSerialId;
        private long _lastAddTicketTime;
        private int _buyTimes;
        private int _result;
        private int _ticketAmount;
        /// <summary>
        /// Unlike InfinitePurifyPacketRes.reward, this field has no initializer and starts null.
        /// Until it is set or filled by decoding, readers must check it for null.
        /// </summary>
        private InfinitePlayerInfo _playerInfo;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="serverSerialId", DataFormat=DataFormat.TwosComplement)]
        public int serverSerialId
        {
            get { return  this._serverSerialId; }
            set { this._serverSerialId = value; }
        }

        /// <summary>
        /// Stored as a 64-bit varint with no conversion applied in this class.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lastAddTicketTime", DataFormat=DataFormat.TwosComplement)]
        public long lastAddTicketTime
        {
            get { return  this._lastAddTicketTime; }
            set { this._lastAddTicketTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="buyTimes", DataFormat=DataFormat.TwosComplement)]
        public int buyTimes
        {
            get { return  this._buyTimes; }
            set { this._buyTimes = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public int result
        {
            get { return  this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="ticketAmount", DataFormat=DataFormat.TwosComplement)]
        public int ticketAmount
        {
            get { return  this._ticketAmount; }
            set { this._ticketAmount = value; }
        }

        /// <summary>
        /// DataFormat.Default on a class type encodes it as a length-prefixed nested message.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="playerInfo", DataFormat=DataFormat.Default)]
        public InfinitePlayerInfo playerInfo
        {
            get { return  this._playerInfo; }
            set { this._playerInfo = value; }
        }

        /// <summary>
        /// Unknown fields read from the wire are kept here and written back when the message is
        /// re-encoded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
