/*
 * Floating health bar that slides and recolours an image by the HP ratio, turning each frame to
 * match the camera's yaw.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDInfo : MonoBehaviour {

    public Text item_name;
    public RawImage armorCountImage;

    public void UpdateView(float curHP,float maxHP) {
        float width = armorCountImage.rectTransform.sizeDelta.x;
        float newPropotion = curHP / maxHP;
        // At full HP x is 0; at half HP with width 200, x is -100, so the bar slides left by the
        // fraction lost.
        float x = -width + width * newPropotion;
        armorCountImage.rectTransform.anchoredPosition = 
            new Vector2(x, armorCountImage.rectTransform.anchoredPosition.y);
        if (newPropotion < 0.25f) {
            armorCountImage.color = new Color(0.9f, 0.0f, 0.0f);
        }
        else if (newPropotion < 0.5f) {
            armorCountImage.color = new Color(0.9f, 0.6f, 0.0f);
        }
        else {
            armorCountImage.color = new Color(0.1f, 0.9f, 0.0f);
        }
        
    }

    public void SetName(string str) {
        item_name.text = str;
    }

    void Update () {
        // Only yaw is copied, so the bar stays upright while following the camera's heading.
        transform.rotation = Quaternion.Euler(0.0f, GameController.instance.mainCamera.transform.eulerAngles.y, 0.0f);
	}
}
