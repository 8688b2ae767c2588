using System.Xml.Serialization;

/// <summary>
/// A condition gating an AIBehavior: the behaviour tree asks a behaviour for an action only when
/// every one of its conditions is set. isFirstPass is true on the tree's first pass of a turn.
/// The public fields of the subclasses are their settings, read from the behaviour data.
/// </summary>
public abstract class AIBehaviorCondition
{
    protected AIBehaviorCondition(ConditionType type)
    {
        Type = type;
    }

    [XmlIgnore]
    public ConditionType Type { get; private set; }

    public abstract bool IsSet(bool isFirstPass);

    public enum ConditionType { Damage, Defensive, Rune, Random, RavenPower }
}
