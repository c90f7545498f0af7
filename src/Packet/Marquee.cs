/*
 * Holds a message text together with scheduling data: a MarqueeType, a time-limit flag with long
 * start and end times, a specific-time flag with a list of DateTime values, an int named
 * inervalTime and a repeat count. MarqueePacketBc wraps one instance as its only field. All scalar
 * fields are required and always written, while the DateTime list is optional. contentCompile
 * returns the stored message unchanged.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Marquee")]
    public class Marquee : IExtensible
    {
        /// <summary>
        /// The enum is itself a protobuf contract, so its members go on the wire as the ints given
        /// in ProtoEnum. For example, IMMEDIATE_SERVER is sent as 2.
        /// </summary>
        [ProtoBuf.ProtoContract(Name=@"MarqueeType")]
        public enum MarqueeType
        {
            [ProtoBuf.ProtoEnum(Name=@"DEFAULT", Value=0)]
            DEFAULT = 0,
            [ProtoBuf.ProtoEnum(Name=@"IMMEDIATE_APP", Value=1)]
            IMMEDIATE_APP = 1,
            [ProtoBuf.ProtoEnum(Name=@"IMMEDIATE_SERVER", Value=2)]
            IMMEDIATE_SERVER = 2
        }

        private int _sid;
        /// <summary>
        /// Starts as DEFAULT, because that member has the value 0. Being required, it is written
        /// even then.
        /// </summary>
        private MarqueeType _type;
        private string _message;
        private bool _isTimeLimit;
        private long _startTime;
        private long _endTime;
        private bool _isSpecificTime;
        /// <summary>
        /// Readonly and never null, and deserialization appends to it. protobuf-net encodes each
        /// DateTime in its own DateTime format, not as a long like startTime and endTime.
        /// </summary>
        private readonly System.Collections.Generic.List<DateTime> _SpecificTime = new System.Collections.Generic.List<DateTime>();
        private int _inervalTime;
        private int _repeat;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="sid", DataFormat=DataFormat.TwosComplement)]
        public int sid
        {
            get { return  this._sid; }
            set { this._sid = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="type", DataFormat=DataFormat.Default)]
        public MarqueeType type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="message", DataFormat=DataFormat.Default)]
        public string message
        {
            get { return  this._message; }
            set { this._message = value; }
        }

        /// <summary>
        /// isTimeLimit and isSpecificTime are bools encoded as varint 0 or 1. Nothing in this class
        /// links either flag to the time fields that follow it; every field is written regardless
        /// of the flags.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=true, Name="isTimeLimit", DataFormat=DataFormat.Default)]
        public bool isTimeLimit
        {
            get { return  this._isTimeLimit; }
            set { this._isTimeLimit = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="startTime", DataFormat=DataFormat.TwosComplement)]
        public long startTime
        {
            get { return  this._startTime; }
            set { this._startTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="endTime", DataFormat=DataFormat.TwosComplement)]
        public long endTime
        {
            get { return  this._endTime; }
            set { this._endTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(7, IsRequired=true, Name="isSpecificTime", DataFormat=DataFormat.Default)]
        public bool isSpecificTime
        {
            get { return  this._isSpecificTime; }
            set { this._isSpecificTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(8, Name="SpecificTime", DataFormat=DataFormat.Default)]
        public System.Collections.Generic.List<DateTime> SpecificTime
        {
            get { return  this._SpecificTime; }
        }

        [ProtoBuf.ProtoMemberAttribute(9, IsRequired=true, Name="inervalTime", DataFormat=DataFormat.TwosComplement)]
        public int inervalTime
        {
            get { return  this._inervalTime; }
            set { this._inervalTime = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(10, IsRequired=true, Name="repeat", DataFormat=DataFormat.TwosComplement)]
        public int repeat
        {
            get { return  this._repeat; }
            set { this._repeat = value; }
        }

        /// <summary>
        /// Returns message as stored, with no formatting applied. If message was never set, it
        /// returns null.
        /// </summary>
        public string contentCompile()
        {
            return this.message;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
