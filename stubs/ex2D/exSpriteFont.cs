// Stand-in for ex2D 1.x exSpriteFont (bitmap-font text); only its four colours, nothing is drawn.
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	[SerializeField] Color topColor_ = Color.white;
	[SerializeField] Color botColor_ = Color.white;
	[SerializeField] Color outlineColor_ = Color.black;
	[SerializeField] Color shadowColor_ = Color.black;

	public Color topColor { get { return topColor_; } set { topColor_ = value; } }
	public Color botColor { get { return botColor_; } set { botColor_ = value; } }
	public Color outlineColor { get { return outlineColor_; } set { outlineColor_ = value; } }
	public Color shadowColor { get { return shadowColor_; } set { shadowColor_ = value; } }
}
