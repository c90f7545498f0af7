/*
 * Carries only a repeated ChartsPlayerInfo list at tag 1, with no error code. Each entry is
 * written as its own length-prefixed sub-message, and an empty list writes nothing.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ArenaGetRankingListPacketRes")]
    public class ArenaGetRankingListPacketRes : IExtensible
    {
        /// <summary>
        /// Readonly and initialised here, so the getter never returns null, even for an empty
        /// message.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsPlayerInfo> _playerBasicInfo = new System.Collections.Generic.List<ChartsPlayerInfo>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="playerBasicInfo", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsPlayerInfo> playerBasicInfo
        {
            get { return this._playerBasicInfo; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
