/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ChangePet : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}
}
