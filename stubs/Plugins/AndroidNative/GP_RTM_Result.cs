// Stands in for the Android native plug-in's real-time room result (reported on leaving a room).
public class GP_RTM_Result
{
    public GP_RTM_Result(GP_GamesStatusCodes status) { this.status = status; }

    public GP_GamesStatusCodes status { get; private set; }
}
