/*
 * Shows or hides panels by their position in the Inspector list and returns the requested state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelScript : MonoBehaviour {

	[SerializeField] List <GameObject> _panels;

	public bool Panel(int index, bool active){
		_panels [index].SetActive (active);
		return active;
	}


}
