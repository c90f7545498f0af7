/*
 * Bundle of granted goods in four repeated lists: packs, equipments, treasures and holy treasures,
 * under tags 1 to 4. The value-pack code hands it whole to the bag service, and reward and bonus
 * messages carry one.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Acquisition")]
    public class Acquisition : IExtensible
    {
        /// <summary>
        /// All four lists start empty and have no setters, and the deserializer adds to them. An
        /// Acquisition with nothing granted still has four empty lists rather than nulls.
        /// </summary>
        private readonly System.Collections.Generic.List<Pack> _packs = new System.Collections.Generic.List<Pack>();
        private readonly System.Collections.Generic.List<Equipment> _equipments = new System.Collections.Generic.List<Equipment>();
        private readonly System.Collections.Generic.List<Treasure> _treasures = new System.Collections.Generic.List<Treasure>();
        private readonly System.Collections.Generic.List<HolyTreasure> _holyTreasures = new System.Collections.Generic.List<HolyTreasure>();
        private IExtension extensionObject;

        /// <summary>
        /// Repeated fields without IsRequired write nothing when their list is empty.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="packs", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Pack> packs
        {
            get { return this._packs; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="equipments", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Equipment> equipments
        {
            get { return this._equipments; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="treasures", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Treasure> treasures
        {
            get { return this._treasures; }
        }

        [ProtoBuf.ProtoMemberAttribute(4, Name="holyTreasures", DataFormat=DataFormat.Default)]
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
