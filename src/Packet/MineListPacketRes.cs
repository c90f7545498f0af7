/*
 * Response carrying an int error code, a list of Mine messages and a required int robbedTimes, at
 * fields 1, 2 and 3. Each Mine nests its own GuarderInfo list, so decoding fills lists at two
 * levels.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="MineListPacketRes")]
    public class MineListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Never null. An empty mines list writes nothing, while errorCode and robbedTimes are
        /// always written.
        /// </summary>
        private readonly System.Collections.Generic.List<Mine> _mines = new System.Collections.Generic.List<Mine>();
        private int _robbedTimes;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, Name="mines", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<Mine> mines
        {
            get { return  this._mines; }
        }

        /// <summary>
        /// Plain int varint, sent even when it is 0 because it is required.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="robbedTimes", DataFormat=DataFormat.TwosComplement)]
        public int robbedTimes
        {
            get { return  this._robbedTimes; }
            set { this._robbedTimes = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
