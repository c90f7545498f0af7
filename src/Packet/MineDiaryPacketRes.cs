/*
 * Response pairing a required int error code at field 1 with a list of Diary messages at field 2.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineDiaryPacketRes")]
    public class MineDiaryPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Readonly and never null. Each decoded Diary is appended, so a response with no entries
        /// leaves an empty list rather than null.
        /// </summary>
        private readonly System.Collections.Generic.List<Diary> _diaries = new System.Collections.Generic.List<Diary>();
        private IExtension extensionObject;

        /// <summary>
        /// Written even when it is 0, because it is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="diaries", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Diary> diaries
        {
            get { return  this._diaries; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
