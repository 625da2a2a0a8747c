/*
 * At Start, sets the material render queue of this object and of each direct child to rQueue (4000
 * by default); deeper descendants are not changed.
 */
using UnityEngine;

public class RenderFrontThanNGUI : MonoBehaviour
{
	[ SerializeField ] private int rQueue = 4000;
	void Start ( ) 
	{
		GetComponent<Renderer> ( ).material.renderQueue = rQueue;

		var root = transform;
		for ( int i = 0; i < root.childCount; ++i ) 
		{
			// 子オブジェクトのマテリアルを変えます
			root.GetChild ( i ).gameObject.GetComponent<Renderer> ( ).material.renderQueue = rQueue;
		}
	}
}
