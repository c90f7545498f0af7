/*
 * Holds one sound row: an int key, an enum name string and a sound file name.
 */
using UnityEngine;

public class SoundData {
	public int key;
	public string enumName;
	public string soundFile;
}
