/*
 * Returns a repeated BattleHelper field at tag 1 through protobuf-net, with extensionObject for
 * any other tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetBattleHelperListPacketRes")]
    public class GetBattleHelperListPacketRes : IExtensible
    {
        /// <summary>
        /// Created once and never reassigned, so decoded entries are appended and the property
        /// never returns null.
        /// </summary>
        private readonly System.Collections.Generic.List<BattleHelper> _battleHelpers = new System.Collections.Generic.List<BattleHelper>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="battleHelpers", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<BattleHelper> battleHelpers
        {
            get { return this._battleHelpers; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
