/*
 * Colors an on-screen aim sprite by casting a camera ray through its position each frame and
 * checking whether the ray hits an object tagged Player or Car. It also moves the sprite between a
 * third-person and a first-person anchor when the camera mode changes. The first instance is
 * stored statically so other code can call the mode and show methods. Offline, Start disables the
 * whole object.
 */
using UnityEngine;
using UnityEngine.UI;
public class CursorCrosshair:MonoBehaviour
{
	public static CursorCrosshair instance;
	public Image AimSprite;
	public Color selectColor;
	public Color deselectColor;
	public RectTransform tpsCursorPos;
	public RectTransform fpsCursorPos;
	void Awake()     {
		// Only the first instance is stored; a later copy stays alive but never replaces it.
		if (instance == null) { instance = this; } 
	}
	void Start()
	{
		if (GameController.isOffline) {
			AimSprite.gameObject.SetActive(false);
			gameObject.SetActive(false);
			return;
		}
		// If cameraMode is neither FPS nor TPS, the sprite keeps its scene position and active
		// state.
		if(GameController.instance.cameraMode == CameraMode.FPS)
			OnEnterFpsCamMode();
		if(GameController.instance.cameraMode == CameraMode.TPS)
			OnEnterTpsCamMode();
	}
	
	void Update()
	{
		HighlightUICrosshair();
	}
	
	void HighlightUICrosshair()
	{
		// Scaling by the canvas factor turns canvas units into pixels. This matches the sprite's
		// on-screen point only when its anchors sit at the screen's bottom-left corner.
		Ray ray = Camera.main.ScreenPointToRay(GameWindow.instance.gameWindowCanvas.scaleFactor * AimSprite.rectTransform.anchoredPosition3D);
		RaycastHit hit;
		// A miss, or a hit farther than 500 units, falls back to the deselect color.
		if (Physics.Raycast(ray, out hit, 500))
			if (hit.collider.CompareTag("Player") || hit.collider.CompareTag("Car"))
				HighlightAim();
			else
				DeselectAim();
		else
			DeselectAim();
	}
	private void HighlightAim()    {
		AimSprite.color = selectColor;
	}

	private void DeselectAim()  {
		AimSprite.color = deselectColor;
	}
	public void OnEnterTpsCamMode() {
		AimSprite.gameObject.SetActive(true);
		AimSprite.rectTransform.anchoredPosition = tpsCursorPos.anchoredPosition;
	}
	public void OnEnterFpsCamMode()
	{
		AimSprite.gameObject.SetActive(true);
		AimSprite.rectTransform.anchoredPosition = fpsCursorPos.anchoredPosition;
	}

	public void OnEnterCarMode()
	{
		AimSprite.gameObject.SetActive(false);

	}

	public void ShowCrosshair(bool show)
	{
		AimSprite.gameObject.SetActive(show);
	}

}
