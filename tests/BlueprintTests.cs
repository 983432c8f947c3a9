/*
 * xUnit builds a new instance for each test. The constructor therefore rebuilds the bpItem prefab,
 * a ScrollViewBluePrint listing blueprints 201 and 202, and designs 303 and 301 at one each, then
 * calls buildView, so every test starts from those two built items.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BlueprintTests : GameTest
{
	readonly ScrollViewBluePrint view;

	public BlueprintTests()
	{
		GameObject item = Prefab("bpItem");
		Node(item, "name", typeof(UILabel));
		Node(item, "level", typeof(UISprite));
		Node(item, "tips");
		item.AddComponent<BlueprintItemOnClick>();
		item.AddComponent<UIToggle>();
		view = Node("UI Root/BlueprintPanel/scroll", typeof(UIGrid)).AddComponent<ScrollViewBluePrint>();
		view.itemPrefab = item;
		view.BlueprintList = new List<Blueprint> { BlueprintDB.GetBlueprint(201), BlueprintDB.GetBlueprint(202) };
		// With these designs, item 202 shows its tips and 201 does not. The flushTips test adds
		// design 302 to turn 201's tips on.
		GameUser.Instance.FlushDesigns(303, 1);
		GameUser.Instance.FlushDesigns(301, 1);
		view.buildView();
	}

	GameObject Item(int i) => view.transform.GetChild(i).gameObject;

	static bool Tips(GameObject item) => item.transform.Find("tips").gameObject.activeSelf;

	[Fact]
	public void BuildViewShowsEachBlueprint()
	{
		Assert.Equal(2, view.transform.childCount);
		Assert.Equal(new[] { "201", "202" }, new[] { Item(0).name, Item(1).name });
		Assert.Equal("Thunder blueprint", Item(0).transform.Find("name").GetComponent<UILabel>().text);
		Assert.Equal("lan da", Item(0).transform.Find("level").GetComponent<UISprite>().spriteName);
		Assert.Equal("lv da", Item(1).transform.Find("level").GetComponent<UISprite>().spriteName);
		Assert.Same(view.BlueprintList[1], Item(1).GetComponent<BlueprintItemOnClick>().mBlueprint);
		Assert.False(Tips(Item(0)));
		Assert.True(Tips(Item(1)));
		Assert.True(Item(0).GetComponent<UIToggle>().value);
		Assert.False(Item(1).GetComponent<UIToggle>().value);
		Assert.True(view.GetComponent<UIGrid>().repositionNow);
	}

	[Fact]
	public void BuildViewWithoutListOrPrefabKeepsOldItems()
	{
		// A null list, an empty list and a null prefab each make buildView do nothing, so the two
		// original items survive all three calls.
		GameObject first = Item(0);
		view.BlueprintList = null;
		view.buildView();
		view.BlueprintList = new List<Blueprint>();
		view.buildView();
		view.BlueprintList = new List<Blueprint> { BlueprintDB.GetBlueprint(202) };
		view.itemPrefab = null;
		view.buildView();
		Assert.Equal(2, view.transform.childCount);
		Assert.Same(first, Item(0));
	}

	[Fact]
	public void FlushTipsShowsCompletedBlueprint()
	{
		GameUser.Instance.FlushDesigns(302, 1);
		view.flushTips();
		Assert.True(Tips(Item(0)));
	}

	[Fact]
	public void ClearViewRemovesEveryItem()
	{
		// clearView must both remove the children and empty BlueprintGOList, the view's own list
		// of built items.
		view.clearView();
		Assert.Equal(0, view.transform.childCount);
		Assert.Empty(view.BlueprintGOList);
	}
}
