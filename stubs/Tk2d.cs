// Stand-in for 2D Toolkit: the camera component (only declared) and the sprite's untrimmed bounds.
using UnityEngine;

public class tk2dCamera : MonoBehaviour { }

public class tk2dSprite : MonoBehaviour
{
	public Bounds GetUntrimmedBounds() => GetComponent<Renderer>().bounds;
}
