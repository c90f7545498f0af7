/*
 * Reply holding an error code, an optional mine and a rob count. errorCode and robTimes are
 * required, so protobuf-net always writes them, even as 0. mine is optional and written only when
 * it is set.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineRobInfoPacketRes")]
    public class MineRobInfoPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Not initialised, so mine stays null when field 2 is missing from the message. Readers
        /// must test it for null before use.
        /// </summary>
        private Mine _mine;
        private int _robTimes;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=false, Name="mine", DataFormat=DataFormat.Default)]
        public Mine mine
        {
            get { return  this._mine; }
            set { this._mine = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="robTimes", DataFormat=DataFormat.TwosComplement)]
        public int robTimes
        {
            get { return  this._robTimes; }
            set { this._robTimes = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
