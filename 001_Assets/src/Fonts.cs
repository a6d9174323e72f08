/*
 * Keeps one Font and Material pair per locale code and suffix, all set through serialized fields.
 * Only the first instance to run Start survives, and every later instance destroys its own
 * GameObject.
 */
using UnityEngine;

[System.Serializable]
public class Fonts : MonoBehaviour {
	/// <summary>
	/// Fields come in Font and Material pairs sharing a prefix, with _M_ and _B_ variants for every
	/// locale code.
	/// </summary>
	[SerializeField]
	public Font enUS_M_;
	[SerializeField]
	public Material enUS_M_mat_;

	[SerializeField]
	public Font enUS_B_;
	[SerializeField]
	public Material enUS_B_mat_;

	[SerializeField]
	public Font koKR_M_;
	[SerializeField]
	public Material koKR_M_mat_;

	[SerializeField]
	public Font koKR_B_;
	[SerializeField]
	public Material koKR_B_mat_;

	[SerializeField]
	public Font zhCN_M_;
	[SerializeField]
	public Material zhCN_M_mat_;

	[SerializeField]
	public Font zhCN_B_;
	[SerializeField]
	public Material zhCN_B_mat_;

	[SerializeField]
	public Font zhTW_M_;
	[SerializeField]
	public Material zhTW_M_mat_;

	[SerializeField]
	public Font zhTW_B_;
	[SerializeField]
	public Material zhTW_B_mat_;

	[SerializeField]
	public Font jaJP_M_;
	[SerializeField]
	public Material jaJP_M_mat_;

	[SerializeField]
	public Font jaJP_B_;
	[SerializeField]
	public Material jaJP_B_mat_;

	[SerializeField]
	public Font esES_M_;
	[SerializeField]
	public Material esES_M_mat_;

	[SerializeField]
	public Font esES_B_;
	[SerializeField]
	public Material esES_B_mat_;

	[SerializeField]
	public Font ptPT_M_;
	[SerializeField]
	public Material ptPT_M_mat_;

	[SerializeField]
	public Font ptPT_B_;
	[SerializeField]
	public Material ptPT_B_mat_;

	[SerializeField]
	public Font deDE_M_;
	[SerializeField]
	public Material deDE_M_mat_;

	[SerializeField]
	public Font deDE_B_;
	[SerializeField]
	public Material deDE_B_mat_;

	[SerializeField]
	public Font thTH_M_;
	[SerializeField]
	public Material thTH_M_mat_;

	[SerializeField]
	public Font thTH_B_;
	[SerializeField]
	public Material thTH_B_mat_;

	[SerializeField]
	public Font viVN_M_;
	[SerializeField]
	public Material viVN_M_mat_;

	[SerializeField]
	public Font viVN_B_;
	[SerializeField]
	public Material viVN_B_mat_;

	[SerializeField]
	public Font ruRU_M_;
	[SerializeField]
	public Material ruRU_M_mat_;

	[SerializeField]
	public Font ruRU_B_;
	[SerializeField]
	public Material ruRU_B_mat_;

	/// <summary>
	/// Static, so every Fonts instance shares it; nothing here resets it, so it stays true even
	/// after the first instance is destroyed.
	/// </summary>
	[System.NonSerialized]
	static bool instanced_ = false;
	
	/// <summary>
	/// A later instance finds the flag set and destroys its GameObject; Unity defers the
	/// destruction to the end of the frame, so the rest of Start still runs.
	/// </summary>
	public virtual void Start() {
		if (instanced_) {
			Destroy(gameObject);
		}
		instanced_ = true;
	}
}
