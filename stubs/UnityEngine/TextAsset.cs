// The engine stand-in's TextAsset: the text of a .txt/.xml/.csv resource.
namespace UnityEngine;

public class TextAsset : Object
{
	public TextAsset(string text) { this.text = text; }
	public string text { get; }
}
