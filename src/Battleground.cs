using UnityEngine;

/// <summary>
/// A battlefield a campaign node is fought on; its Name labels the node's pin.
/// </summary>
public class Battleground : ScriptableObject
{
	public string Name;
}
