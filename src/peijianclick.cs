/*
 * On click, hides the niudanpanel, apshangdian and center4wd children of the shop panel, shows
 * centerpeijian, then sends peijianInit to the shop panel's components.
 */
using UnityEngine;

public class peijianclick : MonoBehaviour 
{
    void OnClick()
    {
        GameStart.shangchengPanel.transform.Find("niudanpanel").gameObject.SetActive(false);
        GameStart.shangchengPanel.transform.Find("apshangdian").gameObject.SetActive(false);
        GameStart.shangchengPanel.transform.Find("center4wd").gameObject.SetActive(false);
        GameStart.shangchengPanel.transform.Find("centerpeijian").gameObject.SetActive(true);
        GameStart.shangchengPanel.SendMessage("peijianInit");
    }
}
