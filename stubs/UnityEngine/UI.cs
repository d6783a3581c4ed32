// Stand-in for the Unity engine: the UI text the HUD writes to.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
