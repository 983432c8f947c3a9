/*
 * On enable, hides this object when system property id equals "0". Any other value leaves it
 * active.
 */
using UnityEngine;

public class SPControlActive : MonoBehaviour {

    public int id;
    public SPControlActive() {

    }

    void OnEnable() {
        string val = SystemPropertyDB.getValue(id);
        if (val == "0") {
            NGUITools.SetActive(this.gameObject, false);
        }
    }
}
