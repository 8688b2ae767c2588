// The engine stand-in's RaycastHit (declared by the game, never filled).
namespace UnityEngine;

public struct RaycastHit
{
}
