/*
 * Each frame rewrites the first Text under the scene's Canvas with the player's lives and pellet
 * count.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI : MonoBehaviour {

	private Text lifetext;
	private PlayerActions pA;

	void Start () {
		lifetext = FindObjectOfType<Canvas>().GetComponentInChildren<Text>();
		pA = FindObjectOfType<PlayerActions>();
	}
	
	void Update () {
		lifetext.text = "Lives: " + pA.health;
		lifetext.text += "\n Pellet Count: " + pA.pellet; 	
	}
}
