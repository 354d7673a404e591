/*
 * Rolls a percentage chance that grows after each miss and drops back to the minimum after a hit,
 * which shortens long losing streaks.
 */
using UnityEngine;

public class ChanceGenerator
{
	private float minChance;
	private float maxChance;
	private float addChance;
	private float currChance;
	
	// Constructor tanpa parameter addChance
	public ChanceGenerator() {
	}
	
	public ChanceGenerator(float min, float max) {
		// The two-argument form also uses min as the step, so (10, 50) adds 10 per miss.
		currChance = addChance = minChance = min;
		maxChance = max;
	}
	
	// Constructor dengan parameter addChance
	public ChanceGenerator(float min, float max, float add) {
		currChance = minChance = min;
		addChance = add;
		maxChance = max;
	}
	
	public float MinChance {
		get {return minChance;}
		set {minChance = value;}
	}
	
	public float MaxChance {
		get {return maxChance;}
		set {maxChance = value;}
	}

	public float AddChance {
		get {return addChance;}
		set {addChance = value;}
	}
	
	public bool checkChance() {
		// Pick a random number between 0 - 100
		float randomNumber = Random.Range(0f, 100f);
		
		if (randomNumber <= currChance) {
			currChance = minChance;
			return true;
		} else {
			// Growth stops only once currChance reaches maxChance, so the last step can pass it.
			// With min 10, max 50 and step 15, misses give 25, 40, then 55.
			if (currChance < maxChance) {
				currChance += addChance;
			}
			return false;
		}
	}
}
