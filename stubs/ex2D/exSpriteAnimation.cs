// Stand-in for ex2D 1.x exSpriteAnimation (plays frame clips on a sprite) and exSpriteAnimClip (a clip asset).
// Clips are found by name in "animations", as the inspector lists them; a clip plays once, so it is
// "playing" until its length has passed in game time. No frames are drawn; SetFrame records the frame.
using System.Collections.Generic;
using UnityEngine;

public class exSpriteAnimClip : Object
{
	public float length = 1f;   // seconds
}

public class exSpriteAnimation : MonoBehaviour
{
	public List<exSpriteAnimClip> animations;
	public exSpriteAnimClip defaultAnimation;
	public float speed = 1f;

	exSpriteAnimClip curAnimation;
	float curTime;
	bool playing;
	// test's part: the last SetFrame
	public exSpriteAnimClip frameClip;
	public int frame;

	exSpriteAnimClip GetAnimation(string _name)
	{
		for (int i = 0; i < animations.Count; i++)
			if (animations[i] != null && animations[i].name == _name)
				return animations[i];
		return null;
	}

	public void Play(string _name)
	{
		curAnimation = GetAnimation(_name);
		if (curAnimation != null)
		{
			curTime = 0;
			playing = true;
		}
	}

	public void PlayDefault()
	{
		if (defaultAnimation != null)
			Play(defaultAnimation.name);
	}

	public bool IsPlaying(string _name)
	{
		return enabled && playing && curAnimation != null && curAnimation.name == _name;
	}

	public void SetFrame(string _name, int _frame)
	{
		exSpriteAnimClip clip = GetAnimation(_name);
		if (clip != null && _frame >= 0)
		{
			frameClip = clip;
			frame = _frame;
		}
	}

	void Update()
	{
		if (!playing)
			return;
		curTime += Time.deltaTime * speed;
		if (curTime >= curAnimation.length)
			playing = false;
	}
}
