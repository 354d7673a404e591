/// <summary>
/// States of the spice game, in the order a dish goes through them.
/// </summary>
public enum GameState
{
	FOOD_IN,
	FOOD_ANIM_IN,
	SPICE_SHOW,
	WAIT_FOR_INPUT,
	SHOWING_RESULT,
	SHOW_RESULT,
	FOOD_OUT,
	FOOD_ANIM_OUT
}
