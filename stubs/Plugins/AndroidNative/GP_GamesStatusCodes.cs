// Stands in for the Android native plug-in's Google Play games status codes: STATUS_OK, or why a room
// could not be created or joined.
public enum GP_GamesStatusCodes { STATUS_OK, STATUS_NOT_SIGNED_IN, STATUS_INVITATION_NOT_FOUND }
