/*
 * Describes one grid entry with four required ints, gridIndex, state, type and myPartnerNumbers,
 * as a protobuf message. It is nested as list entries in LeagueBattleGetFightStatePacketRes and as
 * gridData in LeagueBattleGetGridStatePacketRes.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleGridData")]
    public class LeagueBattleGridData : IExtensible
    {
        private int _gridIndex;
        private int _state;
        private int _type;
        private int _myPartnerNumbers;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="gridIndex", DataFormat=DataFormat.TwosComplement)]
        public int gridIndex
        {
            get { return  this._gridIndex; }
            set { this._gridIndex = value; }
        }

        /// <summary>
        /// state is a plain int varint, so any value can arrive. state = 4 encodes as 10 04, and
        /// zero still costs two bytes because the field is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get { return  this._state; }
            set { this._state = value; }
        }

        /// <summary>
        /// type is likewise an unchecked int, sent under tag 3 with key 0x18.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="myPartnerNumbers", DataFormat=DataFormat.TwosComplement)]
        public int myPartnerNumbers
        {
            get { return  this._myPartnerNumbers; }
            set { this._myPartnerNumbers = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
