/*
 * On each enable, shows guard frame 0 when the level of weapons[14] is at most 2, frame 1 for
 * levels 3–6, otherwise frame 2.
 */
using UnityEngine;

public class RichCatPreview : MonoBehaviour {

	public exSpriteAnimation guardHead;
	
	void OnEnable() {
		int lv = WeaponManager.Instance().weapons[14].GetLevel();
		if(lv <=2)
			guardHead.SetFrame("Cat16_Guard", 0);
		else if(lv<7)
			guardHead.SetFrame("Cat16_Guard", 1);
		else 
			guardHead.SetFrame("Cat16_Guard", 2);
	}
	
}
