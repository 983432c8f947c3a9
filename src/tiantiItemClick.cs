/*
 * Makes sibling items open one at a time: clickFlag is 1 before an opening click and -1 before a
 * closing one, and it flips after each click. Clicking collapses and resets all other items, while
 * dragging collapses and resets every item, this one included. Each sibling must carry a
 * tiantiItemClick or the loops throw.
 */
using UnityEngine;
using gnet;

public class tiantiItemClick : MonoBehaviour {
	
	private int clickFlag = 1;
	public void OnClick(){
		Transform itemParent = transform.parent;
		foreach(Transform item in itemParent)
		{
			if(item != transform)
			{
				UIPlayTween tweener=item.gameObject.GetComponent<UIPlayTween>();
				if(tweener!=null)
				{
					tweener.Play(false);
				}
				item.gameObject.GetComponent<tiantiItemClick>().clickFlag = 1;
			}
		}
		UIPlayTween tween=gameObject.GetComponent<UIPlayTween>();
		if(clickFlag == 1 && tween!=null)
		{
			tween.Play(true);
		}
		if(clickFlag == -1 && tween!=null)
		{
			tween.Play(false);
		}
		
		clickFlag = clickFlag * -1;
	}
	
	void OnDrag(Vector2 delta){
		Transform itemParent = transform.parent;
		foreach(Transform item in itemParent)
		{
			UIPlayTween tweener=item.gameObject.GetComponent<UIPlayTween>();
			if(tweener!=null)
			{
				tweener.Play(false);
			}
			item.gameObject.GetComponent<tiantiItemClick>().clickFlag = 1;
		}
	}
}
