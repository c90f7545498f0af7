/*
 * Protobuf-net record for one diary entry. Every field except the name is required and is
 * therefore written even at zero. The optional name is left off the wire when it is null.
 */
namespace Packet
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// An entry of the pits' diary: the player robbed a pit (type 1) or was robbed (type 0), of whose
    /// owner or by whom, and what was taken.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContractAttribute(Name="Diary")]
    public class Diary : IExtensible
    {
        private int _type;
        private long _time;
        private int _mineType;
        private string _name;
        private long _itemId;
        private int _amount;
        private IExtension extensionObject;

        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get { return  this._type; }
            set { this._type = value; }
        }

        /// <summary>
        /// A long carried as a plain varint. This class does no conversion, so the value travels
        /// exactly as stored.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2, IsRequired=true, Name="time", DataFormat=DataFormat.TwosComplement)]
        public long time
        {
            get { return  this._time; }
            set { this._time = value; }
        }

        [ProtoBuf.ProtoMemberAttribute(3, IsRequired=true, Name="mineType", DataFormat=DataFormat.TwosComplement)]
        public int mineType
        {
            get { return  this._mineType; }
            set { this._mineType = value; }
        }

        /// <summary>
        /// The only optional field: a null name writes no field 4. After reading such an entry the
        /// property stays null, so consumers need a null check before using it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(4, IsRequired=false, Name="name", DataFormat=DataFormat.Default)]
        public string name
        {
            get { return  this._name; }
            set { this._name = value; }
        }

        /// <summary>
        /// A 64-bit id sent as a varint, unlike the 32-bit ids in the other messages. Narrowing it
        /// to int could truncate it.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(5, IsRequired=true, Name="itemId", DataFormat=DataFormat.TwosComplement)]
        public long itemId
        {
            get { return  this._itemId; }
            set { this._itemId = value; }
        }

        /// <summary>
        /// Required, so an amount of 0 is sent explicitly. A negative amount would encode as a
        /// ten-byte varint.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(6, IsRequired=true, Name="amount", DataFormat=DataFormat.TwosComplement)]
        public int amount
        {
            get { return  this._amount; }
            set { this._amount = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
