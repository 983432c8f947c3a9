/*
 * On click, opens a URL chosen by type. useURL opens the url field itself, and useSystemPreperty
 * opens the system property whose numeric id is written in url.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {
    
	public enum Type {
		useURL =1, // 点击button直接打开URL，例如百度
		useSystemPreperty =2 // 点击button 对应SystemPreperty.json 文件里面的属性ID
	}
    public Type type = Type.useURL;
    public string url = "http://www.baidu.com";
    void OnClick() {        
		switch(type) {
			case Type.useURL:
				Application.OpenURL(url);
				break;
			case Type.useSystemPreperty:
				// int.Parse throws if url is not a number, so in this mode the field must hold an
				// id.
				Application.OpenURL(SystemPropertyDB.getValue(int.Parse(url)));
				break;
		}
    }
}
