using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Root of the UI: finds each static panel by its field name under this object in Awake, and keeps
/// the stack of open views. Transmit swaps the current view for another, TransmitDlg opens a panel
/// over the current one and PopPanel closes the top one and shows the one under it.
/// </summary>
public class GameStart : MonoBehaviour {
	public static GameStart instance;
	public static string version = "1.0.0";

	public static UIPanel optionPanel, itemsPanel, BlueprintPanel, liaotianPanel, loginPanel, loginPanel_tai,
		CDMPanel, youjianxiangxiPanel, liansaiPanel, displayPanel, scdetailPanel, logonawardPanel,
		shangchengPanel, dailyHYDPanel, menuPanel;

	public UIAtlas atalas_4wdngui;
	/// <summary>The panel of each view, indexed by ViewIndex (scene data).</summary>
	public UIPanel[] views;

	private static List<UIPanel> stack = new List<UIPanel>();

	void Awake () {
		instance = this;
		stack.Clear();
		foreach (FieldInfo f in typeof(GameStart).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			if (f.FieldType == typeof(UIPanel)) {
				Transform t = FindDeep(transform, f.Name);
				f.SetValue(null, t == null ? null : t.GetComponent<UIPanel>());
			}
		}
	}

	static Transform FindDeep (Transform root, string name) {
		foreach (Transform child in root) {
			Transform t = child.name == name ? child : FindDeep(child, name);
			if (t != null) {
				return t;
			}
		}
		return null;
	}

	public static void Transmit (ViewIndex view) {
		if (stack.Count == 0) {
			// Until the first swap the current view is the one the scene opened with.
			UIPanel shown = System.Array.Find(instance.views, p => p != null && p.gameObject.activeSelf);
			if (shown != null) {
				stack.Add(shown);
			}
		}
		if (stack.Count > 0) {
			stack[stack.Count - 1].gameObject.SetActive(false);
		}
		UIPanel panel = instance.views[(int)view];
		stack.Add(panel);
		panel.gameObject.SetActive(true);
	}

	public static void TransmitDlg (UIPanel panel) {
		stack.Add(panel);
		panel.gameObject.SetActive(true);
	}

	public static void PopPanel () {
		if (stack.Count == 0) {
			return;
		}
		stack[stack.Count - 1].gameObject.SetActive(false);
		stack.RemoveAt(stack.Count - 1);
		if (stack.Count > 0) {
			stack[stack.Count - 1].gameObject.SetActive(true);
		}
	}
}
