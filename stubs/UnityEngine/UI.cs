// Stands in for the Unity engine's UI elements that the game's scripts use, written for this
// project. Not Unity's code.
namespace UnityEngine.UI {

public class Text : Behaviour {
	public string text = "";
}

public class Image : Behaviour {
}

public class Button : Behaviour {
}
}
