/*
 * Runs a horizontally scrolling shop of stages that the player buys with chef hats. Stage i,
 * counting from zero, is game id 13+i and character 12+i of the saved availability string. Start
 * lays the stages out and shows each one's owned or free state, and Update snaps the scroll to the
 * nearest stage once a drag has ended and slowed. buyPressed needs two taps on the same stage: the
 * first arms it and starts showNotification, whose fade disarms it when it ends, and the second
 * spends the hats and saves. Stages with a price of zero or less are bought on the first tap.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class StageScript : MonoBehaviour
{
	public GameObject[] stageOwned;
	public GameObject[] stageChefHat;
	public GameObject[] stageFree;

	public GameObject[] stageButton;

	public RectTransform parent;

	public RectTransform[] stageItems;

	public RectTransform[] stageNotificationRect;

	public Text chefHatText;
	public Text[] stageTitle;
	public Text[] stageDesc;
	public Text[] stageConfirm;
	public Text[] stagePriceText;
	public Text[] stageOwnedText;
	public Text[] stageNotificationText;
	public Text[] stageFreeText;

	public ScrollRect scrollRect;
	public EventSystem eventSystem;

	public MainMenuScript mainMenuScript;

	/// <summary>
	/// Editable copy of the saved availability string, indexed by game id minus one, where '1'
	/// marks a stage as owned; the whole string is written back after each purchase.
	/// </summary>
	private StringBuilder gameAvailability;

	private float screenEdge;
	private float visibleEdge;

	private float distanceToCenter;
	private float distanceBetweenItems;

	/// <summary>
	/// Game id waiting for a second tap, or 0 when nothing is armed.
	/// </summary>
	private int toBeConfirmed;
	private float confirmationTimer;
	private int dragState; // 0 = not dragging, 1 = dragging, 2 = drag end

	private float lerpTime;
	/// <summary>
	/// Zero-based index of the stage whose notification and confirm label are showing;
	/// showNotification reads it on every frame.
	/// </summary>
	private int buttonTBC;
	private bool snap;

	private Vector2 lerpFrom;
	private Vector2 lerpTo;

	/// <summary>
	/// Kept so a new tap can stop the running fade before starting another; set to null when the
	/// fade ends on its own.
	/// </summary>
	private IEnumerator showNotificationRoutine;

	// Android/iOS only
	private float dragThresholdCM = 0.75f; // Needs to be calibrated for your game. I use .75 cm. Use .2 cm for old Kindle Fire!
	private float inchToCm = 2.54f;

	void Start()
	{
		gameAvailability = new StringBuilder(DataHandler.playerData.GameAvailability);

		visibleEdge = 95;
		// The canvas is treated as 1280 units tall, so its width is 1280/height*width, and
		// screenEdge is the margin that centres a 626-wide item. For a 720x1280 screen:
		// (720-626)/2 = 47.
		screenEdge = ((1280f / Screen.height * Screen.width) - 626f) / 2f;
		// This reduces to canvasWidth - screenEdge - visibleEdge; with the 720 example: 720-47-95
		// = 578 units between item starts.
		distanceBetweenItems = 626f + (1280f / Screen.height * Screen.width) - 626f - screenEdge - visibleEdge;

		refreshText();

		// Set anchoredPostions for each stage
		float tScale = LocalizationClass.GetTextScaleFloat ();
		for(int i = 0; i < stageItems.Length; i++)
		{
			stagePriceText [i].text = "" + GameData.getPrice (13 + i);
			stagePriceText [i].fontSize = (int)(stagePriceText [i].fontSize * tScale);

			stageNotificationText [i].fontSize = (int)(stageNotificationText [i].fontSize * tScale);

			// For stage 0 this reads character 12, the slot for game 13.
			if(gameAvailability[13+i - 1] == '1')
			{
				stageOwned[i].SetActive(true);
				stageButton[i].SetActive(false);
			}
			// Free
			if (GameData.getPrice (13 + i) <= 0) 
			{
				// Free stages hide the hat price and show the accept label in its place.
				stageFree [i].SetActive (true);
				stageFreeText [i].text = LocalizationClass.GetTextValue ("Stages.Title.FreeGift");
				stageFreeText [i].fontSize = (int)(stageFreeText [i].fontSize * tScale);
				stageChefHat [i].gameObject.SetActive (false);
				stagePriceText [i].enabled = false;

				stageConfirm [i].text = LocalizationClass.GetTextValue ("Stages.Button.Accept");
				stageConfirm [i].fontSize = (int)(stageConfirm [i].fontSize * tScale);
				stageConfirm [i].enabled = true;
			}

			Vector2 tVector = stageItems[i].GetComponent<RectTransform>().anchoredPosition;
			// With the 720 example, stage 0 sits at x=47, stage 1 at 625 and stage 2 at 1203.
			tVector.x = screenEdge + (distanceBetweenItems * i);
			stageItems[i].GetComponent<RectTransform>().anchoredPosition = tVector;

			// Set size for panel containing stages. Only done in the last stage.
			if(i == stageItems.Length - 1)
			{
				Vector2 sizeVector = parent.sizeDelta;
				// The content width runs to the last item's right edge plus one margin, so the
				// last item can scroll into the centre.
				sizeVector.x = stageItems[i].anchoredPosition.x + stageItems[i].sizeDelta.x + screenEdge;
				parent.sizeDelta = sizeVector;
			}
		}
		chefHatText.text = "" + DataHandler.playerData.Chefhat;

		confirmationTimer = 0f;
		toBeConfirmed = 0;
		dragState = 0;
		snap = false;

		// Converts centimetres to pixels through dpi/2.54: at 320 dpi, 0.75*320/2.54 is about
		// 94.5, which truncates to 94 pixels.
		eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
	}

	void Update()
	{
		// testing with a threshold to make it more accurate
		if(scrollRect.velocity.x < 200 && scrollRect.velocity.x > -200 && dragState == 2)
		{
			// This runs only after endDrag has set state 2 and the horizontal speed is inside
			// ±200, and clearing the state makes it run once per drag.
			dragState = 0;
			distanceToCenter = float.MaxValue;
			int t1 = 0, t2 = 0;
			// t2 ends as the child index whose world x is nearest to -3.13.
			foreach (Transform t in parent.transform)
			{
				if(Mathf.Abs(t.transform.position.x + 3.13f) < distanceToCenter) // 3.13 is the distance between camera center and item center
				{
					distanceToCenter = Mathf.Abs(t.transform.position.x + 3.13f);
					t2 = t1;
				}
				t1++;
			}

			snap = true;
			lerpFrom = parent.anchoredPosition;
			// Shifting the content left by index*spacing brings that child into the centre; for
			// child 2 with 578 spacing the target x is -1156.
			lerpTo = new Vector2(t2 * distanceBetweenItems * -1f, parent.anchoredPosition.y);
			lerpTime = 0;
		}

		if(snap)
		{
			// Speed is cleared on every frame so scroll inertia cannot fight the lerp.
			scrollRect.velocity = Vector2.zero;
			// At 2 per second the snap takes about half a second, and the clamp makes it end
			// exactly on lerpTo.
			lerpTime += 2f * Time.deltaTime;
			if(lerpTime >= 1)
			{
				lerpTime = 1;
				snap = false;
			}

			parent.anchoredPosition = Vector2.Lerp(lerpFrom, lerpTo, lerpTime);
		}
	}

	public void buyPressed(int id)
	{
		// A free stage counts as already armed, so the branch below buys it on this tap.
		if (GameData.getPrice (id) <= 0) 
		{
			toBeConfirmed = id;
			buttonTBC = id - 13;
		}
		if (id == toBeConfirmed) 
		{
			AnalyticsManager.instance.reportEvent ("Button Pressed", new Dictionary<string, object> {{"Which Button?", "Stage " + id + " Buy Button"}});

			mainMenuScript.buttonPressed (1);

			// Get chefhat
			stageButton [buttonTBC].GetComponent<RectTransform> ().localScale = Vector3.zero;
			stageOwned [id - 13].SetActive (true);
			// A zero price leaves the balance unchanged; paid stages had their balance checked on
			// the tap that armed them.
			DataHandler.playerData.Chefhat -= GameData.getPrice (id);
			// The character is id-1, matching the indexing in Start.
			gameAvailability [id - 1] = '1';
			DataHandler.playerData.GameAvailability = gameAvailability.ToString ();
			DataHandler.save ();
			AchievementsChecker.checkAchievementsProgressive ();
			chefHatText.text = "" + DataHandler.playerData.Chefhat;
		} 
		else 
		{
			// This is either a first tap or a tap on a different stage, so any earlier arming is
			// cleared.
			confirmationTimer = 0f;
			toBeConfirmed = 0;
			mainMenuScript.buttonPressed (0);

			if (DataHandler.playerData.Chefhat >= GameData.getPrice (id)) 
			{
				if(buttonTBC > 0)
				{
					// Puts the previously shown stage back to its price display before arming the
					// new one.
					stageConfirm[buttonTBC].enabled = false;
					stageChefHat[buttonTBC].SetActive(true);
					stagePriceText[buttonTBC].enabled = true;
					stageNotificationText[buttonTBC].enabled = false;

					toBeConfirmed = 0;
					confirmationTimer = 0f;
				}
				
				stageNotificationText [id - 13].enabled = true;
				stageNotificationText [id - 13].text = LocalizationClass.GetTextValue ("Stages.Notification.Confirm");

				buttonTBC = id - 13;

				stageConfirm [buttonTBC].enabled = true;
				stageChefHat [buttonTBC].SetActive (false);

				stagePriceText [buttonTBC].enabled = false;

				confirmationTimer = 3f;

				toBeConfirmed = id;

				// The old fade is stopped first so that only one coroutine drives buttonTBC.
				if(showNotificationRoutine != null) { StopCoroutine(showNotificationRoutine); }
				showNotificationRoutine = showNotification();
				StartCoroutine(showNotificationRoutine);
			} 
			else 
			{
				// Without enough hats the message is shown but nothing is armed.
				stageNotificationText [id - 13].enabled = true;
				stageNotificationText [id - 13].text = LocalizationClass.GetTextValue ("Stages.Notification.ChefHat");

				buttonTBC = id - 13;

				if(showNotificationRoutine != null) { StopCoroutine(showNotificationRoutine); }
				showNotificationRoutine = showNotification();
				StartCoroutine(showNotificationRoutine);
			}
		}
	}

	public void startDrag()
	{
		dragState = 1;
	}

	public void endDrag()
	{
		dragState = 2;
	}

	public void refreshText(float scaleValue = 0)
	{
		int tTitleFontSize = 50;
		int tDescFontSize = 38;
		int tConfirmFontSize = 55;
		int tOwnedFontSize = 55;

		// A value of zero or less, which is the default, falls back to the localization scale.
		// Fixed base sizes keep repeated calls from compounding the scale.
		float scale = scaleValue <= 0 ? LocalizationClass.GetTextScaleFloat () : scaleValue;

		for(int i = 0; i < stageItems.Length; i++)
		{
			stageFreeText [i].text = LocalizationClass.GetTextValue ("Stages.Title.FreeGift");

			stageTitle [i].text = "-" + LocalizationClass.GetTextValue ("Game" + (13 + i) + ".Title") + "-";
			stageTitle[i].fontSize = (int)(tTitleFontSize * scale);

			stageDesc [i].text = LocalizationClass.GetTextValue ("Game" + (13 + i) + ".Description");
			stageDesc[i].fontSize = (int)(tDescFontSize * scale);

			stageConfirm [i].text = LocalizationClass.GetTextValue ("Stages.Button.Confirm");
			stageConfirm[i].fontSize = (int)(tConfirmFontSize * scale);

			stageOwnedText [i].text = LocalizationClass.GetTextValue ("Stages.Button.Owned");
			stageOwnedText[i].fontSize = (int)(tOwnedFontSize * scale);

			// Change confirm button if free
			if (GameData.getPrice (13 + i) <= 0) 
			{
				// Free stages replace the confirm label set above.
				stageConfirm [i].text = LocalizationClass.GetTextValue ("Stages.Button.Accept");
			}
		}
	}

	IEnumerator showNotification()
	{
		Vector2 startPos = new Vector2(0, -415f);
		Vector2 targetPos = new Vector2(0, -370f);
		Color startColor = new Color(1, 0, 0, 1);
		Color targetColor = new Color(1, 0, 0, 0);

		float lerpValue = 0.0f;
		float lerpSpeed = 0.8f;

		while(lerpValue < 1.0f)
		{
			lerpValue += lerpSpeed * Time.deltaTime;
			// The label rises 45 units while fading from opaque red to clear; at 0.8 per second
			// this takes about 1.25 seconds, and Lerp clamps any overshoot.
			stageNotificationRect[buttonTBC].anchoredPosition = Vector2.Lerp(startPos, targetPos, lerpValue);
			stageNotificationText[buttonTBC].color = Color.Lerp(startColor, targetColor, lerpValue);

			yield return 0;
		}

		stageConfirm[buttonTBC].enabled = false;
		stageChefHat[buttonTBC].SetActive(true);
		stagePriceText[buttonTBC].enabled = true;
		stageNotificationText[buttonTBC].enabled = false;

		// Disarming here is what times out an unanswered confirmation.
		toBeConfirmed = 0;
		confirmationTimer = 0f;

		showNotificationRoutine = null;
	}
}
