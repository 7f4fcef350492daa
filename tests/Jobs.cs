/*
 * Runs the example's scenes frame by frame through Engine and checks each rule of the game by what
 * it leaves behind: positions, sprites, fire intervals, lives, sounds and scene changes. Load
 * zeroes the axes, lays the scenes out afresh and runs two frames, so the scene exists and its
 * behaviours have started. Frames and Hit then move the clock on, with Hit first dropping a copy
 * of a bullet prefab onto a target. All tests share the engine's static state, so parallel runs
 * are turned off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Engine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job of the game, through the scenes as the example lays them out.
public class Jobs {
	static GameObject Find(string name) => Objects().First(g => g.name == name);
	static PlayerController P1 => Find("P1").GetComponent<PlayerController>();
	/// <summary>
	/// Reaches the enemies' bullet prefab through the Dama prefab's gun.
	/// </summary>
	static GameObject EnemyBullet => Find("Spawner").GetComponent<EnemySpawner>().defaultDama.transform.Find("Puca").GetComponent<Generator>().bullet;

	static void Load(string scene) {
		// Input is static, so axes set by an earlier test are zeroed here.
		foreach (string axis in "Horizontal Vertical P2Horizontal P2Vertical".Split())
			Input.SetAxis(axis, 0);
		Example.LayOut();
		SceneManager.LoadScene(scene);
		Frames(2);
	}

	static void Frames(int count) {
		while (count-- > 0)
			Frame();
	}

	static void Hit(GameObject bullet, Component target) {
		Object.Instantiate(bullet, target.transform.position, Quaternion.identity);
		Frame();
	}

	// The first shot of the up guns, which fire every 0.3 s when the players are near.
	static Bullet UpShot() {
		Load("nivo");
		Find("P1").transform.position = Find("P2").transform.position + new Vector3(0.5f, 0);
		while (!All<Bullet>().Any(b => b.dir.y > 0))
			Frame();
		return All<Bullet>().First(b => b.dir.y > 0);
	}

	static void Near(Vector3 expected, Vector3 actual) => Assert.InRange((expected - actual).magnitude, 0, 0.001f);

	[Fact]
	public void StartButtonLoadsNivo() {
		Load("Menu");
		Find("start").GetComponent<Button>().onClick.Invoke();
		Frame();
		Assert.Equal("nivo", sceneName);
	}

	[Fact]
	public void BackgroundScrollsUntil113_6SecondsAndGameOverLoadsAt130() {
		Load("nivo");
		Find("Spawner").SetActive(false); // no player may die before the clock runs out
		Transform background = Find("Background").transform;
		// step is how far the background moves in one frame; last keeps the level clock of the
		// final frame spent in nivo.
		float step = background.GetComponent<BckgrndMover>().Speed * Time.deltaTime, last = 0;
		while (Time.timeSinceLevelLoad < 113.6f)
			Frame();
		float stop = background.position.x;
		// 113.6 s is 5680 frames, so x should be about -5680 steps, within two steps for where the
		// frame count falls.
		Assert.Equal(-113.6f / Time.deltaTime * step, stop, 2 * step);
		while (sceneName == "nivo") {
			last = Time.timeSinceLevelLoad;
			Frame();
		}
		Assert.Equal((stop, "GameOver"), (background.position.x, sceneName));
		Assert.Equal(130, last, Time.deltaTime);
	}

	[Fact]
	public void EachPlayerSteersByItsOwnAxes() {
		Load("nivo");
		Transform one = Find("P1").transform, two = Find("P2").transform;
		Vector3 a = one.position, b = two.position;
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("P2Vertical", -0.5f);
		// 50 frames at 0.02 s make 1 s, so a full axis moves a player by its speed and -0.5 by
		// half of it. The unset axes keep each move on one line.
		Frames(50);
		Near(a + new Vector3(one.GetComponent<P1>().speed, 0), one.position);
		Near(b + new Vector3(0, -0.5f * two.GetComponent<p2>().speed), two.position);
	}

	[Theory]
	[InlineData(0.5f, "veliki", -30, 1.8f, 0.3f, 0.1f, 0.3f, 0.2f)]
	[InlineData(4, "mali", 0, 1.5f, -1.5f, 1, 10000, 10000)]
	[InlineData(13, "srednji", -10, 2, -0.3f, 0.3f, 10000, 10000)] // folded: acts as 3
	public void DistanceBetweenPlayersPicksTheWeaponBand(float distance, string sprite, float angle, float x, float y, float main, float up, float down) {
		Load("nivo");
		PlayerController player = P1;
		player.transform.position = Find("P2").transform.position + new Vector3(distance, 0);
		Frame();
		SpriteRenderer look = player.transform.Find("Sprite").GetComponent<SpriteRenderer>();
		Transform gun = player.glavnapuca.transform;
		Assert.Equal((sprite, angle, x, y), (look.sprite.name, look.transform.rotation.eulerAngles.z, gun.localPosition.x, gun.localPosition.y));
		Assert.Equal(new[] { main, up, down }, new[] { gun, gun.Find("NagorePuca"), gun.Find("NadolePuca") }.Select(g => g.GetComponent<Generator>().FireInterval));
	}

	[Fact]
	public void GunFiresEveryIntervalFromItsPlaceAlongItsRightAxis() {
		UpShot();
		Transform up = Find("P1").transform.Find("GlavnaPuca").Find("NagorePuca");
		// The first up shot comes 0.3 s into the level, give or take about a frame.
		Assert.Equal(0.3f, Time.timeSinceLevelLoad, 0.025f);
		// A bullet must start at the up gun and head along the gun's right axis scaled by 0.1.
		Assert.Contains(All<Bullet>(), b => (b.transform.position - up.position).magnitude + (b.dir - up.right * 0.1f).magnitude < 0.001f);
	}

	[Fact]
	public void BulletFliesDirTimesSpeedAndVanishesAfterRm() {
		Bullet bullet = UpShot();
		Vector3 start = bullet.transform.position;
		// rm 1.5 s at 0.02 s a frame is 75 frames. The bullet must still exist 74 frames after the
		// shot and be gone 3 frames later.
		int frames = (int)(bullet.rm / Time.deltaTime);
		Frame();
		Near(start + (Vector3)bullet.dir * (bullet.speed * Time.deltaTime), bullet.transform.position);
		Frames(frames - 2);
		Assert.Contains(bullet, All<Bullet>());
		Frames(3);
		Assert.DoesNotContain(bullet, All<Bullet>());
	}

	[Fact]
	public void SpawnerSendsDamaAndVitezAtXEightAndRandomHeight() {
		Load("nivo");
		while (All<EnemyCtrl>().Count == 0)
			Frame();
		Assert.Equal(Find("Spawner").GetComponent<EnemySpawner>().DamaSpawnTime, Time.timeSinceLevelLoad, 0.03f);
		Assert.Equal(new[] { "Dama(Clone)", "Vitez(Clone)" }, All<EnemyCtrl>().Select(e => e.gameObject.name));
		Assert.All(All<EnemyCtrl>(), e => Assert.True(e.transform.position is { x: 8, y: >= -4 and <= 4 }));
	}

	[Fact]
	public void EnemyDriftsTurnsBackAtWallsAndDiesOfGoodBullets() {
		Load("nivo");
		GameObject good = P1.glavnapuca.bullet, bad = EnemyBullet;
		Find("P1").SetActive(false); // no player fire
		Find("P2").SetActive(false);
		for (int i = 0; i < 2; i++) {
			Random.InitState(1); // twins: the same noise
			Find("Spawner").GetComponent<EnemySpawner>().SpawnDama();
			Frame();
		}
		var (a, b) = (All<EnemyCtrl>()[0].transform, All<EnemyCtrl>()[1].transform);
		// Find gives the first wall laid out, the left one at x -10.
		b.position = Find("Wall").transform.position;
		Vector3 a0 = a.position, b0 = b.position;
		Frame();
		Assert.NotEqual(a0, a.position);
		// Both enemies started as twins, so b, placed on the wall, must step exactly opposite to
		// a.
		Near(a0 - a.position, b.position - b0);
		EnemyCtrl enemy = a.GetComponent<EnemyCtrl>();
		Hit(good, a);
		Hit(bad, a);
		Assert.Equal((29, 1), (enemy.life, All<Bullet>().Count));
		enemy.life = 1;
		Hit(good, a);
		// The last sound played must come from a source in the scene, with the enemy's own clip at
		// scale 1.
		Assert.Contains(AudioSource.played.Last(), All<AudioSource>().Select(s => (s, a.GetComponent<AudioSource>().clip, 1f)));
		Assert.DoesNotContain(enemy, All<EnemyCtrl>());
	}

	[Fact]
	public void EnemyBulletsCostPlayerLivesAndTheLastReloadsTheLevel() {
		Load("nivo");
		PlayerController player = P1;
		Hit(EnemyBullet, player);
		Hit(player.glavnapuca.bullet, player);
		// An enemy bullet costs one of the player's 3 lives and the player's own bullet costs
		// none, leaving one bullet in play.
		Assert.Equal((2, 1), (player.life, All<Bullet>().Count));
		player.life = 1;
		Hit(EnemyBullet, player);
		Assert.DoesNotContain(player, All<PlayerController>());
		// The last life reloads nivo: the clock restarts and a fresh P1 has 3 lives.
		Assert.Equal(("nivo", 0f, 3), (sceneName, Time.timeSinceLevelLoad, P1.life));
	}

	[Fact]
	public void HealthBarShowsAnIconPerLifeLeft() {
		Load("nivo");
		Vector3 bar = Find("HeltBar").transform.position;
		var icons = Objects().Where(g => g.name == "Helt(Clone)").ToList();
		// Three icons per player.
		Assert.Equal(6, icons.Count);
		for (int i = 0; i < 3; i++)
			Near(bar + new Vector3(0.8f * i, 0), icons[i].transform.position);
		P1.life = 1;
		Frame();
		// With P1 at one life, only the first of its three icons stays shown; the other player's
		// three stay on.
		Assert.Equal(new[] { true, false, false, true, true, true }, icons.Select(i => i.activeSelf));
	}

	[Fact]
	public void AudioCtrlPlaysEachClipThroughItsOwnSourceAtItsScale() {
		Load("nivo");
		AudioCtrl audio = Find("Audio").GetComponent<AudioCtrl>();
		AudioSource own = audio.GetComponent<AudioSource>();
		AudioSource.played.Clear();
		audio.udarScale = 0.5f; // apart from smrtScale
		audio.PlayPuc();
		audio.PlayUdar();
		audio.PlaySmrt();
		// Each call is recorded once, in order, through the Audio object's own source at that
		// clip's scale.
		Assert.Equal(new[] { (own, audio.pucAudio, audio.pucScale), (own, audio.udarAudio, audio.udarScale), (own, audio.smrtAudio, audio.smrtScale) }, AudioSource.played);
	}
}
