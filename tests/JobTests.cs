using UnityEngine;
using Xunit;

public class JobTests {
	[Fact]
	public void MenuButtonsLoadTheirScenes() {
		foreach (var (press, level) in new (System.Action<Menu>, int)[] {
			(m => m.StartGame(), 3), (m => m.Credits(), 1), (m => m.Directions(), 2), (m => m.MenuScreen(), 0), (m => m.Tutorial(), 11) }) {
			press(new GameObject("Menu").AddComponent<Menu>());
			Application.Frame();
			Assert.Equal(level, Application.loadedLevel);
		}
	}
}
