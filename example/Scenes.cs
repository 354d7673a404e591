// The host's scene builder: each scene's scripts on their objects, with the public fields filled the way the
// scene file would fill them. Engine fields get blank stand-in objects (missing art is a blank placeholder).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>Scene 0 is loading, 1 the menu and 1 + N game N, built by its method gameN.</summary>
	public static bool build(int index)
	{
		if (index == 0) { loading(); return true; }
		if (index == 1) { menu(); return true; }
		MethodInfo game = typeof(Scenes).GetMethod("game" + (index - 1), BindingFlags.Static | BindingFlags.NonPublic);
		if (game == null) return false;
		game.Invoke(null, null);
		return true;
	}

	static GameObject make(string name, float x = 0, float y = 0, Transform parent = null)
	{
		GameObject o = new GameObject(name, true);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static void mainCamera()
	{
		GameObject o = make("Main Camera");
		o.transform.position = new Vector3(0, 0, -10);
		o.tag = "MainCamera";
		o.AddComponent<Camera>();
	}

	/// <summary>Fills every script of the scene, as fill does.</summary>
	static void finish(params object[] lengths)
	{
		foreach (MonoBehaviour b in Host.allObjects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList()) fill(b, lengths);
		// The tutorial's texts are on its panel, closed (zero width) and drawn by its camera.
		TutorialScript tutorial = Host.allObjects.Select(o => o.GetComponent<TutorialScript>()).FirstOrDefault(t => t != null);
		if (tutorial == null) return;
		tutorial.tutorialTransform.localScale = new Vector3(0, 1, 1);
		drawnBy(tutorial.camera, GameObject.Find("Tutorial" + GameManager.currentGameId).GetComponents<MonoBehaviour>()[0]);
	}

	/// <summary>Puts the texts, images and objects of the given fields (all of the script's when none are named) on the canvas that camera draws.</summary>
	static void drawnBy(Camera camera, MonoBehaviour script, params string[] fields)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => fields.Length == 0 || fields.Contains(f.Name)))
		{
			object value = f.GetValue(script);
			foreach (object item in value is Array ? (Array)value : new[] { value })
			{
				Transform t = item is GameObject ? ((GameObject)item).transform : item is Text || item is Image ? ((Component)item).transform : null;
				if (t != null && t.parent == null) t.parent = camera.transform;
			}
		}
	}

	/// <summary>Fills the script's empty script fields with the scene's own instance of that script and its empty engine fields with blank objects; arrays get the lengths given as name, length pairs.</summary>
	static T fill<T>(T script, params object[] lengths) where T : MonoBehaviour
	{
		Dictionary<string, int> length = new Dictionary<string, int>();
		for (int i = 0; i + 1 < lengths.Length; i += 2) length[(string)lengths[i]] = (int)lengths[i + 1];
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type t = f.FieldType;
			if (f.GetValue(script) != null) continue;
			if (typeof(MonoBehaviour).IsAssignableFrom(t) && !engineType(t))
			{
				f.SetValue(script, Host.allObjects.Select(o => o.GetComponent(t)).FirstOrDefault(c => c != null));
				continue;
			}
			if (!engineType(t.IsArray ? t.GetElementType() : t)) continue;
			if (!t.IsArray)
			{
				f.SetValue(script, blank(t, f.Name));
				continue;
			}
			Array a = Array.CreateInstance(t.GetElementType(), length.ContainsKey(f.Name) ? length[f.Name] : 0);
			for (int i = 0; i < a.Length; i++) a.SetValue(blank(t.GetElementType(), f.Name + i), i);
			f.SetValue(script, a);
		}
		return script;
	}

	static bool engineType(Type t)
	{
		return t.Assembly == typeof(GameObject).Assembly && typeof(UnityEngine.Object).IsAssignableFrom(t)
			&& !typeof(Collider2D).IsAssignableFrom(t) && t != typeof(Rigidbody2D);
	}

	static object blank(Type t, string name)
	{
		if (t == typeof(Sprite)) return new Sprite(name);
		if (t == typeof(AudioClip)) return new AudioClip(name);
		if (t == typeof(Material)) return new Material();
		if (t == typeof(PhysicsMaterial2D)) return new PhysicsMaterial2D();
		GameObject o = make(name);
		if (t == typeof(GameObject)) return o;
		if (typeof(Transform).IsAssignableFrom(t)) return o.transform;
		Component c = o.AddComponent(t);
		if (c is Camera) ((Camera)c).enabled = false;
		if (c is SpriteRenderer)
		{
			((SpriteRenderer)c).sprite = new Sprite(name);
			((SpriteRenderer)c).enabled = false;
		}
		return c;
	}

	static void loading()
	{
		mainCamera();
		fill(make("Loading").AddComponent<LoadingScript>());
		make("AdsManager").AddComponent<AdsManager>();
		make("AnalyticsManager").AddComponent<AnalyticsManager>();
		GameObject music = make("AudioManager");
		music.AddComponent<AudioSource>().clip = new AudioClip("game music");
		music.AddComponent<AudioManager>();
		make("CloudDataHandler").AddComponent<CloudDataHandler>();
		make("IAPManager").AddComponent<IAPManager>();
	}

	static void menu()
	{
		mainCamera();
		MainMenuScript menu = make("MainMenu").AddComponent<MainMenuScript>();
		StageScript stage = make("Stages").AddComponent<StageScript>();
		UpgradeScript upgrade = make("Upgrades").AddComponent<UpgradeScript>();
		PopupScript popup = make("UpgradePopup").AddComponent<PopupScript>();
		make("Logo").AddComponent<LogoScript>().mainMenuScript = menu;

		menu.mainMenuScript = menu;
		menu.stageScript = stage;
		menu.upgradeScript = upgrade;
		menu.popupScript = popup;
		fill(menu, "soundEffectClip", 4, "languageFlag", 12, "shopPriceText", 4, "upgradePriceText", 16);
		menu.mainCamera.enabled = true;
		// The language and shop boxes are closed (zero size) until opened. Each screen's texts are on the canvas its camera draws.
		menu.languageBoxRect.localScale = menu.shopBoxRect.localScale = Vector3.zero;
		drawnBy(menu.shopBoxCamera, menu, "shopText", "shopPriceText");
		drawnBy(menu.upgradeCamera, menu, "upgradePriceText");
		drawnBy(menu.upgradePopUpCamera, menu, "upgradeTitleText", "upgradeDescText", "upgradeGameTitleText");
		drawnBy(menu.rateCamera, menu, "rateTitleText", "rateDescText", "rateYesText", "rateNoText", "rateLaterText");
		drawnBy(menu.restorePurchaseCamera, menu, "restoreLoadingText");
		drawnBy(menu.mainCamera, menu);
		foreach (Text label in menu.shopPriceText.Concat(menu.upgradePriceText)) label.text = "Buy";

		// The stage items are the children of the scrolling list, in stage order.
		stage.mainMenuScript = menu;
		stage.parent = (RectTransform)make("StageList").transform;
		stage.stageItems = Enumerable.Range(13, 4).Select(id => (RectTransform)make("Stage" + id, 0, 0, stage.parent).transform).ToArray();
		foreach (RectTransform item in stage.stageItems) item.sizeDelta = new Vector2(626, 900);
		fill(stage, "stageOwned", 4, "stageChefHat", 4, "stageFree", 4, "stageButton", 4, "stageNotificationRect", 4, "stageTitle", 4,
			"stageDesc", 4, "stageConfirm", 4, "stagePriceText", 4, "stageOwnedText", 4, "stageNotificationText", 4, "stageFreeText", 4);
		for (int i = 0; i < 4; i++)
		{
			stage.stageOwned[i].SetActive(false);
			stage.stageFree[i].SetActive(false);
			stage.stageConfirm[i].enabled = false;
			stage.stageNotificationText[i].enabled = false;
		}

		fill(upgrade, "buyBtn", 16, "ownedLabel", 16, "levelStar", 48, "gameTitle", 16, "ownedText", 16);
		popup.upgradePopUpCamera = menu.upgradePopUpCamera;
		fill(popup, "upgradeIcons", 48, "starObj", 3);
		foreach (GameObject star in popup.starObj) star.SetActive(false);
		drawnBy(menu.stageCamera, stage);
		for (int i = 0; i < 4; i++)
		{
			stage.stageOwnedText[i].transform.parent = stage.stageOwned[i].transform;
			stage.stageFreeText[i].transform.parent = stage.stageFree[i].transform;
		}
		drawnBy(menu.upgradeCamera, upgrade);
		for (int i = 0; i < 16; i++)
		{
			upgrade.ownedText[i].transform.parent = upgrade.ownedLabel[i].transform;
			menu.upgradePriceText[i].transform.parent = upgrade.buyBtn[i].transform;
		}
		drawnBy(menu.upgradePopUpCamera, popup);
	}
}
