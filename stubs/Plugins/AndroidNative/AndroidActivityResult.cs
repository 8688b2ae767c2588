// Stands in for the Android native plug-in's activity result: whether a screen the game opened
// (here the real-time waiting room) closed with success.
public class AndroidActivityResult
{
    public AndroidActivityResult(bool isSucceeded) { IsSucceeded = isSucceeded; }

    public bool IsSucceeded { get; private set; }
}
