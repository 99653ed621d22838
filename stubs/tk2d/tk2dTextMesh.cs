// Stand-in for 2D Toolkit's text mesh (nothing is drawn): Commit() writes "text <scene path>: <text>".
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {

	public string text;

	/// <summary>
	/// Shows the text, here as a line naming the object by its scene path, e.g. /Menus/Tutorial/Label.
	/// </summary>
	public void Commit () {
		string path = "";
		for (Transform t = transform; t != null; t = t.parent) {
			path = "/" + t.name + path;
		}
		System.Console.WriteLine("text " + path + ": " + text);
	}
}
