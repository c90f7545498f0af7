/*
 * A protobuf-net message carrying two required values, an int rankPoint under tag 1 and a float
 * remineTime under tag 2, with any unrecognized fields kept in the extension object.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteHalfBattleResultPacket")]
    public class InfiniteHalfBattleResultPacket : IExtensible
    {
        private int _rankPoint;
        private float _remineTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="rankPoint", DataFormat=DataFormat.TwosComplement)]
        public int rankPoint
        {
            get { return  this._rankPoint; }
            set { this._rankPoint = value; }
        }

        /// <summary>
        /// DataFormat.Default on a float writes a fixed four-byte value rather than a varint, so
        /// its size does not vary with the number.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="remineTime", DataFormat=DataFormat.Default)]
        public float remineTime
        {
            get { return  this._remineTime; }
            set { this._remineTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
