/*
 * Serializable row linking a key, a name and an optional type (empty by default) to a sprite.
 */
using UnityEngine;

[System.Serializable]
public class SpriteKey
{
	public string key;
	public string name;
	public string type = string.Empty;
	public Sprite sprite;
}
