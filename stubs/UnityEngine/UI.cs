// Stand-in for the Unity engine's UI types: what they would draw is kept in their fields.
namespace UnityEngine.UI {

	public class Text : Behaviour {

		public string text;
	}

	public class RawImage : Behaviour {

		public Texture texture;
	}
}
