/*
 * Protobuf-net message that bundles a required errorCode and rank with two nested values: a
 * Package at tag 3 and an Acquisition at tag 4.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="AngelEyeBossBattleResultPacketRes")]
    public class AngelEyeBossBattleResultPacketRes : IExtensible
    {
        private int _errorCode;
        private int _rank;
        /// <summary>
        /// Starts as an empty Package, so a fresh instance already has a non-null rewards value.
        /// threeStartTreasure below starts null instead, and code that reads a new instance must
        /// allow for that.
        /// </summary>
        private Package _rewards = new Package();
        private Acquisition _threeStartTreasure;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="rewards", DataFormat=DataFormat.Default)]
        public Package rewards
        {
            get { return  this._rewards; }
            set { this._rewards = value; }
        }

        /// <summary>
        /// Tag 4 with the nested-message wire type gives the key (4 &lt;&lt; 3) | 2 = 0x22.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="threeStartTreasure", DataFormat=DataFormat.Default)]
        public Acquisition threeStartTreasure
        {
            get { return  this._threeStartTreasure; }
            set { this._threeStartTreasure = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
