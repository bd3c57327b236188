/*
 * Screens switch by moving their RectTransform: hidden 1000 units up, or shown at the origin after
 * the main camera snaps to camPos.
 */
using UnityEngine;

public class BaseScreen : MonoBehaviour {
	public BaseScreen previousScreen;
    public Transform camPos;
	
	void Start () {

    }

    void Update () {
		
	}

    public virtual void Hide() {
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 1000, 0);
    }

    public virtual void Show() {
        Camera.main.transform.position = camPos.position;
        Camera.main.transform.rotation = camPos.rotation;
        gameObject.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
    }
}
