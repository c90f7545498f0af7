/*
 * Returns a required error code, a nested Pack nowBP, a nested RivalPartnerInfo and a required
 * long nextAddBPTime at tags 1 to 4. Both nested messages are written length-prefixed.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaStartFightPacketRes")]
    public class ArenaStartFightPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Starts null, so reading nowBP on an instance built locally gives null until it is set.
        /// </summary>
        private Pack _nowBP;
        /// <summary>
        /// Initialised here, so a newly constructed response always has a non-null
        /// rivalPartnerInfo; the setter can still replace it, including with null.
        /// </summary>
        private RivalPartnerInfo _rivalPartnerInfo = new RivalPartnerInfo();
        private long _nextAddBPTime;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="nowBP", DataFormat=DataFormat.Default)]
        public Pack nowBP
        {
            get { return  this._nowBP; }
            set { this._nowBP = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="rivalPartnerInfo", DataFormat=DataFormat.Default)]
        public RivalPartnerInfo rivalPartnerInfo
        {
            get { return  this._rivalPartnerInfo; }
            set { this._rivalPartnerInfo = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="nextAddBPTime", DataFormat=DataFormat.TwosComplement)]
        public long nextAddBPTime
        {
            get { return  this._nextAddBPTime; }
            set { this._nextAddBPTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
