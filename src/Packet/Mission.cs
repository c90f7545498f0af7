/*
 * Message pairing a 64-bit missionId with an int rank. Both fields are required, so both are
 * always written. MissionList embeds it as its mission field.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Mission")]
    public class Mission : IExtensible
    {
        /// <summary>
        /// A long rather than an int, so ids beyond the 32-bit range survive the varint round trip.
        /// </summary>
        private long _missionId;
        private int _rank;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="missionId", DataFormat=DataFormat.TwosComplement)]
        public long missionId
        {
            get { return  this._missionId; }
            set { this._missionId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get { return  this._rank; }
            set { this._rank = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
