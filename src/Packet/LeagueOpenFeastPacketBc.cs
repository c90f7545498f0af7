/*
 * Carries one required 64-bit feastEndTime at tag 1.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueOpenFeastPacketBc")]
    public class LeagueOpenFeastPacketBc : IExtensible
    {
        private long _feastEndTime;
        private IExtension extensionObject;

        /// <summary>
        /// Written even when 0; as a TwosComplement varint, a large positive long needs up to nine
        /// bytes and a negative one ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="feastEndTime", DataFormat=DataFormat.TwosComplement)]
        public long feastEndTime
        {
            get { return  this._feastEndTime; }
            set { this._feastEndTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
