/*
 * On enable, shows system property id in the attached UILabel, but only while GameStart.CDMPanel
 * exists.
 */
using UnityEngine;

public class SPShowValueTools : MonoBehaviour {

    public int id;

    void OnEnable() {
        if (GameStart.CDMPanel != null) {
            transform.GetComponent<UILabel>().text = SystemPropertyDB.getValue(id);
        }
    }
}
