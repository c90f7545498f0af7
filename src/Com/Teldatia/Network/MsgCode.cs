/*
 * Network status codes with explicit values: 100 to 105 for connection progress and packet
 * notices, and 400 to 410 for errors.
 */
namespace Com.Teldatia.Network
{
	public enum MsgCode
	{
		CONNECTING = 100,
		CONNECT_RESPONSE = 101,
		DISCONNECT = 102,
		CONNECT_FINISH = 103,
		PACKET_NOT_DEFINE = 104,
		PACKET_DISCARD = 105,
		IP_FORMAT_ERROR = 400,
		PORT_ERROR = 401,
		CONNECTING_REPEAT = 402,
		CONNECTION_REPEAT = 403,
		DISCONNECT_ERROR = 404,
		CONNECTION_RETRY = 405,
		CONNECT_FAILED = 406,
		PACKETSELECT_NOT_FOUND = 407,
		STREAM_WRITE_ERROR = 408,
		STREAM_READ_ERROR = 409,
		THREAD_CREATE_FEILED = 410
	}
}
