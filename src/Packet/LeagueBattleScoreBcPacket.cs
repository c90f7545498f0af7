/*
 * Carries a league battle score snapshot as a protobuf-net message: myNumber, myScore, an action
 * point count, and own and enemy resource totals. All five ints are required and varint encoded,
 * so a snapshot always contains every value, even a zero. Unknown fields are preserved through the
 * extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueBattleScoreBcPacket")]
    public class LeagueBattleScoreBcPacket : IExtensible
    {
        private int _myNumber;
        private int _myScore;
        private int _actionPoint;
        private int _myResource;
        private int _enemyResource;
        private IExtension extensionObject;

        /// <summary>
        /// The fields are independent of each other. No code here relates myScore or actionPoint to
        /// the resource counts or checks their ranges, so any int goes out as given.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="myNumber", DataFormat=DataFormat.TwosComplement)]
        public int myNumber
        {
            get { return  this._myNumber; }
            set { this._myNumber = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="myScore", DataFormat=DataFormat.TwosComplement)]
        public int myScore
        {
            get { return  this._myScore; }
            set { this._myScore = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="actionPoint", DataFormat=DataFormat.TwosComplement)]
        public int actionPoint
        {
            get { return  this._actionPoint; }
            set { this._actionPoint = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="myResource", DataFormat=DataFormat.TwosComplement)]
        public int myResource
        {
            get { return  this._myResource; }
            set { this._myResource = value; }
        }

        /// <summary>
        /// enemyResource sits under tag 5. Peers match fields by that number, so reordering these
        /// properties does not change the wire layout.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="enemyResource", DataFormat=DataFormat.TwosComplement)]
        public int enemyResource
        {
            get { return  this._enemyResource; }
            set { this._enemyResource = value; }
        }

        /// <summary>
        /// Hands protobuf-net the extension store, which it creates on demand.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
