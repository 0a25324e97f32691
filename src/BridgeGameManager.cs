/*
 * Pressing Escape saves the game state through GameVar.Save, waits one frame in a nested
 * coroutine, then loads MenuScene.
 */
using UnityEngine;
using System.Collections;

public class BridgeGameManager : MonoBehaviour {

	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {//저장
			StartCoroutine (SaveRoutin());

		}
	}

	IEnumerator SaveRoutin() {
		yield return StartCoroutine (Save ());
		Application.LoadLevel("MenuScene");

	}

	IEnumerator Save() {

		GameVar.Save();

		yield return null;
	}

}
