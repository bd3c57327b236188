/*
 * xUnit tests that build small scenes in code, step them with Engine.Frame and check what the
 * game's behaviours leave on components and in PlayerPrefs. The constructor clears the scene and
 * prefs and resets the static flags before each test; because scene, prefs and Time are shared
 * statics, parallel runs are disabled. Game, Goods and Player are builders the tests combine.
 * Time.time is never reset, so timing checks count from when objects start, not from zero.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static StorageController;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	static readonly Color red = new Color(1, 0, 0), white = new Color(1, 1, 1);
	/// <summary>
	/// Goods assigns its groups by index in this order, and Catalogue pairs the lookups with it, so
	/// goods[0] is cars and goods[1] car guns.
	/// </summary>
	static readonly string[] kinds = { "car", "cargun", "gun", "skin", "hat", "shoes", "eyes", "smile", "wheel" };

	public JobTests() {
		// Inactive objects are included so that none survive; the frame after this then applies
		// the destroys, which wait for a frame.
		foreach (var go in Object.FindObjectsOfType<GameObject>(true)) Object.Destroy(go);
		Frames(1);
		// Cleared after that frame, so anything saved while the old scene ran or was torn down is
		// dropped too.
		PlayerPrefs.DeleteAll();
		GameController.isOffline = false;
		PhotonNetwork.player.isMasterClient = true;
	}

	static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Engine.Frame(0.1f);
	}

	/// <summary>
	/// The camera sits at the origin facing +z with an 800 by 600 view, so the TPS cursor at (400,
	/// 300) aims dead ahead and the FPS one sits 100 px below.
	/// </summary>
	static CursorCrosshair Game(CameraMode mode = CameraMode.TPS) {
		var game = Add<GameController>();
		(game.cameraMode, game.mainCamera) = (mode, Add<Camera>());
		game.mainCamera.gameObject.tag = "MainCamera";
		Add<GameWindow>().gameWindowCanvas = Add<Canvas>();
		// The view and the checker share the GameController's object, so an RPC sent through
		// GameController.instance's view reaches the checker.
		game.gameObject.AddComponent<PhotonView>();
		game.gameObject.AddComponent<DisconnectedPlayersChecker>();
		var crosshair = Add<CursorCrosshair>();
		(crosshair.AimSprite, crosshair.selectColor, crosshair.deselectColor) = (Add<Image>(), red, white);
		(crosshair.tpsCursorPos, crosshair.fpsCursorPos) = (Add<Image>().rectTransform, Add<Image>().rectTransform);
		(crosshair.tpsCursorPos.anchoredPosition, crosshair.fpsCursorPos.anchoredPosition) = (new Vector2(400, 300), new Vector2(400, 200));
		return crosshair;
	}

	// Prefabs hold kind + 1 and kind + 2; car and car-gun entries hold a stale id.
	static DataModel Goods() {
		var goods = kinds.Select(kind => new[] { kind + 1, kind + 2 }.Select(id => {
			var prefab = Add<GunController>();
			prefab.gunID = prefab.gameObject.AddComponent<CarController>().carInfo.id = id;
			// StartsWith("car") also matches "cargun", so both cars and car guns get the stale id.
			return new GoodItem { id = kind.StartsWith("car") ? "stale" : id, prefab = prefab.gameObject };
		}).ToArray()).ToArray();
		var data = Add<DataModel>();
		(data.Cars, data.CarGuns, data.PlayerGuns, data.Skins, data.Hats, data.Shoes, data.Eyes, data.Smiles, data.Wheels) =
			(goods[0], goods[1], goods[2], goods[3], goods[4], goods[5], goods[6], goods[7], goods[8]);
		// Awake and Start run only inside a frame, so this frame sets DataModel up before it is
		// returned.
		Frames(1);
		return data;
	}

	static PlayerController Player(int viewID) {
		var player = Add<PlayerController>();
		player.gameObject.AddComponent<PhotonView>().viewID = viewID;
		player.myCar = Add<CarController>();
		return player;
	}

	[Fact]
	public void Screens() {
		Game();
		var screen = Add<BaseScreen>();
		screen.camPos = new GameObject().transform;
		(screen.camPos.position, screen.camPos.rotation) = (new Vector3(1, 2, 3), Quaternion.Euler(10, 20, 0));
		var (rect, camera) = (screen.gameObject.transform, Camera.main.transform);
		screen.Hide();
		Assert.Equal(new Vector3(0, 1000, 0), rect.anchoredPosition3D);
		screen.Show();
		Assert.Equal((screen.camPos.position, screen.camPos.rotation, new Vector3()), (camera.position, camera.rotation, rect.anchoredPosition3D));
	}

	[Fact]
	public void AimMarker() {
		var marker = Game().AimSprite;
		var target = Add<Collider>();
		void Expect(Color color, string tag, float distance) {
			(target.gameObject.tag, target.transform.position) = (tag, new Vector3(0, 0, distance));
			Frames(1);
			Assert.Equal(color, marker.color);
		}
		Expect(white, "Untagged", 10);
		Expect(red, "Car", 10);
		// A 0.5-radius target on the z axis is hit at its distance minus 0.5, so 501 gives 500.5
		// and 499 gives 498.5; the expected colours put the reach between these two.
		Expect(white, "Car", 501);
		Expect(red, "Player", 499);
		// With scaleFactor 2, the same straight-ahead target is expected to be missed.
		GameWindow.instance.gameWindowCanvas.scaleFactor = 2;
		Expect(white, "Player", 10);
	}

	[Fact]
	public void AimMarkerCameraModes() {
		var crosshair = Game(CameraMode.FPS);
		var marker = crosshair.AimSprite;
		Frames(1);
		Assert.Equal(200, marker.rectTransform.anchoredPosition.y);
		crosshair.OnEnterCarMode();
		Assert.False(marker.gameObject.activeSelf);
		crosshair.ShowCrosshair(true);
		Assert.True(marker.gameObject.activeSelf);
		// A second Game made while offline is expected to have its crosshair and marker switched
		// off after one frame.
		GameController.isOffline = true;
		crosshair = Game();
		Frames(1);
		Assert.False(crosshair.gameObject.activeSelf || crosshair.AimSprite.gameObject.activeSelf);
	}

	[Fact]
	public void Catalogue() {
		var data = Goods();
		var lookups = new Func<string, GoodItem>[] { data.GetCarById, data.GetCarGunById, data.GetPlayerGunById, data.GetSkinById,
			data.GetHatById, data.GetShoesById, data.GetEyeById, data.GetSmileById, data.GetWheelById };
		Assert.Equal(kinds.Select(kind => kind + 2), lookups.Zip(kinds, (find, kind) => find(kind + 2)?.id));
		Assert.All(lookups, find => Assert.Null(find("none")));
		Assert.Contains(data.GetRandomCar(), data.Cars);
		var second = Goods();
		// The second DataModel is expected to destroy itself, so it reads as null, while instance
		// keeps the first.
		Assert.True(DataModel.instance == data && second == null);
	}

	[Fact]
	public void FirstLaunch() {
		// A first DataModel runs and is destroyed, then a second starts, yet each first item is
		// expected once and skin2 not at all, so the test expects a single grant across both.
		Object.Destroy(Goods().gameObject);
		Goods();
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 0 }, new[] { "gun1", "skin1", "hat1", "shoes1", "eyes1", "smile1", "skin2" }.Select(id => PlayerPrefs.GetInt("Item" + id)));
		Assert.Equal("car1 gun1 cargun1 skin1 hat1 shoes1 eyes1 smile1", string.Join(" ", CurrentPlayerCar, SelectedPlayerGun, SelectedCarGun,
			SelectedSkin, SelectedHat, SelectedShoes, SelectedEyes, SelectedSmile));
		Assert.True(new[] { "car1", "gun1", "cargun1" }.All(IsGunUnlocked));
		Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void BoughtGuns() {
		var data = Goods();
		GunController Gun(GoodItem good) => good.prefab.GetComponent<GunController>();
		// After first launch, only the first car gun and the first player gun are expected bought;
		// unlocking gun2 adds the second player gun.
		Assert.Equal(new[] { Gun(data.CarGuns[0]), Gun(data.PlayerGuns[0]) }, data.GetBoughtCarGuns().Concat(data.GetBoughtPlayerGuns()));
		UnlockGood("gun2");
		Assert.Equal(data.PlayerGuns.Select(Gun), data.GetBoughtPlayerGuns());
	}

	[Fact]
	public void BotNames() {
		var data = Add<DataModel>();
		data.BotPlayerNames = new[] { new BotName { name = "Ada" }, new BotName { name = "Rex" } };
		// Two draws are expected to take both names in some order; once none is free, a third
		// gives "Botster".
		Assert.Equal(new[] { "Ada", "Rex", "Botster" }, new[] { data.GetFreeRandomBotName(), data.GetFreeRandomBotName() }.Order().Append(data.GetFreeRandomBotName()));
		data.ResetBotNames();
		Assert.NotEqual("Botster", data.GetFreeRandomBotName());
	}

	[Fact]
	public void DisconnectedPlayers() {
		Game();
		var silent = Player(2);
		Frames(80);
		var fresh = Player(3);
		// Silent starts in the first of the 80 frames and fresh 8 s later; after 45 more frames
		// silent has been quiet 12.4 s and fresh 4.4 s, and only silent is expected gone, with its
		// car.
		Frames(45);
		Assert.True(silent == null && silent.myCar == null);
		Assert.Equal(new[] { fresh }, GameController.instance.OtherPlayers);
		PhotonNetwork.player.isMasterClient = false;
		// As a non-master client, neither 12.5 s more of silence nor the RPC naming view 3 is
		// expected to remove fresh.
		Frames(125);
		GameController.instance.GetComponent<PhotonView>().RPC("DestroyThisPidorgs", PhotonTargets.All, 3);
		Frames(1);
		Assert.False(fresh == null);
		GameController.isOffline = true;
		// Offline, a newly added checker is expected to destroy itself in its first frame.
		var checker = Add<DisconnectedPlayersChecker>();
		Frames(1);
		Assert.True(checker == null);
	}

	[Fact]
	public void KeyF() {
		Game();
		var first = Player(2);
		// Player 2 runs Start and Update in this frame with F held; players 3 and 4 do so in the
		// next frame.
		Engine.Frame(0.1f, KeyCode.F);
		var players = new[] { first, Player(3), Player(4) };
		Engine.Frame(0.1f, KeyCode.F);
		// Player 3 is expected gone with its car, while player 4 keeps its car and stays in
		// OtherPlayers beside player 2.
		Assert.True(players[1] == null && players[1].myCar == null && players[2].myCar != null);
		Assert.Equal(new[] { players[0], players[2] }, GameController.instance.OtherPlayers);
	}

	[Fact]
	public void ResultRow() {
		var row = Add<FinalTableRowItem>();
		(row.back, row.backColor) = (Add<Image>(), red);
		row.HighlightSelf();
		Assert.Equal(red, row.back.color);
	}

	[Fact]
	public void HealthBar() {
		Game();
		// The HUD is expected to take only this tilted camera's y angle, giving (0, 45, 0).
		Camera.main.transform.rotation = Quaternion.Euler(30, 45, 10);
		var hud = Add<HUDInfo>();
		var bar = hud.armorCountImage = Add<RawImage>();
		hud.item_name = Add<Text>();
		bar.rectTransform.sizeDelta = new Vector2(100, 10);
		hud.UpdateView(24, 100);
		Assert.Equal(new Color(0.9f, 0, 0), bar.color);
		hud.UpdateView(50, 100);
		Assert.Equal(new Color(0.1f, 0.9f, 0), bar.color);
		hud.UpdateView(40, 100);
		hud.SetName("Ada");
		Frames(1);
		// At 40 of 100, -60 equals the missing 60% of the 100-wide bar; exact angle equality holds
		// because the engine keeps Euler angles as given.
		Assert.Equal((-60f, new Color(0.9f, 0.6f, 0), "Ada", new Vector3(0, 45, 0)), (bar.rectTransform.anchoredPosition.x, bar.color, hud.item_name.text, hud.transform.eulerAngles));
	}
}
