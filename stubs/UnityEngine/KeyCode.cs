// The engine stand-in's KeyCode: the keys the game asks for.
namespace UnityEngine;

public enum KeyCode { Escape = 27 }
