/*
 * Generic base that gives each MonoBehaviour subclass one static Instance. The Instance getter
 * finds the object lazily, and Awake registers it after the subclass's own setup. Objects are kept
 * across scene loads while DontDestroyFlg is true.
 */
using UnityEngine;

/**シングルトン基底クラス
 * 仕様：ヒエラルキーにGameObjectとして登録されているものに関して、縛りはなし
 *   参照方法）SceneLoadManager.Instance.LoadScene_Home();
 *         のような形。
 *   ※継承先の得意クラスなどで関数を使いたいときは、GetComponentを使って取ってくる。
 */
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;


	public static T Instance
	{
		get
		{
			if (SingletonMB<T>.instance == null)
			{
				// On first access, or after the reference was cleared, the scene is searched; null
				// is returned and logged if no object of type T exists.
				SingletonMB<T>.instance = (T)FindObjectOfType (typeof(T));

				if (SingletonMB<T>.instance == null){
					Debug.Log(typeof(T) + "インスタンス無いぞ…(´・ω・`)");
				}
			}
			return SingletonMB<T>.instance;
		}
	}

	/// <summary>
	/// The class is generic, so each T gets its own copy of this flag and of instance.
	/// </summary>
	protected static bool DontDestroyFlg = true;
	void Awake ()
	{
		// OverrideAwake runs before registration, so subclass setup happens even on a duplicate
		// that is then destroyed.
		OverrideAwake ();//継承先のAwake処理を先に呼ぶ
		CheckInstance ();
	}
	void OnDestroy()
	{
		// The reference is dropped only when objects are not persistent, so the next Instance call
		// searches the new scene.
		if(!DontDestroyFlg){
			SingletonMB<T>.instance = null;
		}
	}

	/**overrideAwake
	 * singletonクラスのawakeを使いたい場合に、処理を書く場所
	 */
	protected virtual void OverrideAwake ()
	{
	}
	protected bool CheckInstance ()
	{
		if (DontDestroyFlg) {
			DontDestroyOnLoad(gameObject);
		}
		// The first object registers itself; a later one is destroyed only when persistence is on.
		if (null == instance) {
			instance = (T)(object)FindObjectOfType (typeof(T));

			return true;
		}
		else if (DontDestroyFlg) {
			Destroy(gameObject);
		}

		return false;
	}
}
