/*
 * Button handlers, each loading a scene by build index: 0, 1, 2, 3 or 11.
 */
using UnityEngine;

public class Menu : MonoBehaviour {



	public void StartGame (){
		Application.LoadLevel(3);
	}

	public void Credits (){
		Application.LoadLevel(1);
	}

	public void MenuScreen(){
		Application.LoadLevel(0);
	}

	public void Directions(){
		Application.LoadLevel(2);
	}
	
	public void Tutorial(){
		Application.LoadLevel(11);
	}
}
