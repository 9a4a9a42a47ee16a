using UnityEngine;

public class GameUtils
{
	/// <summary>
	/// The first descendant of that name, depth first, inactive ones too; null when there is none.
	/// </summary>
	public static GameObject FindChild(GameObject parent, string name)
	{
		foreach (Transform child in parent.transform)
		{
			if (child.gameObject.name == name)
			{
				return child.gameObject;
			}
			GameObject found = FindChild(child.gameObject, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
