// Stands in for the Android native plug-in's room status: no room, waiting for the opponent, or active
// (everyone connected, data flows).
public enum GP_RTM_RoomStatus { ROOM_STATUS_NONE, ROOM_STATUS_CONNECTING, ROOM_STATUS_ACTIVE }
