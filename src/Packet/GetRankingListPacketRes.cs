/*
 * Reply carrying an error code and a list of RankingData entries. The list has no setter, so
 * protobuf-net fills it in place when reading.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetRankingListPacketRes")]
    public class GetRankingListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly and created with the object, so rankingData is never null. An empty list writes
        /// nothing for field 2.
        /// </summary>
        private readonly System.Collections.Generic.List<RankingData> _rankingData = new System.Collections.Generic.List<RankingData>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// Repeated field: each entry goes out as its own tagged nested message, in list order.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="rankingData", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<RankingData> rankingData
        {
            get { return this._rankingData; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
