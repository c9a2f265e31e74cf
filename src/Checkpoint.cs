/*
 * Awake links a non-start, single-player checkpoint to the object tagged with its own numeric tag
 * plus one.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
	public bool isStartFinish;

	string currentTag;
	public Checkpoint next;
    public bool multiplayer;
	void Awake () {
		if (!isStartFinish && !multiplayer) {
			currentTag = gameObject.tag;
			int nextNumber = int.Parse(currentTag) + 1;
			next = GameObject.FindGameObjectWithTag(""+nextNumber).GetComponent<Checkpoint>();
		}
	}
}
