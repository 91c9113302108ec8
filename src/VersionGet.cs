/*
 * At Start, sets the Text on the same object to "version " followed by Application.version.
 */
using UnityEngine;
using UnityEngine.UI;

public class VersionGet : MonoBehaviour {

	void Start () {
        this.GetComponent<Text>().text = "version " + Application.version;
        
	}
}
