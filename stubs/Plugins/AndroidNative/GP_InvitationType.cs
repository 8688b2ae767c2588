// Stands in for the Android native plug-in's invitation kind (real-time room or turn-based match).
public enum GP_InvitationType { TYPE_REAL_TIME, TYPE_TURN_BASED }
