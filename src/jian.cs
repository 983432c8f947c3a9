/*
 * On click, lowers the number in the detail panel's quantity label by one unless it is already 1
 * or less.
 */
using UnityEngine;
using gnet;

public class jian : MonoBehaviour
{

    void OnClick()
    {
        UILabel num = FuckUtils.FetchControl<UILabel>(GameStart.scdetailPanel.transform, "ietm/shuliang");
        int number = int.Parse(num.text);
        if (number <= 1)
        {
            return;
        }
        num.text = (number - 1).ToString();
    
    }
}
