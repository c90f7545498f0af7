/*
 * Returns the exchange list as ChartsExchangeReward entries, plus a required result code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetExchangeListPacketRes")]
    public class ChartsGetExchangeListPacketRes : IExtensible
    {
        /// <summary>
        /// Read-only list that deserialization appends to. A reply with no rewards leaves it empty
        /// rather than null, so callers can iterate it without checking for null.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsExchangeReward> _rewards = new System.Collections.Generic.List<ChartsExchangeReward>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="rewards", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsExchangeReward> rewards
        {
            get { return this._rewards; }
        }

        /// <summary>
        /// The key byte for this varint is (2 &lt;&lt; 3) | 0 = 16.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
