// The engine stand-in's uGUI namespace: the game names it in using directives and uses none of its types.
namespace UnityEngine.UI;

internal static class Namespace { }
