// The two scenes, built in code in place of scene files: only the objects that the scripts look up or are
// handed, with blank placeholder art, clips and sounds that carry a name.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder is called by Engine.Load after the previous level's objects are killed, so it only
/// creates.
/// </summary>
public static class Scenes {
	public static void Register() {
		Engine.levels["MainMenu"] = MainMenuScene;
		Engine.levels["Level1"] = Level1;
	}

	static void MainMenuScene() {
		GameObject menu = new GameObject("menu");
		menu.AddComponent<AudioSource>();
		// The skin's custom styles are named in the order given; these names appear in the drawn
		// output.
		Blank(menu.AddComponent<MainMenu>()).mySkin = Skin("play", "soundOn", "soundOff", "musicOn", "musicOff",
			"moreGames", "share", "help", "closeHelp", "settings", "yes", "no", "closeSettings");
	}

	// The player starts at the origin facing +z, with a stop 40 ahead for each wave after the first; each
	// wave's enemy starts 30 ahead of its stop, on the line of the default aim.
	static void Level1() {
		// Box takes the object's position, then the collider's center relative to it and its size.
		// With center -0.5 and height 1, the terrain's top lies at y = 0.
		Box("terrain", "Terrain", Vector3.zero, new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000)).AddComponent<Terrain>();
		Box("concrete wall", "concrete", new Vector3(-10, 0, 10), new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));
		Box("wooden crate", "wood", new Vector3(12, 0, 0), new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));
		Box("jeep", "vehicle", new Vector3(10, 0, 10), new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));

		GameObject player = Box("player 1", "player", Vector3.zero, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		player.AddComponent<Rigidbody>();
		player.AddComponent<Animation>();
		// The stops are roots, so their local positions are world positions (0, 0, 40), (0, 0, 80)
		// and (0, 0, 120). There are three stops for four waves.
		player.AddComponent<customehomove>().stopPoints = new[] { 40, 80, 120 }.Select(z => Child("stop", null, new Vector3(0, 0, z)).transform).ToArray();

		// rotationlimit comes first, so that MouseLook is already stopped in the frame after a pause.
		GameObject camera = Child("Main Camera", player, new Vector3(0, 1.6f, 0));
		// The tag lets Camera.main find this camera. As a child at height 1.6, it moves with the
		// player.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<rotationlimit>();
		camera.AddComponent<MouseLook>();

		// Prefab takes the bullet out of the scene, so its scripts never run and lookups skip it.
		// Components added after that still belong to it and are copied by Instantiate.
		GameObject bullet = Engine.Prefab(Box("bullet", "Untagged", Vector3.zero, Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f)));
		bullet.AddComponent<Rigidbody>();
		Bullet shot = bullet.AddComponent<Bullet>();
		shot.BloodEffect = Effect("blood");
		shot.dirtEffect = Effect("dirt");
		shot.concreteEffect = Effect("concrete chips");
		shot.woodenEffect = Effect("wood chips");
		shot.prefebexplosion = Effect("explosion");
		firebutton gun = Blank(new GameObject("firetask").AddComponent<firebutton>());
		gun.bullet = bullet;
		// As a child of the camera, the gun turns with the view.
		gun.gun = Child("gun", camera, Vector3.zero);
		gun.gun.AddComponent<Animation>();

		GameManager manager = Blank(new GameObject("GameManager").AddComponent<GameManager>());
		manager.guiSkin = Skin("pause", "style1", "style2", "style3", "ammo", "cash", "grenades", "grenadeText",
			"menu", "resume", "restart", "retry", "restartLevel");
		manager.player = player;

		GameObject ragdoll = Effect("ragdoll");
		GameObject[] ragdollSpots = { Child("ragdoll spot 1", null, new Vector3(-3, 0, 90)), Child("ragdoll spot 2", null, new Vector3(-3, 0, 130)) };
		enemysets sets = new GameObject("enemysets").AddComponent<enemysets>();
		sets.player = player;
		// Wave i puts its enemy at z = 40i + 30, giving 30, 70, 110 and 150. That is 30 past the
		// player's position for that wave: the start (0) and then the stops 40, 80 and 120.
		sets.enemyCollection = new[] { "patrolenemy1", "patrolenemy2", "stairdownEnemy1", "stairdownEnemy2" }.Select((name, i) => {
			GameObject wave = new GameObject("wave " + (i + 1));
			GameObject enemy = Box(name, "rifleenemy", new Vector3(0, 0, 40 * i + 30), new Vector3(0, 1, 0), new Vector3(1, 2, 1), wave);
			// Turned 180 degrees about y to face -z, toward the player.
			enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
			enemy.AddComponent<Rigidbody>();
			enemy.AddComponent<Animation>();
			enemy.AddComponent<AudioSource>();
			MovingEnemiesAI ai = Blank(enemy.AddComponent<MovingEnemiesAI>());
			ai.player = player.transform;
			ai.ragdoll = ragdoll;
			ai.ragdollpos = ragdollSpots;
			// Only the first wave is active. The others' scripts neither start nor update until
			// their wave object is activated.
			wave.SetActive(i == 0);
			return wave;
		}).ToArray();
		// Parented to the fourth wave, so the tower appears with it, at z 160, 40 past the last
		// stop.
		GameObject tower = Box("tower enemy", "staticenemy", new Vector3(0, 0, 160), new Vector3(0, 1, 0), new Vector3(1, 2, 1), sets.enemyCollection[3]);
		tower.AddComponent<Animation>();
		Blank(tower.AddComponent<TowerEnemiesAI>()).Playr = player;

		// The barriers stand at z 35 and the sandbags at z 75, each 5 short of the first and
		// second stops.
		foreach ((string name, string tag, float x, float z) in new[] { ("barrier1", "barrier", 0f, 35f), ("barrier2", "barrier", 3f, 35f),
			("sandbag02", "sandbags", 0f, 75f), ("sandbag01", "sandbags", 3f, 75f) }) {
			GameObject hurdle = Box(name, tag, new Vector3(x, 0, z), new Vector3(0, 0.5f, 0), new Vector3(2, 1, 0.5f));
			hurdle.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			hurdle.AddComponent<OnPlayerCollision>().player = player;
		}
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition) {
		GameObject child = new GameObject(name);
		// A null parent makes a root, so localPosition is then the world position.
		child.transform.parent = parent?.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static GameObject Box(string name, string tag, Vector3 position, Vector3 center, Vector3 size, GameObject parent = null) {
		GameObject box = Child(name, parent, position);
		box.tag = tag;
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.center = center;
		collider.size = size;
		return box;
	}

	static GameObject Effect(string name) => Engine.Prefab(new GameObject(name));

	static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

	// Every empty public texture, clip and sound of a script gets a blank placeholder named after its field.
	static T Blank<T>(T script) where T : Component {
		// GetFields returns only public fields. Fields already set are kept, and Texture covers
		// its subclasses such as Texture2D.
		foreach (var field in typeof(T).GetFields())
			if (field.GetValue(script) == null && (typeof(Texture).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(AnimationClip) || field.FieldType == typeof(AudioClip))) {
				UnityEngine.Object placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
				placeholder.name = field.Name;
				field.SetValue(script, placeholder);
			}
		return script;
	}
}
