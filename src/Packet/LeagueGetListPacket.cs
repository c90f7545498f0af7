/*
 * Holds one required integer, nowCount, encoded at tag 1; the only other member keeps unknown
 * fields for protobuf-net.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetListPacket")]
    public class LeagueGetListPacket : IExtensible
    {
        private int _nowCount;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so a value of 0 is still sent rather than left out; as a varint, 0 takes one
        /// byte after the key.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="nowCount", DataFormat=DataFormat.TwosComplement)]
        public int nowCount
        {
            get { return  this._nowCount; }
            set { this._nowCount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
