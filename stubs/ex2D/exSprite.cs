// Stand-in for ex2D 1.x exSprite (a sprite drawn from an atlas) and exAtlas (the atlas asset).
// Nothing is drawn; the sprite keeps its colour, scale and which atlas element it shows.
using UnityEngine;

public class exAtlas : Object
{
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	[SerializeField] Color color_ = Color.white;
	[SerializeField] Vector2 scale_ = Vector2.one;

	public Color color
	{
		get { return color_; }
		set { color_ = value; }
	}

	public Vector2 scale
	{
		get { return scale_; }
		set { scale_ = value; }
	}

	public void SetSprite(exAtlas _atlas, int _index, bool _useTextureOffset)
	{
		atlas = _atlas;
		index = _index;
	}
}
