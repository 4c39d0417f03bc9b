// The game's start on the stand-in engine: loads level 0, the menu, and plays a short scripted run with two
// controllers connected, from the menu through the arena until the boss falls and level 2, the end, loads.
using System;
using UnityEngine;

bool ended = false;
Scenes.Register();
Engine.Levels[2] = () => ended = true;
foreach (int level in new[] { 0, 1, 2 }) {
	Action build = Engine.Levels[level];
	Engine.Levels[level] = () => { Console.WriteLine("-- level " + level + " loaded"); build(); };
}
Input.joystickNames = new[] { "Pad 1", "Pad 2" };
Engine.Load(0);
Run(5);
Input.keys.Add(KeyCode.Space);
Run(1);
Input.keys.Remove(KeyCode.Space);
Run(210);

// After the countdown player 1 walks right, then spins its stick and strikes a gumbo, picks up an item
// and strikes the boss at full spin until it falls.
Input.axes["P1Horizontal"] = 1;
Run(50);
Input.axes["P1Horizontal"] = 0;
Input.axes["Horizontal2"] = 1;
GameObject stick = GameObject.Find("Stick1");
Run(200);
Engine.Contact(stick, GameObject.Find("gumbo(Clone)"));
Engine.Contact(GameObject.Find("Player1"), GameObject.Find("Item1"));
for (int frame = 0; !ended && frame < 50000; frame++) {
	if (stick.GetComponent<StickController>().rotateModifer > 24) {
		Engine.Contact(stick, GameObject.Find("Boss"));
	}
	Engine.Frame();
}
if (!ended) {
	Console.Error.WriteLine("level 2 was not reached");
}
return ended ? 0 : 1;

void Run(int frames) {
	for (int i = 0; i < frames && !ended; i++) {
		Engine.Frame();
	}
}
