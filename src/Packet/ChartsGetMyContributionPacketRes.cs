/*
 * Returns a list of ChartsMyActivityInfo entries along with a required result code.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="ChartsGetMyContributionPacketRes")]
    public class ChartsGetMyContributionPacketRes : IExtensible
    {
        /// <summary>
        /// Repeated message under tag 1: each entry is a length-delimited record keyed by byte 10
        /// and is appended to this read-only list on read. When there are no entries, nothing is
        /// written for the field.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsMyActivityInfo> _myActivityInfos = new System.Collections.Generic.List<ChartsMyActivityInfo>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="myActivityInfos", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsMyActivityInfo> myActivityInfos
        {
            get { return this._myActivityInfos; }
        }

        /// <summary>
        /// Written even when zero, because the field is required.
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
