using UnityEngine;

/// <summary>
/// A page of the capsule shop (niudanpanel/niudanfenyePanel/...). InitPanel opens it fresh: the
/// result views of an earlier draw are closed.
/// </summary>
public class EggPanel : MonoBehaviour {
	private static readonly string[] results = { "gaoji", "diji", "xinpiangaoji", "suipianniudan" };

	public void InitPanel () {
		Transform shop = transform.parent.parent;
		foreach (string name in results) {
			Transform view = shop.Find(name);
			if (view != null) {
				view.gameObject.SetActive(false);
			}
		}
	}
}

public class CarEggPanel : EggPanel {
}

public class PartEggPanel : EggPanel {
}
