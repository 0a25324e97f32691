// Stand-in for 2D Toolkit's text mesh and sprite (tk2dTextMesh, tk2dSprite).
using UnityEngine;

public class tk2dTextMesh : Component
{
	public string text = "";
}

public class tk2dSprite : Component
{
	public string spriteName = "";
	public void SetSprite(string name) { spriteName = name; }
}
