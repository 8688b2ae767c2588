using System.Collections;

/// <summary>
/// A single step the computer player may take this turn, returned by a behaviour or made by the
/// behaviour tree. The tree applies the valid action of the highest Weight; Cost is the raven
/// power the action is expected to spend.
/// </summary>
public abstract class AIAction
{
    protected AIAction(AIActionType type)
    {
        Type = type;
    }

    public AIActionType Type { get; private set; }

    public int Cost { get; set; }

    public int Weight { get; set; }

    /// <summary>
    /// Whether the action can still be applied; the tree also requires the power for its Cost.
    /// </summary>
    public virtual bool IsValid()
    {
        return true;
    }

    /// <summary>
    /// Carries out the action; the behaviour tree waits until the returned routine ends.
    /// </summary>
    public virtual IEnumerator Apply()
    {
        yield break;
    }
}
