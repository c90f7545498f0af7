/*
 * Returns an error code and a repeated list of 64-bit task ids.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="LeagueGetTaskListPacketRes")]
    public class LeagueGetTaskListPacketRes : IExtensible
    {
        private int _errorCode;
        /// <summary>
        /// Decoded ids are appended here in the order they arrive on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<long> _taskIds = new System.Collections.Generic.List<long>();
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="errorCode", DataFormat=DataFormat.TwosComplement)]
        public int errorCode
        {
            get { return  this._errorCode; }
            set { this._errorCode = value; }
        }

        /// <summary>
        /// No IsPacked is set, so each id is written with its own tag-2 key; as a varint, an id of
        /// 5 takes one byte after the key and a negative id takes ten.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, Name="taskIds", DataFormat=DataFormat.TwosComplement)]
        public System.Collections.Generic.List<long> taskIds
        {
            get { return  this._taskIds; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
