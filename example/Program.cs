// Does the engine's part: builds a small level from the game's classes and plays it frame by frame.
using System;
using UnityEngine;

new GameObject("Arbitor").AddComponent<DeathMarkCheckpoints>();
var cam = new GameObject("mainCam");
cam.AddComponent<Camera>();
// ShakeCam moves every active CameraShake found by FindObjectsOfType, so this camera, sitting at
// the origin, prints a nonzero position while a shake runs.
cam.AddComponent<CameraShake>();
// The tag must be "Player": OnTriggerEnter handlers get this Collider through SendMessage, and
// checkPoint compares its tag.
var player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();

var creature = Place("creature", 0, -2, 10);
var spawn = creature.AddComponent<EventSpawn>();
spawn.time = 1;
spawn.coOrd = true;
spawn.endCord = new Vector3(0, 2, 0);
var trigger = Place("trigger", 0, 0, 5).AddComponent<SendOn>();
trigger.creatures = new[] { creature };

var door = Place("door", 0, 0, 20);
var doorScript = door.AddComponent<Door>();
doorScript.requiresKey = true;
doorScript.level = "BossRoom";
doorScript.deadTexture = new Texture();
// Two-second clip: the door test expects the load half a second before the door sound ends, here
// 1.5 s after opening, inside the final 1.6 s of frames.
Sound(door, 2);
var knock = new GameObject("knock");
// A child with its own clip serves as a knock; the locked-door test expects the door's children to
// sound one after another.
knock.transform.parent = door.transform;
Sound(knock, 1);

var key = Place("key", 3, 0, 15);
key.AddComponent<KeyPickup>();
var highlight = key.AddComponent<HighlightFX>();
Sound(key, .5f);

// One frame, so every Start runs before any message arrives.
Play(.1f);
Console.WriteLine($"Level starts: creature hidden {!creature.active}, at {creature.transform.position}");
trigger.SendMessage("OnTriggerEnter", player);
Play(1.2f);
Console.WriteLine($"Player walks into the trigger: creature active {creature.active}, slid to {creature.transform.position}");
door.SendMessage("OnTriggerEnter", player);
Play(.1f);
Console.WriteLine($"Tries the locked door: knock playing {knock.audio.isPlaying}, camera shaken to {cam.transform.position}");
Play(1.2f);
// loadedLevelName stays null while the locked door refuses the player, so ?? prints none.
Console.WriteLine($"Knock over: camera back at {cam.transform.position}, level loaded: {Application.loadedLevelName ?? "none"}");
key.SendMessage("Interact");
Play(.1f);
Console.WriteLine($"Takes the key: boss key {DeathMarkCheckpoints.hasBossKey}, key shown {key.active}, highlight on {highlight.enabled}, pickup sound object {GameObject.Find("PickupSound") != null}");
door.SendMessage("OnTriggerEnter", player);
Play(.1f);
Console.WriteLine($"Opens the door: door sound playing {door.audio.isPlaying}, screen covered {GUI.drawn == doorScript.deadTexture}");
Play(1.5f);
// Application.LoadLevel destroys every object in the scene, so Find misses the door once the level
// has loaded.
Console.WriteLine($"1.6 s later: level loaded: {Application.loadedLevelName}, door left in the scene {GameObject.Find("door") != null}");

GameObject Place (string name, float x, float y, float z)
{
	var g = new GameObject(name);
	g.transform.position = new Vector3(x, y, z);
	return g;
}

void Sound (GameObject g, float seconds) => g.AddComponent<AudioSource>().clip = new AudioClip { length = seconds };

void Play (float seconds)
{
	// Play(1.2f) runs t = 0, 0.1 … 1.1, twelve frames; the 0.01 margin keeps float drift in t from
	// adding a thirteenth.
	for (var t = 0f; t < seconds - .01f; t += .1f)
		Host.Frame(.1f);
}
