/*
 * Holds a league id and a league name as two required fields at tags 1 and 2, and both are written
 * on every encode.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueInitPacket")]
    public class LeagueInitPacket : IExtensible
    {
        private int _leagueId;
        private string _leagueName;
        private IExtension extensionObject;

        /// <summary>
        /// A TwosComplement varint: id 1 fits in one byte after the key, while id 128 needs two.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="leagueId", DataFormat=DataFormat.TwosComplement)]
        public int leagueId
        {
            get { return  this._leagueId; }
            set { this._leagueId = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="leagueName", DataFormat=DataFormat.Default)]
        public string leagueName
        {
            get { return  this._leagueName; }
            set { this._leagueName = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
