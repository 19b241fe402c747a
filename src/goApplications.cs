/*
 * Makes one menu button carry out the action named in its action field, either loading a scene or
 * quitting the app. Start disables the Continue button when no save.sv exists. On click, any
 * banner held by an object named "Banner" is destroyed first, and then the action runs; an
 * unrecognized action does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;


public class goApplications : MonoBehaviour
{
	public string action;
	static Dictionary <string, int> at;

	// Use this for initialization
	void Start () {
		if (action == "Continue") {
			if (File.Exists (Application.persistentDataPath + "/saves/save.sv")) {
				GetComponent<Button> ().interactable = true;
			} else {
				GetComponent<Button> ().interactable = false;
			}
		}
	}

	void OnMouseDown(){

	}

	void OnMouseUp(){

	}

	public void OnMouseUpAsButton(){
		if (GameObject.Find ("Banner")) {
			GameObject Banner = GameObject.Find ("Banner");
			Banner.GetComponent<BannerResult> ().End ();
			print ("ooo");
		}
		switch (action) {
		case "Continue":
			SceneManager.LoadScene ("Game");
			break;
		case "NewGame":
			// Deleting save.sv first means the Game scene finds no earlier saved game file.
			if (File.Exists (Application.persistentDataPath + "/saves/save.sv")) {
				File.Delete (Application.persistentDataPath + "/saves/save.sv");
			}
			SceneManager.LoadScene ("Game");
			break;
		case "Improvements":
			SceneManager.LoadScene ("Improvements");
			break;
		case "Settings":
			SceneManager.LoadScene ("Settings");
			break;
		case "Shop":
			SceneManager.LoadScene ("Shop");
			break;
		case "Instructions":
			SceneManager.LoadScene ("Instructions");
			break;
		case "AboutTheGame":
			SceneManager.LoadScene ("AboutTheGame");
			break;
		case "Exit":
			Application.Quit();
			break;
		case "Menu":
			SceneManager.LoadScene("Menu");
			break;
		}
	}
}
