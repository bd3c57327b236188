// The engine's part: builds the scene in code, as a scene file would, and plays about 15 s of frames.
using System;
using UnityEngine;
using UnityEngine.UI;

T Add<T>(string name) where T : Component, new() {
	return new GameObject(name).AddComponent<T>();
}

// A good's prefab is not in the scene, so it is kept switched off.
GoodItem Good(string id, Component prefab = null) {
	prefab?.gameObject.SetActive(false);
	return new GoodItem { id = id, name = id, prefab = prefab?.gameObject, price = 100 };
}
GoodItem Gun(string id) {
	var gun = Add<GunController>(id);
	gun.gunID = id;
	return Good(id, gun);
}
GoodItem Car(string id) {
	var car = Add<CarController>(id);
	car.carInfo.id = id;
	return Good(id, car);
}
GoodItem[] Two(Func<string, GoodItem> make, string kind) {
	return new[] { make(kind + "1"), make(kind + "2") };
}

var camera = Add<Camera>("Main Camera");
camera.gameObject.tag = "MainCamera";
Add<GameWindow>("GameWindow").gameWindowCanvas = Add<Canvas>("Canvas");
var game = Add<GameController>("GameController");
game.cameraMode = CameraMode.TPS;
game.mainCamera = camera;

var data = Add<DataModel>("DataModel");
data.Cars = Two(Car, "car");
data.CarGuns = Two(Gun, "cargun");
data.PlayerGuns = Two(Gun, "gun");
data.Skins = Two(id => Good(id), "skin");
data.Hats = Two(id => Good(id), "hat");
data.Shoes = Two(id => Good(id), "shoes");
data.Eyes = Two(id => Good(id), "eyes");
data.Smiles = Two(id => Good(id), "smile");
data.Wheels = Two(id => Good(id), "wheel");
data.BotPlayerNames = new[] { new BotName { name = "Rex" }, new BotName { name = "Ada" } };

var screen = Add<BaseScreen>("Screen");
screen.camPos = new GameObject("CamPos").transform;
screen.camPos.position = new Vector3(0, 1, -10);
screen.Show();

var crosshair = Add<CursorCrosshair>("Crosshair");
crosshair.AimSprite = Add<Image>("Marker");
crosshair.selectColor = new Color(1, 0, 0);
crosshair.deselectColor = new Color(1, 1, 1);
crosshair.tpsCursorPos = new GameObject("TpsCursorPos").transform;
crosshair.tpsCursorPos.anchoredPosition = new Vector2(400, 300);
crosshair.fpsCursorPos = new GameObject("FpsCursorPos").transform;
crosshair.fpsCursorPos.anchoredPosition = new Vector2(400, 250);

var network = new GameObject("Network");
network.AddComponent<PhotonView>().viewID = 1;
network.AddComponent<DisconnectedPlayersChecker>();

// Another client's player, who never sends anything after joining.
var player = Add<PlayerController>("Player");
player.gameObject.AddComponent<PhotonView>().viewID = 2;
player.myCar = Add<CarController>("PlayerCar");
player.myCar.gameObject.tag = "Car";
player.myCar.gameObject.AddComponent<Collider>().radius = 1.5f;
player.myCar.transform.position = new Vector3(0, 1, 5);
var hud = player.gameObject.AddComponent<HUDInfo>();
hud.item_name = Add<Text>("Name");
hud.armorCountImage = Add<RawImage>("HealthBar");
hud.armorCountImage.rectTransform.sizeDelta = new Vector2(100, 10);
hud.SetName(data.GetFreeRandomBotName());
hud.UpdateView(35, 100);

var row = Add<FinalTableRowItem>("ResultRow");
row.back = Add<Image>("RowBack");
row.backColor = new Color(1, 0.8f, 0);

string Aim() {
	return crosshair.AimSprite.color == crosshair.selectColor ? "select colour" : "deselect colour";
}

for (int frame = 1; frame <= 150; frame++) {
	Engine.Frame(0.1f);
	if (frame == 10) Console.WriteLine("aim marker at 1 s: " + Aim());
}
row.HighlightSelf();

Console.WriteLine("car " + StorageController.CurrentPlayerCar + ", gun " + StorageController.SelectedPlayerGun
	+ ", car gun " + StorageController.SelectedCarGun + ", skin " + StorageController.SelectedSkin
	+ ", hat " + StorageController.SelectedHat + ", shoes " + StorageController.SelectedShoes
	+ ", eyes " + StorageController.SelectedEyes + ", smile " + StorageController.SelectedSmile);
Console.WriteLine("coins: " + PlayerPrefs.GetInt("Coins") + ", bought guns: " + data.GetBoughtPlayerGuns().Count
	+ " player, " + data.GetBoughtCarGuns().Count + " car");
Console.WriteLine("aim marker at 15 s: " + Aim());
Console.WriteLine("HUD: " + hud.item_name.text + ", bar at x " + hud.armorCountImage.rectTransform.anchoredPosition.x
	+ ", " + hud.armorCountImage.color);
Console.WriteLine("other players left: " + game.OtherPlayers.Count);
Console.WriteLine("result row: " + row.back.color + ", weak device: " + DeviceFilter.isWeak);
