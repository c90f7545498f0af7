/*
 * Returns a repeated ChartsPlayerInfo field at tag 1 and a required int errorCode at tag 2 in one
 * protobuf-net message. extensionObject keeps any other tags.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="GetChartsPacketRes")]
    public class GetChartsPacketRes : IExtensible
    {
        /// <summary>
        /// Pre-created and read-only, so decoding appends into it; with no players it is empty
        /// rather than null, and no tag 1 is written.
        /// </summary>
        private readonly System.Collections.Generic.List<ChartsPlayerInfo> _players = new System.Collections.Generic.List<ChartsPlayerInfo>();
        private int _errorCode;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, Name="players", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<ChartsPlayerInfo> players
        {
            get { return this._players; }
        }

        /// <summary>
        /// errorCode is written even when players is empty and the code is 0.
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
