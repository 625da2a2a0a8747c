/*
 * Keeps one static Instance per subclass: Awake sets it, so the last object awoken wins, and
 * OnDestroy clears it only if it still refers to that object.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけあるコンポーネントの基底クラス
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
	/// <summary>シーンのインスタンス</summary>
	public static T Instance { get; private set; }

	protected virtual void Awake()
	{
		Instance = (T)this;
	}

	protected virtual void OnDestroy()
	{
		if (Instance == this) Instance = null;
	}
}
