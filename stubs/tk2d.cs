// Stand-in for the 2D Toolkit renderer: sprites and text meshes keep what they would draw.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class tk2dClippedSprite : tk2dSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	private string committedText = "";

	/// <summary>The text that a player sees: the one last committed.</summary>
	public string CommittedText => committedText;

	public void Commit()
	{
		committedText = text;
	}
}
