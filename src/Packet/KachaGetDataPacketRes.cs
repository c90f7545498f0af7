/*
 * A protobuf-net reply bundling three repeated nested lists under tags 1 to 3: kacha machine
 * details, double activities and sale activities.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="KachaGetDataPacketRes")]
    public class KachaGetDataPacketRes : IExtensible
    {
        /// <summary>
        /// All three lists are readonly and created up front, so none is ever null; protobuf-net
        /// appends decoded entries, and an absent tag leaves its list empty.
        /// </summary>
        private readonly System.Collections.Generic.List<KachaDetail> _kachaDetail = new System.Collections.Generic.List<KachaDetail>();
        private readonly System.Collections.Generic.List<KachaDoubleActivity> _kachaDoubleActivity = new System.Collections.Generic.List<KachaDoubleActivity>();
        private readonly System.Collections.Generic.List<KachaSaleActivity> _kachaSaleActivity = new System.Collections.Generic.List<KachaSaleActivity>();
        private IExtension extensionObject;

        /// <summary>
        /// Each KachaDetail here carries its own id-list strings, which its getters parse on
        /// demand.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, Name="kachaDetail", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<KachaDetail> kachaDetail
        {
            get { return this._kachaDetail; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="kachaDoubleActivity", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<KachaDoubleActivity> kachaDoubleActivity
        {
            get { return this._kachaDoubleActivity; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, Name="kachaSaleActivity", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<KachaSaleActivity> kachaSaleActivity
        {
            get { return this._kachaSaleActivity; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
