/*
 * Carries a required keyword string at tag 1 and a required nowCount at tag 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueSearchPacket")]
    public class LeagueSearchPacket : IExtensible
    {
        /// <summary>
        /// Length-delimited UTF-8: a keyword of "ab" encodes as key 0x0A, then the length 2, then
        /// the two bytes.
        /// </summary>
        private string _keyword;
        private int _nowCount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="keyword", DataFormat=DataFormat.Default)]
        public string keyword
        {
            get { return  this._keyword; }
            set { this._keyword = value; }
        }

        /// <summary>
        /// Encoded as key 0x10 followed by a varint; a value of 0 is still sent because the field
        /// is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nowCount", DataFormat=DataFormat.TwosComplement)]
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
