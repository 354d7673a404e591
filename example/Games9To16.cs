// The host's scene builder, games 9 to 16 (game N is scene 1 + N).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>A prefab: a template with a sprite, a collider, an optional body and a script, kept out of the scene.</summary>
	static GameObject prefab<T>(string name, float width, float height, bool trigger, bool withBody) where T : MonoBehaviour
	{
		// The template is built at the origin. The optional body is kinematic with gravity scale
		// 0, and passing MonoBehaviour itself as T adds no script.
		GameObject o = sprite(name, 0, 0, width, height);
		box(o, width, height, trigger);
		if (withBody) body(o, 1, 0, true);
		if (typeof(T) != typeof(MonoBehaviour)) o.AddComponent<T>();
		return Host.prefab(o);
	}

	static GameObject[] foods(string[] names)
	{
		return names.Select(n =>
		{
			// One template per name, in the given order. Each has a solid collider and a kinematic
			// body. The script's renderer and collider fields are read from the object Host.prefab
			// returned.
			GameObject food = prefab<FoodScript9>(n, 1.2f, 1.2f, false, true);
			FoodScript9 script = food.GetComponent<FoodScript9>();
			script.renderer = food.GetComponent<SpriteRenderer>();
			script.collider = food.GetComponent<Collider2D>();
			return food;
		}).ToArray();
	}

	static void game9()
	{
		common(9);
		GlobalScript9 game = make("GlobalScript").AddComponent<GlobalScript9>();
		// Each category is an array of three templates, kept in the order of its names.
		game.vegetable = foods(new[] { "Carrot (vegetable)", "Broccoli (vegetable)", "Corn (vegetable)" });
		game.fruit = foods(new[] { "Apple (fruit)", "Banana (fruit)", "Grapes (fruit)" });
		game.meat = foods(new[] { "Steak (meat)", "Chicken (meat)", "Sausage (meat)" });
		// The slot is a 1 by 1 trigger tagged ColliderPoint. colliderPoint keeps the object passed
		// to Host.prefab, not its return value.
		game.colliderPoint = make("Slot");
		game.colliderPoint.tag = "ColliderPoint";
		box(game.colliderPoint, 1, 1, true);
		Host.prefab(game.colliderPoint);
		// The shelf spans y -6 to 2 and 7 of the visible 7.2 units of width.
		game.boxSprite = sprite("Shelf", 0, -2, 7, 8).GetComponent<SpriteRenderer>();
		finish("boxUpgrades", 4);
	}

	static void game10()
	{
		common(10);
		GlobalScript10 game = make("GlobalScript").AddComponent<GlobalScript10>();
		GameObject board = sprite("Board", 0, 0, 5, 11);
		// The board is a 5 by 11 trigger centred on the screen; the pan at y -4.5 below it is a
		// trigger as well.
		box(board, 5, 11, true);
		game.boardSprite = board.GetComponent<SpriteRenderer>();
		GameObject pan = sprite("Pan", 0, -4.5f, 2.5f, 1);
		box(pan, 2.5f, 1, true);
		game.spiceRenderer = new SpriteRenderer[3];
		for (int i = 0; i < 3; i++)
		{
			// Spices stand at y = 2 - 2i (2, 0, -2) as hidden triggers; spice[i] is renderer i's
			// transform.
			GameObject spice = sprite("Spice", 0, 2 - 2 * i, 0.8f, 0.8f);
			box(spice, 0.8f, 0.8f, true);
			game.spiceRenderer[i] = spice.GetComponent<SpriteRenderer>();
			game.spiceRenderer[i].enabled = false;
		}
		game.spice = game.spiceRenderer.Select(r => r.transform).ToArray();
		GameObject ball = sprite("Ball", 0, 4.5f, 0.6f, 0.6f);
		box(ball, 0.6f, 0.6f);
		PlayerScript10 player = ball.AddComponent<PlayerScript10>();
		// The ball's body is dynamic but has gravity scale 0, so it moves only by the forces or
		// velocity given to it.
		player.rigidBody = body(ball, 1, 0);
		player.ballSprite = ball.GetComponent<SpriteRenderer>();
		// The player, not the game script, holds the pan's renderer as its front sprite. The
		// shield is a child at the ball's own position and starts inactive.
		player.panFrontSprite = pan.GetComponent<SpriteRenderer>();
		player.shieldObj = make("Shield", 0, 0, ball.transform);
		player.shieldObj.SetActive(false);
		game.playerTransform = ball.transform;
		game.bulbs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The four oil bubbles have no sprite and start inactive.
			game.bulbs[i] = make("Oil bubble");
			game.bulbs[i].AddComponent<BulbScript10>();
			game.bulbs[i].SetActive(false);
		}
		finish("bgUpgrades", 4);
	}

	static void game11()
	{
		common(11);
		GlobalScript11 game = make("GlobalScript").AddComponent<GlobalScript11>();
		// As GlobalScript11 reads them: plates at 0 to 2 (the bottom), the bowl at 3, a cup at 4 and last the cup that goes on top.
		string[] names = { "Plate", "Small Plate", "Side Plate", "Bowl", "Cup", "Small Cup" };
		string[] tags = { "Plate", "Plate", "Plate", "Bowl", "Cup", "Cup" };
		// sizes[i] sets both the sprite and the collider of item i; for example, the Plate is 2 by
		// 0.3.
		Vector2[] sizes = { new Vector2(2, 0.3f), new Vector2(1.5f, 0.25f), new Vector2(1.8f, 0.25f), new Vector2(1.6f, 0.7f), new Vector2(1, 1), new Vector2(0.8f, 0.8f) };
		game.chinasPrefab = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject china = game.chinasPrefab[i] = sprite(names[i], 0, 0, sizes[i].x, sizes[i].y);
			china.tag = tags[i];
			box(china, sizes[i].x, sizes[i].y);
			// Mass 100, gravity scale 0 and drag 0.5: the pieces never fall and slow down on their
			// own once pushed.
			Rigidbody2D b = body(china, 100, 0);
			b.drag = 0.5f;
			Host.prefab(china);
		}
		// Two tall triggers, each 1.5 wide and the full visible height of 12.8. Centred at x -3.4
		// and 3.4, they reach from 2.65 to 4.15 units off centre, past the screen edges at 3.6.
		foreach (float x in new[] { -3.4f, 3.4f })
		{
			GameObject floor = make("Floor", x, 0);
			box(floor, 1.5f, 12.8f, true);
			// Distinct keeps first-seen order, so each floor checks Plate, Bowl and Cup.
			floor.AddComponent<ChinaCheck11>().checkString = tags.Distinct().ToArray();
		}
		game.cling = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			game.cling[i] = make("Shine");
			game.cling[i].AddComponent<Animation>();
			// Each shine hands its own Animation to its ClingScript11 and starts inactive.
			game.cling[i].AddComponent<ClingScript11>().animation = game.cling[i].GetComponent<Animation>();
			game.cling[i].SetActive(false);
		}
		finish("chinaUpgrades", 6);
	}

	static void game12()
	{
		common(12);
		GlobalScript12 game = make("GlobalScript").AddComponent<GlobalScript12>();
		GameObject strainer = sprite("Strainer", 0, 1, 3, 1.5f);
		game.strainerTransform = strainer.transform;
		game.strainerSprite = strainer.GetComponent<SpriteRenderer>();
		// The powder is the strainer's child at local y 0.2 (world 1.2), so it moves with the
		// strainer.
		game.powderStrainerTransform = sprite("Powder in strainer", 0, 0.2f, 2, 0.5f, strainer.transform).transform;
		GameObject pile = sprite("Powder pile", 0, -3, 2.5f, 1);
		game.powderMainTransform = pile.transform;
		game.powderMainSprite = pile.GetComponent<SpriteRenderer>();
		// The drops sit at y -0.75, left at x -2 and right at x 2.2, between the strainer and the
		// pile, and start inactive.
		game.powderDropLeft = sprite("Powder drop", -2, -0.75f, 0.4f, 0.4f);
		game.powderDropRight = sprite("Powder drop", 2.2f, -0.75f, 0.4f, 0.4f);
		foreach (GameObject drop in new[] { game.powderDropLeft, game.powderDropRight })
		{
			drop.AddComponent<powderScript12>();
			drop.SetActive(false);
		}
		game.powderDropLeftTransform = game.powderDropLeft.transform;
		game.powderDropRightTransform = game.powderDropRight.transform;
		finish("upgrades", 4);
	}

	static void game13()
	{
		common(13);
		GlobalScript13 game = make("GlobalScript").AddComponent<GlobalScript13>();
		game.buttonShowTime = 0.5f;
		game.compareAnimTime = 1;
		string[] names = { "Bottom bun", "Top bun", "Patty", "Cheese", "Lettuce", "Tomato", "Onion", "Pickles" };
		float[] heights = { 0.6f, 0.6f, 0.5f, 0.2f, 0.3f, 0.25f, 0.2f, 0.2f };
		game.materials = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// Each part's sprite is 2 wide and exactly as tall as its material height; for
			// example, the patty is 0.5.
			GameObject part = game.materials[i] = sprite(names[i], 0, 0, 2, heights[i]);
			BurgerMaterial material = part.AddComponent<BurgerMaterial>();
			material.height = heights[i];
			material.scaleFactor = 1;
			Host.prefab(part);
		}
		// The buttons in GlobalScript13's order, each showing the part its name stands for.
		string[] rects = { "Rect00", "Rect01", "Rect02", "Rect03", "Rect10", "Rect11", "Rect12", "Rect13" };
		// shows[i] picks the part button i displays: button 0 (Rect00) shows part 5, Tomato, and
		// button 7 (Rect13) shows part 0, Bottom bun.
		int[] shows = { 5, 7, 4, 1, 2, 3, 6, 0 };
		game.rectObjSprite = new SpriteRenderer[8];
		game.rectObjCollider = new Collider2D[8];
		game.rectObjSound = new AudioSource[8];
		game.materialButtons = new GameObject[8];
		game.materialButtonSprite = new SpriteRenderer[8];
		for (int i = 0; i < 8; i++)
		{
			// Two rows of four. x = -2.4 + 1.6 * (i % 4) gives -2.4, -0.8, 0.8, 2.4; the first
			// four sit at y -3.5 and the rest at y -5.
			GameObject rect = sprite(rects[i], -2.4f + 1.6f * (i % 4), i < 4 ? -3.5f : -5, 1.4f, 1.4f);
			game.rectObjSprite[i] = rect.GetComponent<SpriteRenderer>();
			game.rectObjCollider[i] = box(rect, 1.4f, 1.4f);
			game.rectObjSound[i] = rect.AddComponent<AudioSource>();
			game.materialButtons[i] = sprite(names[shows[i]], 0, 0, 1.2f, 0.6f, rect.transform);
			// The part picture starts at scale zero, invisible until scaled up.
			game.materialButtons[i].transform.localScale = Vector3.zero;
			game.materialButtonSprite[i] = game.materialButtons[i].GetComponent<SpriteRenderer>();
		}
		game.arrowObj = sprite("Arrow", -1.2f, 0, 0.4f, 0.4f);
		game.rectFrame = make("Frame");
		game.rectFrame.SetActive(false);
		// The reality scroll sits near the top at y 5.95 and the expectation scroll below it at
		// 2.13. The arrow belongs to the reality scroll only and starts inactive.
		GameObject reality = make("Reality scroll", 0, 5.95f);
		GameObject expectation = make("Expectation scroll", 0, 2.13f);
		game.arrowObj.transform.parent = reality.transform;
		game.arrowObj.SetActive(false);
		game.realityScrollTransform = reality.transform;
		game.expectationScrollTransform = expectation.transform;
		game.realityScrollScript = reality.AddComponent<ScrollScript>();
		game.realityScrollScript.arrowObject = game.arrowObj;
		game.expectationScrollScript = expectation.AddComponent<ScrollScript>();
		game.realityScrollScript.transitionTime = game.expectationScrollScript.transitionTime = 0.5f;
		// Each label sits at local y 1, above its own scroll.
		game.realityTextScript = label("Reality label", 0, 1, reality.transform);
		game.expectationTextScript = label("Expectation label", 0, 1, expectation.transform);
		finish("rectUpgrades", 4);
	}

	/// <summary>A world-space label: TextMesh, its renderer and TextScript.</summary>
	static TextScript label(string name, float x, float y, Transform parent = null)
	{
		GameObject o = make(name, x, y, parent);
		// A TextMesh is drawn through a MeshRenderer on the same object, so both are added.
		o.AddComponent<TextMesh>().fontSize = 40;
		o.AddComponent<MeshRenderer>();
		return o.AddComponent<TextScript>();
	}

	static void game14()
	{
		common(14);
		GlobalScript14 game = make("GlobalScript").AddComponent<GlobalScript14>();
		GameObject dispenser = sprite("Dispenser", 0, 1, 3.5f, 5);
		game.dispenserSprite = dispenser.GetComponent<SpriteRenderer>();
		GameObject drink = sprite("Drink", 0, -2.84f, 1.2f, 1.8f);
		game.beverageTransform = drink.transform;
		game.beverageSprite = drink.GetComponent<SpriteRenderer>();
		game.beverageSprite.enabled = false;
		game.collider = box(drink, 1.2f, 1.8f);
		// The hot and cold sides are children at local y 4.8 (world 5.8), left and right of
		// centre. The timer label lands at world y 2.97.
		game.hotBtnTransform = sprite("Hot side", -0.91f, 4.8f, 1.5f, 0.8f, dispenser.transform).transform;
		game.coldBtnTransform = sprite("Cold side", 0.85f, 4.8f, 1.5f, 0.8f, dispenser.transform).transform;
		game.timeTextScript = label("Drink timer", 0, 1.97f, dispenser.transform);
		game.timeTextTransform = game.timeTextScript.transform;
		// Indices 0 to 2 are the hot drinks and 3 to 5 the cold ones, the same in halfBeverage and
		// fullBeverage.
		string[] drinks = { "Hot coffee", "Hot tea", "Hot cocoa", "Iced tea", "Cold cola", "Cold lemonade" };
		game.halfBeverage = drinks.Select(d => new Sprite(d + " (half)")).ToArray();
		game.fullBeverage = drinks.Select(d => new Sprite(d + " (full)")).ToArray();
		finish("dispenser", 4);
		// This is set after finish, which fills the tutorial's still-null fields. Tutorial14 is
		// the object common(14) made.
		GameObject.Find("Tutorial14").GetComponent<TutorialScript14>().timer.text = "1.200";
	}

	static void game15()
	{
		common(15);
		GameObject wheel = sprite("Wheel", 0, -2, 3, 3);
		WheelScript15 game = wheel.AddComponent<WheelScript15>();
		game.wheelSprite = wheel.GetComponent<SpriteRenderer>();
		GameObject handle = sprite("Handle", 0, 1.2f, 0.8f, 0.8f, wheel.transform);
		game.handleSprite = handle.GetComponent<SpriteRenderer>();
		// The handle is the wheel's child at local y 1.2 (world -0.8), so it moves with the wheel.
		// Its script holds the handle's own solid collider.
		handle.AddComponent<HandleScript15>().collider = box(handle, 0.8f, 0.8f);
		// The shaver sits in a holder: level 3 shifts it a little inside it.
		game.shaverSprite = sprite("Shaver", 0, 0, 2, 1, make("Shaver holder", 0, 3.5f).transform).GetComponent<SpriteRenderer>();
		game.shaverTransform = game.shaverSprite.transform;
		game.stickSprite = sprite("Stick", 0, 4.5f, 0.3f, 1.5f).GetComponent<SpriteRenderer>();
		game.stickTransform = game.stickSprite.transform;
		// The ice block and its shine overlap exactly.
		game.iceCubeSprite = sprite("Ice block", 0, 2.5f, 1.8f, 1.5f).GetComponent<SpriteRenderer>();
		game.iceCubeShinySprite = sprite("Ice shine", 0, 2.5f, 1.8f, 1.5f).GetComponent<SpriteRenderer>();
		game.shavedIceTransform = sprite("Shaved ice", 0, 0.8f, 2, 1).transform;
		// The shaved ice starts with a y scale of 0, flat, and shows only as that scale is raised.
		game.shavedIceTransform.localScale = new Vector3(1, 0, 1);
		finish("shaver", 4, "wheel", 4, "handle", 4, "stick", 4);
	}

	static void game16()
	{
		common(16);
		// The game script goes on the camera common made and tagged MainCamera, found through
		// Camera.main.
		GlobalScript16 game = Camera.main.gameObject.AddComponent<GlobalScript16>();
		game.flavorChoice = 3;
		GameObject cone = sprite("Cone", 0, -4, 1.2f, 1.5f);
		game.coneTransform = cone.transform;
		game.coneSprite = cone.GetComponent<SpriteRenderer>();
		// The collider covers only the top of the cone. It is 0.5 high and offset 0.5 up, so it
		// spans y -3.75 to -3.25, while the sprite spans -4.75 to -3.25.
		game.coneCollider = box(cone, 1.2f, 0.5f);
		game.coneCollider.offset = new Vector2(0, 0.5f);
		// A solid strip 8 units wide at y -6.2 straddles the bottom edge and is wider than the
		// screen.
		box(make("droparea", 0, -6.2f), 8, 0.5f);
		string[] flavors = { "Gelato vanilla", "Gelato strawberry", "Gelato chocolate" };
		game.gelatoPrefabs = flavors.Select(name =>
		{
			GameObject gelato = sprite(name, 0, 0, 1, 0.9f);
			GelatoScript scoop = gelato.AddComponent<GelatoScript>();
			scoop.spriteRenderer = gelato.GetComponent<SpriteRenderer>();
			// Each scoop falls only if given velocity; its body is dynamic with gravity scale 0.
			scoop.rigidBody = body(gelato, 1, 0);
			scoop.audio = gelato.AddComponent<AudioSource>();
			scoop.gelatoDrop = new Sprite(name + " falling");
			scoop.gelatoCone = new Sprite(name + " in cone");
			// Three child colliders split each scoop. A bottom strip at local y -0.35 spans -0.425
			// to -0.275, a wider middle sits at 0, and a top strip at +0.35 mirrors the bottom.
			// Only the middle script holds the scoop's script and body.
			box(make("gelatobottomcollider", 0, -0.35f, gelato.transform), 0.6f, 0.15f).gameObject.AddComponent<GelatoBottomScript>();
			GameObject middle = make("gelatomiddlecollider", 0, 0, gelato.transform);
			box(middle, 0.9f, 0.3f);
			GelatoMiddleScript side = middle.AddComponent<GelatoMiddleScript>();
			side.gelatoScript = scoop;
			side.rigid = scoop.rigidBody;
			box(make("gelatotopcollider", 0, 0.35f, gelato.transform), 0.6f, 0.15f).gameObject.AddComponent<GelatoTopScript>();
			return Host.prefab(gelato);
		}).ToArray();
		// coneUpgrades gets 3 blank entries; any other unset engine arrays get length 0.
		finish("coneUpgrades", 3);
	}
}
