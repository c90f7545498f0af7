/*
 * Describes one research entry with three required ints at tags 1 to 3: a type number, a level and
 * experience. LeagueGetResearchListPacketRes carries a list of them.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueResearch")]
    public class LeagueResearch : IExtensible
    {
        /// <summary>
        /// researchType is a bare int, not an enum, so any int value passes through encode and
        /// decode unchanged.
        /// </summary>
        private int _researchType;
        private int _lv;
        private int _exp;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="researchType", DataFormat=DataFormat.TwosComplement)]
        public int researchType
        {
            get { return  this._researchType; }
            set { this._researchType = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="lv", DataFormat=DataFormat.TwosComplement)]
        public int lv
        {
            get { return  this._lv; }
            set { this._lv = value; }
        }

        /// <summary>
        /// This exp is an int, while LeagueGetInfomationPacketRes.exp is a long; values copied from
        /// there need a narrowing cast.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
        public int exp
        {
            get { return  this._exp; }
            set { this._exp = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
