using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI helpers: component lookup by child path, the atlas of each part type, the accessory page's
/// list, and re-parenting of loaded models.
/// </summary>
public static class FuckUtils {
	private static Dictionary<int, UIAtlas> atlases = new Dictionary<int, UIAtlas>();

	public static T FetchControl<T> (Transform root, string path) where T : Component {
		Transform t = root.Find(path);
		return t == null ? null : t.GetComponent<T>();
	}

	public static T FetchControl<T> (GameObject root, string path) where T : Component {
		return FetchControl<T>(root.transform, path);
	}

	/// <summary>The atlas prefab "Atlas/CarPart&lt;type&gt;"; 12 is the chips' atlas.</summary>
	public static UIAtlas GetAtlasByCarpartType (int partType) {
		UIAtlas atlas;
		if (!atlases.TryGetValue(partType, out atlas) || atlas == null) {
			GameObject go = Resources.Load<GameObject>("Atlas/CarPart" + partType);
			atlas = go == null ? null : go.GetComponent<UIAtlas>();
			atlases[partType] = atlas;
		}
		return atlas;
	}

	/// <summary>Re-lays the shop's accessory page list after the spare parts changed.</summary>
	public static void UpdateCarPartScroll (int index) {
		if (GameStart.shangchengPanel == null) {
			return;
		}
		UIGrid grid = GameStart.shangchengPanel.transform.Find("centerpeijian").GetComponentInChildren<UIGrid>();
		if (grid != null) {
			grid.repositionNow = true;
		}
	}

	/// <summary>Moves child under parent with a zero local position and rotation and unit scale.</summary>
	public static void AddChild (GameObject parent, GameObject child) {
		child.transform.parent = parent.transform;
		child.transform.localPosition = Vector3.zero;
		child.transform.localEulerAngles = Vector3.zero;
		child.transform.localScale = Vector3.one;
	}
}
