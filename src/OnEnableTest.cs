/*
 * Logs the GameObject's name each time it is enabled; Start and Update do nothing.
 */
using UnityEngine;

public class OnEnableTest : MonoBehaviour
{
	void Start() {
	}
	
	void Update() {
	}
	
	void OnEnable() {
		Debug.Log("OnEnable():" + gameObject.name);
	}
}
