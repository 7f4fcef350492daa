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

	static void Load(string scene) {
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

	[Fact]
	public void StartButtonLoadsNivo() {
		Load("Menu");
		Find("start").GetComponent<Button>().onClick.Invoke();
		Frame();
		Assert.Equal("nivo", sceneName);
	}
}
