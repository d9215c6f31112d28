/*
 * Declares the protobuf-net message contracts for the tvout messages. Each class pairs private
 * backing fields with public properties whose ProtoMember attributes fix the field number, wire
 * name and encoding, and that number is what peers see on the wire, not the property name. Every
 * class also implements IExtensible through a private extensionObject, so fields not declared here
 * can be kept when a message is read. The classes hold data only: serialising and parsing are left
 * to the protobuf-net Serializer, which builds its model from these attributes.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using ProtoBuf.Meta;

namespace tvout {
    [Serializable, ProtoContract(Name = @"TVOutPing")]
    public class TVOutPing : IExtensible {
        /// <summary>
        /// Stays null until protobuf-net asks for extension storage, so a message read from the
        /// wire with no unknown fields carries no extra object.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// With no members, a TVOutPing serialises to an empty body of zero bytes, so on the wire
        /// it is told apart from other messages only by whatever framing carries it.
        /// </summary>
        public TVOutPing() {}
        /// <summary>
        /// Forwards to Extensible.GetExtensionObject with the field by reference, so the storage is
        /// created on first demand when createIfMissing is true and then reused by later calls on
        /// the same instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutHello")]
    public class TVOutHello : IExtensible {
        private int _serial_number;
        private int _major_ver;
        private int _minor_ver;
        private int _release_ver;
        private string _device_model;
        private IExtension extensionObject;

        public TVOutHello() {}

        /// <summary>
        /// IsRequired=true makes protobuf-net write the field even when it holds its default, so a
        /// zero serial number is still sent. With varint encoding, field 1 gets tag byte
        /// (1&lt;&lt;3)|0 = 8, and a value of 300 follows as the two bytes 0xAC 0x02.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"serial_number", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int serial_number {
            get { return _serial_number; }
            set { _serial_number = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"major_ver", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int major_ver {
            get { return _major_ver; }
            set { _major_ver = value; }
        }
        [ProtoMember(3, IsRequired=true, Name=@"minor_ver", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int minor_ver {
            get { return _minor_ver; }
            set { _minor_ver = value; }
        }
        [ProtoMember(4, IsRequired=true, Name=@"release_ver", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int release_ver {
            get { return _release_ver; }
            set { _release_ver = value; }
        }
        /// <summary>
        /// A string is length-delimited, so field 5 gets tag (5&lt;&lt;3)|2 = 42, then a varint
        /// byte count, then the UTF-8 bytes; the model "AB" would go out as 42, 2, 65, 66.
        /// </summary>
        [ProtoMember(5, IsRequired=true, Name=@"device_model", DataFormat = ProtoBuf.DataFormat.Default)]
        public string device_model {
            get { return _device_model; }
            set { _device_model = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutStateGame")]
    public class TVOutStateGame : IExtensible {
        private TVOutEnumStateGame _current_state_game;
        private IExtension extensionObject;

        public TVOutStateGame() {}

        /// <summary>
        /// TwosComplement on an enum sends its underlying integer as a plain varint, so the numeric
        /// values of TVOutEnumStateGame form part of the wire contract and renumbering its members
        /// changes what peers read.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"current_state_game", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumStateGame current_state_game {
            get { return _current_state_game; }
            set { _current_state_game = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutTimer")]
    public class TVOutTimer : IExtensible {
        private int _current_second;
        private IExtension extensionObject;

        public TVOutTimer() {}

        /// <summary>
        /// Sent as a plain varint with tag 8: a value of 5 is the two bytes 0x08 0x05. A negative
        /// value takes ten bytes for its payload under TwosComplement, because the int is
        /// sign-extended to 64 bits.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"current_second", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int current_second {
            get { return _current_second; }
            set { _current_second = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutPlayerInfoForChat")]
    public class TVOutPlayerInfoForChat : IExtensible {
        private string _player_name;
        private TVOutEnumCommandType _player_command;
        private IExtension extensionObject;

        public TVOutPlayerInfoForChat() {}

        [ProtoMember(1, IsRequired=true, Name=@"player_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string player_name {
            get { return _player_name; }
            set { _player_name = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"player_command", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumCommandType player_command {
            get { return _player_command; }
            set { _player_command = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutEventForChat")]
    public class TVOutEventForChat : IExtensible {
        private TVOutPlayerInfoForChat _tvout_player_1_info_for_chat;
        private TVOutEnumChatEvent _chat_event;
        private TVOutPlayerInfoForChat _tvout_player_2_info_for_chat;
        private IExtension extensionObject;

        public TVOutEventForChat() {}

        /// <summary>
        /// A nested message is written as length-delimited field 1, with tag (1&lt;&lt;3)|2 = 10, a
        /// byte count, and then the TVOutPlayerInfoForChat body with its own field numbers.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"tvout_player_1_info_for_chat", DataFormat = ProtoBuf.DataFormat.Default)]
        public TVOutPlayerInfoForChat tvout_player_1_info_for_chat {
            get { return _tvout_player_1_info_for_chat; }
            set { _tvout_player_1_info_for_chat = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"chat_event", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumChatEvent chat_event {
            get { return _chat_event; }
            set { _chat_event = value; }
        }
        /// <summary>
        /// Unlike the two fields above, this one is optional, and DefaultValue(null) lets
        /// protobuf-net skip it while it is null, so an event with a single player carries no field
        /// 3. Readers must allow for this property being null after parsing.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name=@"tvout_player_2_info_for_chat", DataFormat = ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TVOutPlayerInfoForChat tvout_player_2_info_for_chat {
            get { return _tvout_player_2_info_for_chat; }
            set { _tvout_player_2_info_for_chat = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutAddPlayer")]
    public class TVOutAddPlayer : IExtensible {
        private int _player_id;
        private string _player_name;
        private TVOutEnumCommandType _command_type;
        private IExtension extensionObject;

        public TVOutAddPlayer() {}

        /// <summary>
        /// TVOutAddPlayer, TVOutDeletePlayer and the three change messages each put player_id at
        /// field 1 with the same encoding, so a receiver can read that field the same way in all of
        /// them.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"player_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string player_name {
            get { return _player_name; }
            set { _player_name = value; }
        }
        [ProtoMember(3, IsRequired=true, Name=@"command_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumCommandType command_type {
            get { return _command_type; }
            set { _command_type = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutDeletePlayer")]
    public class TVOutDeletePlayer : IExtensible {
        private int _player_id;
        private IExtension extensionObject;

        public TVOutDeletePlayer() {}

        /// <summary>
        /// The only field in this message; the required flag means the id is written even when it
        /// is 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutChangePlayerCommand")]
    public class TVOutChangePlayerCommand : IExtensible {
        private int _player_id;
        private TVOutEnumCommandType _command_type;
        private IExtension extensionObject;

        public TVOutChangePlayerCommand() {}

        [ProtoMember(1, IsRequired=true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"command_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumCommandType command_type {
            get { return _command_type; }
            set { _command_type = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutChangePlayerName")]
    public class TVOutChangePlayerName : IExtensible {
        private int _player_id;
        private string _player_name;
        private IExtension extensionObject;

        public TVOutChangePlayerName() {}

        /// <summary>
        /// The name is field 2, length-delimited with tag 18, while the id before it is a varint
        /// under tag 8.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        [ProtoMember(2, IsRequired=true, Name=@"player_name", DataFormat = ProtoBuf.DataFormat.Default)]
        public string player_name {
            get { return _player_name; }
            set { _player_name = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"TVOutChangePlayerState")]
    public class TVOutChangePlayerState : IExtensible {
        private int _player_id;
        private TVOutEnumPlayerState _player_state;
        private IExtension extensionObject;

        public TVOutChangePlayerState() {}

        [ProtoMember(1, IsRequired=true, Name=@"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// The player state is sent as the integer value of TVOutEnumPlayerState under tag 16, so
        /// this enum's numbering is also fixed by what the receiver expects.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name=@"player_state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public TVOutEnumPlayerState player_state {
            get { return _player_state; }
            set { _player_state = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
