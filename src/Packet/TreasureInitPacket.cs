/*
 * Protobuf-net message carrying two repeated lists: treasures as field 1 and holyTreasures as
 * field 2. Each element is encoded as its own embedded message.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="TreasureInitPacket")]
    public class TreasureInitPacket : IExtensible
    {
        /// <summary>
        /// Both lists are created once and exposed without setters. Protobuf-net fills them by
        /// adding to the existing instance, so they are never null, and a missing field leaves them
        /// empty.
        /// </summary>
        private readonly System.Collections.Generic.List<Treasure> _treasures = new System.Collections.Generic.List<Treasure>();
        private readonly System.Collections.Generic.List<HolyTreasure> _holyTreasures = new System.Collections.Generic.List<HolyTreasure>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="treasures", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Treasure> treasures
        {
            get { return this._treasures; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="holyTreasures", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<HolyTreasure> holyTreasures
        {
            get { return this._holyTreasures; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
