/*
 * Builds a toggle list of blueprint items under a UIGrid and keeps BlueprintGOList parallel to
 * BlueprintList, so item i belongs to blueprint i. buildView rebuilds everything and selects the
 * first item. flushTips only re-evaluates each item's tips child, so it must follow a buildView
 * over the same list.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScrollViewBluePrint : MonoBehaviour {
	public GameObject itemPrefab;
	public List<Blueprint> BlueprintList;
	public List<GameObject> BlueprintGOList = new List<GameObject>();
	public void buildView ()
	{
		// Without a prefab or any blueprints, the existing items are left untouched.
		if(itemPrefab == null || null == BlueprintList || BlueprintList.Count <= 0)
		{
			return;
		}
		
		clearView();

		// Called once with id 0 and true before the per-item checks; its result is not used.
		BlueprintDB.HaveAllPieces (0, true);
		bool flag = true;
		foreach(Blueprint e in BlueprintList)
		{
			GameObject item = NGUITools.AddChild(gameObject, itemPrefab);
			BlueprintGOList.Add (item);
			item.name = e.id + "";
			BlueprintItemOnClick mBlueprintItemOnClick = item.GetComponent<BlueprintItemOnClick>();
			mBlueprintItemOnClick.mBlueprint = e;
			
			FuckUtils.FetchControl<UILabel>(item, "name").text = e.name;
			FuckUtils.FetchControl<UISprite>(item, "level").spriteName = ChipDB.GetSpriteName(e.level);
			// The tips child is shown when HaveAllPieces returns true for this blueprint's id.
			bool isTip = BlueprintDB.HaveAllPieces(e.id, false);
			NGUITools.SetActive(item.transform.Find("tips").gameObject, isTip);
			if(flag)
			{
				UIToggle mUIToggle = item.GetComponent<UIToggle>();
				mUIToggle.value = true;
				flag = false;
			}
		}
		
		GetComponent<UIGrid>().repositionNow = true;
	}

	//FLUSH ITEM DISPLAY
	public void flushTips()
	{
		int i = 0;
		foreach(Blueprint e in BlueprintList)
		{
			bool isTip = BlueprintDB.HaveAllPieces(e.id, false);
			GameObject item = BlueprintGOList[i];
			NGUITools.SetActive(item.transform.Find("tips").gameObject, isTip);
			i++;
		}
	}
	
	
	public void clearView()
	{
		BlueprintGOList.Clear ();
		while (transform.childCount > 0) {
			var t = transform.GetChild (0);
			if (t != null) {
				// Detaching first lowers childCount at once, so the loop ends even though the
				// destroy itself may be deferred.
				t.parent = null;
				NGUITools.Destroy (t.gameObject);
			}
		}
	}
}
