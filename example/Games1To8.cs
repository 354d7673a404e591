// The host's scene builder, games 1 to 8 (game N is scene 1 + N). World units: the camera shows x -3.6..3.6 and
// y -6.4..6.4, 100 screen pixels a unit.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Makes an object through make at local x, y under parent and adds a SpriteRenderer sized
	/// width by height world units, with a new Sprite of the object's name. The defaults give a 1
	/// by 1 sprite.
	/// </summary>
	static GameObject sprite(string name, float x, float y, float width = 1, float height = 1, Transform parent = null)
	{
		GameObject o = make(name, x, y, parent);
		SpriteRenderer r = o.AddComponent<SpriteRenderer>();
		r.sprite = new Sprite(name);
		r.size = new Vector2(width, height);
		return o;
	}

	/// <summary>
	/// Adds a collider of type T. Only a BoxCollider2D takes width and height; any other collider
	/// type keeps its own size. The cast goes through Collider2D because C# has no direct
	/// conversion from the type parameter to the derived BoxCollider2D.
	/// </summary>
	static T box<T>(GameObject o, float width, float height, bool trigger = false) where T : Collider2D
	{
		T c = o.AddComponent<T>();
		c.isTrigger = trigger;
		if (c is BoxCollider2D) ((BoxCollider2D)(Collider2D)c).size = new Vector2(width, height);
		return c;
	}

	static BoxCollider2D box(GameObject o, float width, float height, bool trigger = false) { return box<BoxCollider2D>(o, width, height, trigger); }

	/// <summary>
	/// Gravity sets gravityScale, so 0 keeps the body from falling.
	/// </summary>
	static Rigidbody2D body(GameObject o, float mass = 1, float gravity = 1, bool kinematic = false)
	{
		Rigidbody2D b = o.AddComponent<Rigidbody2D>();
		b.mass = mass;
		b.gravityScale = gravity;
		b.isKinematic = kinematic;
		return b;
	}

	/// <summary>The parts of every game scene: camera, top bar, result, backgrounds, confetti and the tutorial.</summary>
	static void common(int id)
	{
		mainCamera();
		// The pause text is on the pause panel, shown and hidden with it.
		TopBarScript bar = fill(make("TopBar").AddComponent<TopBarScript>());
		bar.pauseText.transform.parent = bar.pausePanel.transform;
		make("Background").AddComponent<BackgroundScript>();
		make("Conveti").AddComponent<ConvetiScript>();
		make("Result").AddComponent<ResultScript>();
		// fill gives the tutorial its blank engine objects now, so its animator exists to be
		// disabled here. Fields that are still null, such as scripts built later in the game
		// method, are filled by finish at the end.
		fill(make("Tutorial").AddComponent<TutorialScript>()).animator.enabled = false;
		// The tutorial type is looked up by name from the id, so id 3 gives TutorialScript3.
		// finish later finds the object named Tutorial plus GameManager.currentGameId and puts its
		// first script's texts on the tutorial camera.
		make("Tutorial" + id).AddComponent(System.Type.GetType("TutorialScript" + id + ", Assembly-CSharp"));
	}

	static void game1()
	{
		common(1);
		GameScript1 game = make("GameScript").AddComponent<GameScript1>();
		// The choker is built from the sprite named Bottle. Its Animator and the criticalSound
		// AudioSource are each one component shared by GameScript1 and ChokerScript, so both
		// scripts drive one animation and one sound.
		GameObject choker = sprite("Bottle", 0, 0, 1.5f, 4);
		game.chokerSprite = choker.GetComponent<SpriteRenderer>();
		game.chokerAnimator = choker.AddComponent<Animator>();
		ChokerScript chokerScript = choker.AddComponent<ChokerScript>();
		chokerScript.anim = game.chokerAnimator;
		game.criticalSound = chokerScript.criticalSound = make("criticalSound").AddComponent<AudioSource>();
		game.barFront = make("barFront", 2.5f, 0).transform;
		// finish fills every script in the scene. An array field named chokerVersions that is
		// still null gets 3 blank entries named chokerVersions0 to chokerVersions2; other unset
		// engine arrays get length 0.
		finish("chokerVersions", 3);
	}

	static void game2()
	{
		common(2);
		GlobalScript2 game = make("GlobalScript").AddComponent<GlobalScript2>();
		// With no parent these are world positions. The glass spans y -3 to 1, the red lines cross
		// it at y 0 and -1, and the water level starts at its bottom edge, y -3.
		game.glassBgSprite = sprite("Glass", 0, -1, 2.5f, 4).GetComponent<SpriteRenderer>();
		game.red1Sprite = sprite("Red line top", 0, 0, 2.5f, 0.1f).GetComponent<SpriteRenderer>();
		game.red2Sprite = sprite("Red line bottom", 0, -1, 2.5f, 0.1f).GetComponent<SpriteRenderer>();
		game.waterSprite = sprite("Water level", 0, -3, 2.5f, 0.1f).GetComponent<SpriteRenderer>();
		game.splashSprite = sprite("Splash", 0, -2).GetComponent<SpriteRenderer>();
		// These are the renderers' own transforms, so moving one through either field moves the
		// drawn sprite.
		game.glassBgTransform = game.glassBgSprite.transform;
		game.red1Transform = game.red1Sprite.transform;
		game.red2Transform = game.red2Sprite.transform;
		game.waterTransform = game.waterSprite.transform;
		game.splashTransform = game.splashSprite.transform;
		game.splashSprite.enabled = false;
		finish("glassFgSprite", 2, "faucetUpgrades", 3);
	}

	static void game3()
	{
		common(3);
		GlobalScript3 game = make("GlobalScript").AddComponent<GlobalScript3>();
		string[] spice = { "chilli", "pepper", "garlic" };
		// Balloon positions by index: one centred near the top, two at the sides slightly lower.
		Vector2[] balloon = { new Vector2(0, 3.5f), new Vector2(-2.4f, 3.4f), new Vector2(2.4f, 3.4f) };
		game.spiceButtonSprite = new SpriteRenderer[3];
		game.spiceSprite = new SpriteRenderer[3];
		game.baloonSprite = new SpriteRenderer[3];
		// Index i ties one spice across the arrays. Button i sits at x = 2i - 2 (so -2, 0, 2) on
		// the row at y -5 with a solid collider, alongside wanted picture i and balloon i.
		for (int i = 0; i < 3; i++)
		{
			GameObject button = sprite("Button " + spice[i], 2 * i - 2, -5, 1.5f, 1.5f);
			box(button, 1.5f, 1.5f);
			game.spiceButtonSprite[i] = button.GetComponent<SpriteRenderer>();
			// All three wanted pictures share one point and start hidden with the balloons, so
			// they overlap and show only once enabled.
			game.spiceSprite[i] = sprite("Wanted " + spice[i], 0, 3.5f).GetComponent<SpriteRenderer>();
			game.baloonSprite[i] = sprite("Balloon", balloon[i].x, balloon[i].y, 1.4f, 1.4f).GetComponent<SpriteRenderer>();
			game.spiceSprite[i].enabled = game.baloonSprite[i].enabled = false;
		}
		// Built from the renderers in order, so spiceTransform[i] is button i's transform and
		// spiceTargetTransform[i] is wanted picture i's.
		game.spiceTransform = game.spiceButtonSprite.Select(r => r.transform).ToArray();
		game.spiceTargetTransform = game.spiceSprite.Select(r => r.transform).ToArray();
		// The dish starts hidden at x -8, beyond the visible -3.6 to 3.6, and is the only entry of
		// foodScript.
		GameObject dish = sprite("Dish", -8, -0.3f, 3, 1.5f);
		FoodScript3 food = dish.AddComponent<FoodScript3>();
		food.sprite = dish.GetComponent<SpriteRenderer>();
		food.sprite.enabled = false;
		game.foodScript = new FoodScript3[] { food };
		finish("chilliUpgrades", 4, "garlicUpgrades", 4, "pepperUpgrades", 4);
	}

	static void game4()
	{
		common(4);
		GlobalScript4 game = make("GlobalScript").AddComponent<GlobalScript4>();
		// Foods 0 and 2 belong in the pan.
		string[] names = { "Fresh tomato", "Rotten fish", "Fresh egg", "Old shoe", "Rotten apple" };
		game.food = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// Each food starts inactive above the top edge (y 8 against the visible 6.4), with a
			// solid collider and a falling body of gravity scale 1.
			GameObject food = game.food[i] = sprite(names[i], 0, 8, 1.2f, 1.2f);
			food.tag = i == 0 || i == 2 ? "CorrectFood" : "WrongFood";
			IngredientsScript4 ingredient = food.AddComponent<IngredientsScript4>();
			ingredient.collider = box(food, 1.2f, 1.2f);
			ingredient.rigid = body(food);
			food.SetActive(false);
		}
		game.foodTransform = game.food.Select(f => f.transform).ToArray();
		game.foodRigid = game.food.Select(f => f.GetComponent<Rigidbody2D>()).ToArray();
		game.panBackSprite = sprite("Pan", 0, -4, 3, 1).GetComponent<SpriteRenderer>();
		// Two thin trigger strips cross the pan: PanFront2 at y -3.6 near its top edge and
		// PanFront1 at y -4.3. The pan sprite itself, spanning y -4.5 to -3.5, has no collider.
		GameObject enter = sprite("PanFront2", 0, -3.6f, 3, 0.4f);
		box(enter, 3, 0.4f, true);
		game.panFront2Sprite = enter.GetComponent<SpriteRenderer>();
		GameObject exit = sprite("PanFront1", 0, -4.3f, 3, 0.4f);
		box(exit, 3, 0.4f, true);
		game.panFront1Sprite = exit.GetComponent<SpriteRenderer>();
		GameObject slowMo = make("SlowMoZone", 0, -1);
		slowMo.AddComponent<SlowMoScript4>();
		// The 4 by 4 slow-motion trigger around y -1 starts with its collider disabled, so it
		// catches nothing until the game enables it.
		game.slowMoZoneCollider = box(slowMo, 4, 4, true);
		game.slowMoZoneCollider.enabled = false;
		game.splash = make("Splash", 0, -3.6f);
		game.splash.SetActive(false);
		finish("panFront", 4, "panBack", 4);
	}

	static void game5()
	{
		common(5);
		GlobalScript5 game = make("GlobalScript").AddComponent<GlobalScript5>();
		// Children below are placed relative to the blender at y -4. The front overlays it, the
		// inside detector lands at world y -4.5, the suction zone at -1.5 and the suction stop at
		// -3.5.
		GameObject blender = sprite("Blender", 0, -4, 2.6f, 3);
		game.blenderTransform = blender.transform;
		game.blenderBackSpriteRenderer = blender.GetComponent<SpriteRenderer>();
		game.edgeCollider = blender.AddComponent<EdgeCollider2D>();
		GameObject front = sprite("Blender front", 0, 0, 2.6f, 3, blender.transform);
		game.blenderFrontSpriteRenderer = front.GetComponent<SpriteRenderer>();
		game.blenderFrontAnimator = front.AddComponent<Animator>();
		GameObject detector = make("Blender inside", 0, -0.5f, blender.transform);
		game.boxCollider = box(detector, 1, 0.21f, true);
		detector.AddComponent<BlendDetectorScript5>();
		game.suckZone = make("Suction", 0, 2.5f, blender.transform);
		box(game.suckZone, 3, 3, true);
		// A negative force magnitude on a PointEffector2D pulls bodies inside the trigger toward
		// its centre. The zone and its stop both start inactive.
		game.suckZone.AddComponent<PointEffector2D>().forceMagnitude = -20;
		game.suckZone.SetActive(false);
		game.suckSafeZone = make("Suction stop", 0, 0.5f, blender.transform);
		box(game.suckSafeZone, 2, 1, true);
		game.suckSafeZone.AddComponent<SuckScriipt5>().suckZone = game.suckZone.GetComponent<PointEffector2D>();
		game.suckSafeZone.SetActive(false);

		GameObject fruit = sprite("Fruit", 0, 3);
		fruit.tag = "Fruit";
		FruitScript5 fruitScript = fruit.AddComponent<FruitScript5>();
		fruitScript.transform = fruit.transform;
		fruitScript.collider = box(fruit, 1, 1);
		// The fruit starts kinematic with mass 1.5 at y 3. The same body is shared by the fruit
		// script, the game script and the table.
		game.fruitRigid = fruitScript.rigid = body(fruit, 1.5f, 1, true);
		GameObject table = make("Table", 0, -5.9f);
		// The table is solid, the full visible width of 7.2 and 1 high, spanning y -6.4 to -5.4,
		// so it lies on the bottom edge.
		box(table, 7.2f, 1);
		table.AddComponent<TableScript5>().fruitRigid = game.fruitRigid;
		finish("blenderBackSprite", 4, "blenderFront1Sprite", 4, "blenderFront2Sprite", 4);
	}

	static void game6()
	{
		common(6);
		GlobalScript6 game = make("GlobalScript").AddComponent<GlobalScript6>();
		game.cheeseSprite = sprite("Cheese", 0, 1.5f, 2, 3).GetComponent<SpriteRenderer>();
		game.graterSprite = sprite("Grater", 0, 0, 2.5f, 4).GetComponent<SpriteRenderer>();
		game.crumbs = sprite("Grated cheese", 0, -5.44f, 2.5f, 1).transform;
		game.cheeseGrates = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			// The ten shreds have no sprite. Each is a solid 0.3 box with a falling body and
			// starts inactive at y -2.11, just under the grater's bottom edge at -2.
			GameObject shred = game.cheeseGrates[i] = make("Cheese shred", 0, -2.11f);
			box(shred, 0.3f, 0.3f);
			body(shred);
			shred.SetActive(false);
		}
		game.cheeseGratesTransform = game.cheeseGrates.Select(g => g.transform).ToArray();
		GameObject bowl = sprite("Bowl", 0, -4.2f, 3, 1);
		// The bowl is a trigger, so it reports shreds entering without stopping them.
		box(bowl, 3, 1, true);
		bowl.AddComponent<BowlScript6>();
		finish("grater", 4);
	}

	static void game7()
	{
		common(7);
		GlobalScript7 game = make("GlobalScript").AddComponent<GlobalScript7>();
		GameObject pan = sprite("Pan", 0, -0.3f, 6, 6);
		box(pan, 6, 6, true);
		pan.AddComponent<PanScript7>();
		game.dirt = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject dirt = game.dirt[i] = sprite("Dirt", 0, 0, 0.8f, 0.8f);
			box(dirt, 0.8f, 0.8f, true);
			dirt.AddComponent<DirtScript7>().spriteRenderer = dirt.GetComponent<SpriteRenderer>();
			// game.dirt keeps the object built here, not what Host.prefab returns.
			Host.prefab(dirt);
		}
		GameObject[] bubbles = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			bubbles[i] = make("Bubble");
			// Each of the ten pooled bubbles rises at 1.5 units a second on a kinematic body with
			// no gravity, and starts inactive.
			body(bubbles[i], 1, 0, true).velocity = new Vector2(0, 1.5f);
			bubbles[i].AddComponent<BubbleScript7>();
			bubbles[i].SetActive(false);
		}
		game.sponge = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject sponge = game.sponge[i] = sprite("Sponge", 0, -5, 1.2f, 1.2f);
			sponge.tag = "Sponge";
			body(sponge, 1, 0, true);
			SpongeScript7 scrub = sponge.AddComponent<SpongeScript7>();
			scrub.collider = box(sponge, 1.2f, 1.2f);
			// All four sponges share this one bubbles array rather than holding a pool each.
			scrub.bubbleObject = bubbles;
			sponge.SetActive(false);
		}
		game.clean = new GameObject[] { make("Shine") };
		game.clean[0].SetActive(false);
		// With no lengths, any engine array still null in the scene's scripts gets length 0.
		finish();
	}

	static void game8()
	{
		common(8);
		GameObject bottle = sprite("Bottle", 0, 0.91f, 1.5f, 3);
		// The bottle itself carries the game script; this scene has no GlobalScript object.
		BottleScript8 game = bottle.AddComponent<BottleScript8>();
		game.collider = box(bottle, 1.5f, 3);
		game.bottleTransform = bottle.transform;
		game.bottleSprite = bottle.GetComponent<SpriteRenderer>();
		game.target = make("Target paper", -2.5f, 4);
		game.done = make("Done paper", 2.5f, 4);
		game.done.SetActive(false);
		game.insufficient = sprite("Too few", 0, 3, 2, 1);
		game.sufficient = sprite("Just right", 0, 3, 2, 1);
		game.overflow = sprite("Too many", 0, 3, 2, 1);
		// The three verdicts overlap at (0, 3) and all start inactive.
		foreach (GameObject verdict in new[] { game.insufficient, game.sufficient, game.overflow }) verdict.SetActive(false);
		game.insufficientSprite = game.insufficient.GetComponent<SpriteRenderer>();
		game.sufficientSprite = game.sufficient.GetComponent<SpriteRenderer>();
		game.overflowSprite = game.overflow.GetComponent<SpriteRenderer>();
		game.hint = make("Hint", 0, 3);
		game.hint.AddComponent<Animator>().state = "Hint-Idle";
		game.hintTextScript = game.hint.AddComponent<HintTextScript8>();
		game.hint.SetActive(false);
		finish("bottleUpgrades", 4, "insufficients", 4, "sufficients", 4, "overflows", 4);
		// The papers' and the hint's texts are on them, shown and hidden with them.
		game.targetText.transform.parent = game.targetValue.transform.parent = game.target.transform;
		game.doneText.transform.parent = game.doneValue.transform.parent = game.done.transform;
		game.hintText.transform.parent = game.hint.transform;
	}
}
