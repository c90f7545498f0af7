/*
 * Returns the charts activities as a list of ChartsActivityDetail entries, together with a
 * required result code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetActivityPacketRes")]
    public class ChartsGetActivityPacketRes : IExtensible
    {
        /// <summary>
        /// Repeated message field: each detail is written as its own length-delimited record with
        /// key byte 10. An empty list writes nothing, so a reply with no activities carries only
        /// the error code.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsActivityDetail> _details = new System.Collections.Generic.List<ChartsActivityDetail>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="details", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsActivityDetail> details
        {
            get { return this._details; }
        }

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
