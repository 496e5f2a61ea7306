/*
 * Holds shared, read-only StepData instances for the mountain, intimacy, horse-taming and Ramadan
 * features. Each instance is built once, when the class is first used, and every caller gets the
 * same object. Ids follow one pattern: the feature sits in the digits after 44, a screen or step
 * sits in the next digit, and a trailing 0 or 1 pairs an opening step with its closing step.
 */
using FENTEDOR;

public class HotFixEvenConst {
    /// <summary>
    /// Each _CLOSE entry is exactly one above its partner, for example 441010 and 441011, so new
    /// pairs should keep that plus-one spacing.
    /// </summary>
    public static readonly StepData MOUNTAIN_MAIN = new StepData(441010, 10);
    public static readonly StepData MOUNTAIN_MAIN_CLOSE = new StepData(441011, 10);
    public static readonly StepData MOUNTAIN_GAME = new StepData(441020, 10);
    public static readonly StepData MOUNTAIN_GAME_CLOSE = new StepData(441021, 10);

    public static readonly StepData INTIMACY_MAIN = new StepData(442010, 10);
    public static readonly StepData INTIMACY_MAIN_CLOSE = new StepData(442011, 10);
    public static readonly StepData INTIMACY_GAME = new StepData(442020, 10);
    public static readonly StepData INTIMACY_GAME_CLOSE = new StepData(442021, 10);
    public static readonly StepData INTIMACY_BUY = new StepData(442030, 10);
    public static readonly StepData INTIMACY_BUY_CLOSE = new StepData(442031, 10);

    public static readonly StepData TAME_HORSE_MAIN = new StepData(443010, 10);
    public static readonly StepData TAME_HORSE_MAIN_CLOSE = new StepData(443011, 10);
    public static readonly StepData TAME_HORSE_GAME = new StepData(443020, 10);
    public static readonly StepData TAME_HORSE_GAME_CLOSE = new StepData(443021, 10);

    public static readonly StepData RAMADAN_MAIN = new StepData(444010, 10);
    public static readonly StepData RAMADAN_MAIN_CLOSE = new StepData(444011, 10);
    public static readonly StepData RAMADAN_FRUITS_PLAY = new StepData(444020, 10);
    public static readonly StepData RAMADAN_FRUITS_PLAY_CLOSE = new StepData(444021, 10);
    public static readonly StepData RAMADAN_FOOD = new StepData(444030, 10);
    public static readonly StepData RAMADAN_FOOD_CLOSE = new StepData(444031, 10);
    public static readonly StepData RAMADAN_FOOD_SELL = new StepData(444040, 10);
    public static readonly StepData RAMADAN_FOOD_SELL_CLOSE = new StepData(444041, 10);
	/// <summary>
	/// This entry does not follow the pattern of the others: its id ends in 500 rather than a 0/1
	/// pair, it has no closing partner, and its second argument is 1 instead of 10.
	/// </summary>
	public static readonly StepData RAMADAN_LOW_FRAME_RATE = new StepData(444500, 1);
}
