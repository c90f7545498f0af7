/*
 * Response carrying an int error code and a Pack named leagueCoin as protobuf-net fields 1 and 2.
 * The numbers, not the property names, identify each field on the wire, so changing them breaks
 * decoding of data written with the old numbers.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueStudyResearchPacketRes")]
    public class LeagueStudyResearchPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Has no initializer, so leagueCoin stays null until it is assigned or filled by
        /// deserialization.
        /// </summary>
        private Pack _leagueCoin;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="leagueCoin", DataFormat=DataFormat.Default)]
        public Pack leagueCoin
        {
            get { return  this._leagueCoin; }
            set { this._leagueCoin = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
