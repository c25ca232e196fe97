// Plug-in stand-in (not 2D Toolkit): sprite, animator, sprite collection and tile map components that
// keep their values and draw nothing. A collection's atlas is a blank material with a blank texture
// (missing art is a blank placeholder).
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public bool FlipX;
}

[RequireComponent(typeof(tk2dSprite))]
public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSprite Sprite { get { return GetComponent<tk2dSprite>(); } }
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public Material[] materials = { new Material { mainTexture = new Texture2D(2, 2) } };
}

public class tk2dSpriteCollection : MonoBehaviour
{
	public tk2dSpriteCollectionData spriteCollection;
}

public class tk2dTileMap : MonoBehaviour
{
	public tk2dSpriteCollectionData Editor__SpriteCollection;
	public tk2dSpriteCollectionData SpriteCollectionInst { get { return Editor__SpriteCollection; } }
}
