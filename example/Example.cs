// The start: lays out the game's scenes, as Unity's scene files would, and plays them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Engine;

public static class Example {
	public static void LayOut() {
		// Tests call LayOut before each load, so the list is emptied first. SceneManager.LoadScene
		// finds a scene by name and uses its index in this list, here Menu 0, nivo 1 and GameOver
		// 2.
		scenes.Clear();
		scenes.Add(("Menu", () => new GameObject("start").AddComponent<Button>().gameObject.AddComponent<ToGame>()));
		scenes.Add(("nivo", Nivo));
		scenes.Add(("GameOver", () => { }));
	}

	static void Nivo() {
		new GameObject("Background").AddComponent<BckgrndMover>();
		// The bullets and the health icon are prefabs, kept out of the scene, so only the copies
		// made by Instantiate take part in frames.
		GameObject goodBullet = Bullet("GoodBullet"), badBullet = Bullet("Bullet"), helt = Prefab("Helt");
		// Both players start at x -6: P1 at y 1 with its bar at x -8, P2 at y -1 with its bar at x
		// 3.
		PlayerController p1 = Player("P1", 1, -8, goodBullet, helt), p2 = Player("P2", -1, 3, goodBullet, helt);
		p1.gameObject.AddComponent<P1>();
		p2.gameObject.AddComponent<p2>();
		(p1.px, p2.px) = (p2.gameObject, p1.gameObject);
		EnemySpawner spawner = new GameObject("Spawner").AddComponent<EnemySpawner>();
		(spawner.defaultDama, spawner.defaultVitez) = (Enemy("Dama", badBullet), Enemy("Vitez", badBullet));
		// Four walls: left and right at x ±10, each 1 wide and 12 tall; top and bottom at y ±5.5,
		// each 20 wide and 1 tall. Together they close a box round the field.
		foreach (var (x, y, w, h) in new[] { (-10, 0, 1, 12), (10, 0, 1, 12), (0, 5.5f, 20, 1), (0, -5.5f, 20, 1) })
			Place(new GameObject("Wall") { tag = "Wall" }, x, y).AddComponent<Collider2D>().size = new Vector2(w, h);
		AudioCtrl audio = new GameObject("Audio").AddComponent<AudioCtrl>();
		audio.gameObject.AddComponent<AudioSource>();
		(audio.pucAudio, audio.udarAudio, audio.smrtAudio) = (new AudioClip { name = "puc" }, new AudioClip { name = "udar" }, new AudioClip { name = "smrt" });
	}

	static GameObject Place(GameObject g, float x, float y) {
		g.transform.position = new Vector3(x, y);
		return g;
	}

	static PlayerController Player(string name, float y, float barX, GameObject bullet, GameObject helt) {
		GameObject g = Place(new GameObject(name), -6, y);
		g.AddComponent<Collider2D>();
		PlayerController player = g.AddComponent<PlayerController>();
		HeltBar bar = Place(new GameObject("HeltBar"), barX, 4.5f).AddComponent<HeltBar>();
		(bar.player, bar.helt) = (player, helt);
		new GameObject("Sprite", g.transform).AddComponent<SpriteRenderer>();
		(player.mali, player.srednji, player.veliki) = (new Sprite { name = "mali" }, new Sprite { name = "srednji" }, new Sprite { name = "veliki" });
		player.glavnapuca = Gun("GlavnaPuca", g.transform, 0, bullet);
		// The side guns are children of the main gun, so they move and turn with it and keep their
		// ±30° turn relative to it.
		Gun("NagorePuca", player.glavnapuca.transform, 30, bullet);
		Gun("NadolePuca", player.glavnapuca.transform, -30, bullet);
		return player;
	}

	static Generator Gun(string name, Transform parent, float angle, GameObject bullet) {
		Generator gun = new GameObject(name, parent).AddComponent<Generator>();
		// The angle turns the gun about z, so its right axis points that way: 0 gives (1, 0) and
		// 180 gives (-1, 0).
		gun.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle));
		gun.bullet = bullet;
		return gun;
	}

	// Fast enough to cross the field before it vanishes.
	static GameObject Bullet(string tag) {
		GameObject g = Prefab(tag);
		// The tag is the prefab's name, which tells the players' bullets apart from the enemies'.
		g.tag = tag;
		g.AddComponent<Collider2D>().size = new Vector2(0.2f, 0.2f);
		Bullet bullet = g.AddComponent<Bullet>();
		(bullet.speed, bullet.rm) = (100, 1.5f);
		return g;
	}

	static GameObject Enemy(string name, GameObject bullet) {
		GameObject g = Prefab(name);
		g.AddComponent<Collider2D>();
		g.AddComponent<EnemyCtrl>();
		g.AddComponent<AudioSource>().clip = new AudioClip { name = "smrt" };
		Gun("Puca", g.transform, 180, bullet).FireInterval = 60; // seldom: the players can last the level
		return g;
	}

	static void Main() {
		UnityEngine.Random.InitState(8); // the same run every time
		LayOut();
		SceneManager.LoadScene("Menu");
		// The first frame only carries out the pending load at its end; the second runs Start on
		// the menu's behaviours before the button is pressed.
		Frame();
		Frame();
		// The start object is the menu's only object, so First gets its button.
		Objects().First().GetComponent<Button>().onClick.Invoke();
		Frame();
		// Runs at most 20000 frames, which is 400 s at 0.02 s a frame, or until GameOver loads.
		for (int frame = 0; frame < 20000 && sceneName != "GameOver"; frame++) {
			// The axes swing smoothly: Vertical between ±0.2 over about 6.3 s, and P2Horizontal
			// between ±0.1 over about 12.6 s.
			Input.SetAxis("Vertical", 0.2f * MathF.Cos(Time.time));
			Input.SetAxis("P2Horizontal", 0.1f * MathF.Sin(Time.time / 2));
			if (frame % 50 == 0) {
				var players = All<PlayerController>().Select(p => $"{p.gameObject.name} {p.transform.position} life {p.life} {p.transform.Find("Sprite").GetComponent<SpriteRenderer>().sprite?.name} | ");
				// Objects().First() is the background, because it is the first object Nivo makes.
				Console.WriteLine($"{Time.timeSinceLevelLoad,5:0} s {sceneName} | background x {Objects().First().transform.position.x:0.0} | {string.Concat(players)}"
					+ $"enemies {All<EnemyCtrl>().Count} bullets {All<Bullet>().Count}");
			}
			Frame();
		}
		Console.WriteLine($"{Time.time:0} s {sceneName}");
	}
}
