// The engine's part: builds the scene in code, as a scene file would, and plays about 15 s of frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static StorageController;

// Every call makes a separate GameObject holding just a new T, so components share an object only
// when added with AddComponent.
T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

// Two("car") gives entries "car1" and "car2", each with its own empty prefab object.
GoodItem[] Two(string kind) => new[] { kind + 1, kind + 2 }.Select(id => new GoodItem { id = id, prefab = new GameObject() }).ToArray();

var camera = Add<Camera>();
// Camera.main finds the camera by this tag.
camera.gameObject.tag = "MainCamera";
Add<GameWindow>().gameWindowCanvas = Add<Canvas>();
var game = Add<GameController>();
(game.cameraMode, game.mainCamera) = (CameraMode.TPS, camera);

var data = Add<DataModel>();
(data.Cars, data.CarGuns, data.PlayerGuns) = (Two("car"), Two("cargun"), Two("gun"));
// Each prefab's component gets the same id as its catalogue entry.
foreach (var car in data.Cars) car.prefab.AddComponent<CarController>().carInfo.id = car.id;
foreach (var gun in data.CarGuns.Concat(data.PlayerGuns)) gun.prefab.AddComponent<GunController>().gunID = gun.id;
(data.Skins, data.Hats, data.Shoes, data.Eyes, data.Smiles, data.Wheels) = (Two("skin"), Two("hat"), Two("shoes"), Two("eyes"), Two("smile"), Two("wheel"));
data.BotPlayerNames = new[] { new BotName { name = "Rex" }, new BotName { name = "Ada" } };

var screen = Add<BaseScreen>();
screen.camPos = new GameObject().transform;
screen.camPos.position = new Vector3(0, 1, -10);
screen.Show();

var crosshair = Add<CursorCrosshair>();
crosshair.AimSprite = Add<Image>();
(crosshair.selectColor, crosshair.deselectColor) = (new Color(1, 0, 0), new Color(1, 1, 1));
(crosshair.tpsCursorPos, crosshair.fpsCursorPos) = (new GameObject().transform, new GameObject().transform);
(crosshair.tpsCursorPos.anchoredPosition, crosshair.fpsCursorPos.anchoredPosition) = (new Vector2(400, 300), new Vector2(400, 250));

Add<PhotonView>().gameObject.AddComponent<DisconnectedPlayersChecker>();

// Another client's player, silent after joining; its car is ahead of the camera.
var player = Add<PlayerController>();
// isMine stays false, so PlayerController.Start adds this player to GameController's OtherPlayers.
player.gameObject.AddComponent<PhotonView>().viewID = 2;
player.myCar = Add<CarController>();
player.myCar.gameObject.tag = "Car";
player.myCar.gameObject.AddComponent<Collider>().radius = 1.5f;
// If Show leaves the camera at (0, 1, -10), the ray through the TPS cursor at (400, 300), the
// centre of an 800 by 600 view, runs along +z and meets this 1.5-radius sphere 13.5 units out.
player.myCar.transform.position = new Vector3(0, 1, 5);
var hud = player.gameObject.AddComponent<HUDInfo>();
(hud.item_name, hud.armorCountImage) = (Add<Text>(), Add<RawImage>());
hud.armorCountImage.rectTransform.sizeDelta = new Vector2(100, 10);
hud.SetName(data.GetFreeRandomBotName());
hud.UpdateView(35, 100);

string Aim() => "aim marker: " + (crosshair.AimSprite.color == crosshair.selectColor ? "select" : "deselect") + " colour";
// After 150 frames of 0.1 s, the silent player has been quiet 14.9 s, more than the 12.4 s after
// which the DisconnectedPlayers test expects a player gone.
for (int frame = 1; frame <= 150; frame++) {
	Engine.Frame(0.1f);
	// Printed after the first frame has run Awake, Start and Update once.
	if (frame == 1) Console.WriteLine(Aim());
}
// These read PlayerPrefs.json, which stays on disk, so values left by earlier runs show up too.
Console.WriteLine("kept: " + string.Join(", ", CurrentPlayerCar, SelectedPlayerGun, SelectedCarGun, SelectedSkin, SelectedHat,
	SelectedShoes, SelectedEyes, SelectedSmile, PlayerPrefs.GetInt("Coins") + " coins"));
Console.WriteLine(Aim() + "; HUD: " + hud.item_name.text + ", bar at x " + hud.armorCountImage.rectTransform.anchoredPosition.x
	+ "; other players left: " + game.OtherPlayers.Count);
