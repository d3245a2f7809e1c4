using UnityEngine;

/// <summary>
/// The game's levels, built in code as the inspector would set them up. Art is blank: sprites, clips and
/// particle systems have a name and a size or length only. Units: the floor's top is at y -0.6, the camera
/// shows 17.8 by 10 units, the van runs at about 18 units a second.
/// </summary>
public static class Levels
{
	public static void Register()
	{
		Engine.levels["loading"] = Loading;
		Engine.levels["mainRun"] = MainRun;
		Engine.levels["gameOver"] = GameOver;
	}

	static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		// Set after the parent so x and y are offsets from the parent rather than world
		// coordinates; z is always 0 here.
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static BoxCollider2D Box(GameObject go, float w, float h, bool trigger = false, float cx = 0, float cy = 0)
	{
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.center = new Vector2(cx, cy);
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Sound(GameObject go, string clip = null, float length = 1)
	{
		var source = go.AddComponent<AudioSource>();
		if (clip != null) source.clip = new AudioClip(clip, length);
		return source;
	}

	static GUIText Text(GameObject go, string text)
	{
		var gui = go.AddComponent<GUIText>();
		gui.text = text;
		go.AddComponent<scaleFont>().ratio = 20;
		return gui;
	}

	static SpriteRenderer Picture(GameObject go, float w, float h)
	{
		var sprite = go.AddComponent<SpriteRenderer>();
		sprite.sprite = new Sprite(go.name, new Vector2(w, h));
		return sprite;
	}

	static GameObject Camera(float y)
	{
		GameObject cam = Make("Main Camera", 0, y, null, "MainCamera");
		// Make gives z 0; the camera sits 10 units back so the scene at z 0 lies ahead of its near
		// plane.
		cam.transform.localPosition = new Vector3(0, y, -10);
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Loading()
	{
		GameObject splash = Make("splash");
		Picture(splash, 17.8f, 10);
		splash.AddComponent<loadScript>().loadingText = Text(Make("loading text"), "Loading...");
		Make("clean").AddComponent<cleanScript>();
		Make("googleplay").AddComponent<googleplay>();
	}

	static void MainRun()
	{
		GameObject cam = Camera(2);
		cam.AddComponent<CameraTracksPlayer>();
		Sound(cam);

		GameObject floor = Make("eternalFloor", 0, -1.85f);
		// Centre -1.85 and height 2.5 put the top at -1.85 + 1.25 = -0.6, the floor line the other
		// heights are measured from.
		BoxCollider2D floorBox = Box(floor, 100000, 2.5f);

		// The van: a trigger box that takes items, two wheels, and the body that crashes.
		GameObject van = Make("van", -4, 0.55f, null, "Player");
		var body = van.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		body.drag = 1.1f;
		Sound(van);
		// The item trigger reaches down to 0.55 - 0.5 - 0.65 = -0.6, the floor top.
		Box(van, 2.2f, 1.3f, true, 0.1f, -0.5f);
		foreach (float x in new[] { -0.6f, 0.8f })
		{
			var wheel = van.AddComponent<CircleCollider2D>();
			wheel.radius = 0.3f;
			// Wheel bottoms are at 0.55 - 0.85 - 0.3 = -0.6, so the van rests on the floor.
			wheel.center = new Vector2(x, -0.85f);
		}
		GameObject moving = Make("moving", 0, 0, van.transform, "playerBody");
		moving.AddComponent<Animator>();
		Box(moving, 2, 1, false, 0.1f, -0.1f);
		Sound(moving);
		var animation = moving.AddComponent<animationScript>();

		var player = van.AddComponent<PlayerScript>();
		player.forwardSpeed = 20;
		player.jumpForce = new Vector2(0, 700);
		// A child of the camera, so the status icon moves with the view.
		GameObject status = Make("status", 0, 0, cam.transform);
		Picture(status, 1, 1);
		status.AddComponent<gfTOPRIGHT>();
		player.statusGui = status;
		player.itemSystem = Effect("itemSystem", 1, 0.5f);
		player.itemSystem.AddComponent<particleScript>();
		player.accelSystem = Effect("accelSystem", 1.5f, 1);
		player.accelSystem.AddComponent<followPlayerScript>();
		player.deathSystem = Effect("deathSystem", 2, 1);
		player.deathSystem.AddComponent<overpartichle>();
		player.itemSound = new AudioClip("item", 0.5f);
		player.accelSound = new AudioClip("accel", 0.5f);
		player.shroomSound = new AudioClip("shroom", 0.5f);
		player.colidSound = new AudioClip("colid", 0.3f);
		player.powerOff = new AudioClip("powerOff", 0.5f);
		animation.suspSound = new AudioClip("suspension", 0.4f);
		animation.suspOUTSound = new AudioClip("suspensionOut", 0.4f);
		animation.jumpSound = new AudioClip("jump", 0.3f);
		animation.flapSound = new AudioClip("flap", 0.3f);
		animation.hitsound = new AudioClip("hit", 0.3f);

		// Panels edge to edge from the screen's left edge; the looper moves each one eight widths ahead.
		for (int i = 0; i < 8; i++)
		{
			// Both rows start at -9.8, left of the screen edge at -8.9. Skies cover -9.8 to 38.2
			// (8 × 6) and roads cover -9.8 to 22.2 (8 × 4), with road tops at -0.6 like the floor.
			GameObject sky = Make("sky", -6.8f + 6 * i, 2);
			Box(sky, 6, 10, true);
			sky.AddComponent<backScript>();
			GameObject back = Make("Backgrounderer", 0, 0, sky.transform);
			back.AddComponent<Animator>();
			Picture(back, 6, 10);
			back.AddComponent<startBackScript>();
			Box(Make("Road", -7.8f + 4 * i, -1.85f), 4, 2.5f, true);
		}

		GameObject looper = Make("BGLooper", -10.14f, 0, cam.transform);
		// Set again because Make gives z 0. Under the camera at z -10, local z 10 is world z 0,
		// and x -10.14 is 1.24 left of the screen edge.
		looper.transform.localPosition = new Vector3(-10.14f, 0, 10);
		Box(looper, 0.5f, 20, true);
		// Sky and road boxes have no rigidbody, and trigger messages need one on at least one
		// side, so this body lets the looper meet them.
		looper.AddComponent<Rigidbody2D>().isKinematic = true;
		Sound(looper).loop = true;
		var bg = looper.AddComponent<BGLooper>();
		animation.GameOvered = looper;
		bg.thePlayer = van;
		bg.score = Make("score");
		Text(bg.score, "0M");
		bg.EnemyKombi = Enemy("EnemyKombi");
		bg.EnemyEye = Enemy("EnemyEye");
		// Item reads the particle systems from player.itemSystem and accelSystem, so this must
		// come after they are set.
		bg.item = Item(player);
		bg.audioOne = new AudioClip("track1", 60);
		bg.audioTwo = new AudioClip("track2", 60);
		bg.audioThree = new AudioClip("track3", 60);
		bg.gameOverSound = new AudioClip("gameOver", 1.5f);
		bg.eternalFloored = floorBox;
		bg.blackScreener = Make("blackScreen").AddComponent<Animator>();

		// The title: a tap on "+" rolls the credits, any other starts the run.
		GameObject title = Make("title", 0, 0, null, "titlegui");
		Sound(title, "start");
		var start = title.AddComponent<startScript>();
		start.playerReferendo = van;
		start.kombi = moving;
		GameObject plus = Make("+", 0, 0, title.transform);
		start.creditsCollid = Box(plus, 1.2f, 1.2f, true);
		Sound(plus, "credits");
		plus.AddComponent<creditsScript>();
		start.plus = Text(plus, "+");
		start.creditsRoll = Make("credits", 0, 0, title.transform).AddComponent<Animator>();
		GameObject pin = Make("pin", -5.15f, 0);
		Box(pin, 0.5f, 1.2f);
		pin.AddComponent<pinCollidScript>().initForce = 300;
		start.pinAnimate = pin.AddComponent<Animator>();
		start.s1 = Make("s1", 0, 0, null, "s1").AddComponent<Animator>();
		start.s2 = Make("s2", 0, 0, null, "s2").AddComponent<Animator>();
		start.s3 = Make("s3", 0, 0, null, "s3").AddComponent<Animator>();
		start.s4 = Make("s4", 0, 0, null, "s4").AddComponent<Animator>();
		start.s5 = Make("s5", 0, 0, null, "s5").AddComponent<Animator>();
	}

	/// <summary>A kinematic enemy standing on the floor: its roof (enemyRoad) on top of its body (enemyBody).</summary>
	static GameObject Enemy(string name)
	{
		GameObject enemy = Make(name, 0, 0.35f, null, "enemy");
		enemy.AddComponent<Rigidbody2D>().isKinematic = true;
		Sound(enemy, "motor");
		var script = enemy.AddComponent<enemyScript>();
		script.forwardSpeed = 2;
		script.motorSegundo = new AudioClip("motor2", 1);
		script.enemyRoad = Box(enemy, 1.88f, 0.5f, false, 0.1f, -0.08f);
		GameObject moving = Make("moving", 0, -2.45f, enemy.transform, "enemyBody");
		moving.AddComponent<Animator>();
		// The body box's world centre is 0.35 - 2.45 + 2 = -0.1, so with height 1 it spans -0.6 to
		// 0.4 and stands on the floor.
		script.enemyBody = Box(moving, 2.2f, 1, false, 0, 2);
		Sound(moving);
		moving.AddComponent<animationScript>();
		return Engine.Prefab(enemy);
	}

	static GameObject Item(PlayerScript player)
	{
		GameObject item = Make("item");
		item.AddComponent<Rigidbody2D>().gravityScale = 1.5f;
		Box(item, 1, 1, true);
		var popUp = item.AddComponent<popUpScript>();
		popUp.extraGravity = 1.5f;
		popUp.pItem = player.itemSystem.GetComponent<ParticleSystem>();
		popUp.pAccel = player.accelSystem.GetComponent<ParticleSystem>();
		Make("hexagon", 0, 0, item.transform).AddComponent<Animator>();
		return Engine.Prefab(item);
	}

	static GameObject Effect(string name, float duration, float scale)
	{
		GameObject effect = Make(name);
		effect.transform.localScale = new Vector3(scale, scale, 1);
		effect.AddComponent<ParticleSystem>().duration = duration;
		effect.AddComponent<Renderer>();
		effect.AddComponent<Animator>();
		effect.AddComponent<shroomEffect>();
		return Engine.Prefab(effect);
	}

	static void GameOver()
	{
		Camera(0);
		GameObject score = Make("score", 0, 2);
		Text(score, string.Empty);
		Sound(score, "restart");
		var script = score.AddComponent<scoreScript>();
		script.highText = Text(Make("best", 0, 1), string.Empty);
		GameObject plus = Make("plus");
		script.moreGames = Box(plus, 1.2f, 1.2f, true);
		plus.AddComponent<moreGamesScript>();
		Box(Make("Actual", 0, 1), 4, 1, true);
		// Covers the whole 17.8 by 10 view, so any tap lands inside it.
		Box(Make("restart"), 17.8f, 10, true);
		script.restartTransiction = Make("transition").AddComponent<Animator>();
	}
}
