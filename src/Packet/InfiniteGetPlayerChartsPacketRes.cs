/*
 * Reply carrying one InfinitePlayerInfo, playerHistoryInfo, as required field 1 and a list of
 * ChartsPlayerInfo entries as repeated field 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="InfiniteGetPlayerChartsPacketRes")]
    public class InfiniteGetPlayerChartsPacketRes : IExtensible
    {
        private InfinitePlayerInfo _playerHistoryInfo;
        /// <summary>
        /// Readonly and never null. Protobuf-net appends decoded entries to it, keeping the order
        /// they arrived in.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsPlayerInfo> _playerInfos = new System.Collections.Generic.List<ChartsPlayerInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="playerHistoryInfo", DataFormat=DataFormat.Default)]
        public InfinitePlayerInfo playerHistoryInfo
        {
            get { return  this._playerHistoryInfo; }
            set { this._playerHistoryInfo = value; }
        }

        /// <summary>
        /// Each ChartsPlayerInfo goes out as its own tagged nested message. An empty list writes
        /// nothing.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="playerInfos", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsPlayerInfo> playerInfos
        {
            get { return this._playerInfos; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
