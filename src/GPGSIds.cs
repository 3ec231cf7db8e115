/// <summary>
/// The game services ids of the achievements and the leaderboard.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Each constant holds its id as a plain string, and all thirteen achievements share one
	/// prefix. Being const, the values are compiled into every caller, so changing one needs those
	/// callers rebuilt.
	/// </summary>
	public const string achievement_almost_not_dead = "ACHIEVEMENT_ID_ALMOST_NOT_DEAD";
	public const string achievement_bicentennial_man = "ACHIEVEMENT_ID_BICENTENNIAL_MAN";
	public const string achievement_centurion = "ACHIEVEMENT_ID_CENTURION";
	public const string achievement_five_finger_discount = "ACHIEVEMENT_ID_FIVE_FINGER_DISCOUNT";
	public const string achievement_oh_the_irony = "ACHIEVEMENT_ID_OH_THE_IRONY";
	public const string achievement_ouch = "ACHIEVEMENT_ID_OUCH";
	public const string achievement_pat_yourself_on_the_back = "ACHIEVEMENT_ID_PAT_YOURSELF_ON_THE_BACK";
	public const string achievement_spendthrift = "ACHIEVEMENT_ID_SPENDTHRIFT";
	public const string achievement_time_for_a_break = "ACHIEVEMENT_ID_TIME_FOR_A_BREAK";
	public const string achievement_top_10_leaderboard = "ACHIEVEMENT_ID_TOP_10_LEADERBOARD";
	public const string achievement_worth_10_sat = "ACHIEVEMENT_ID_WORTH_10_SAT";
	public const string achievement_worth_1_sat = "ACHIEVEMENT_ID_WORTH_1_SAT";
	public const string achievement_worth_a_penny = "ACHIEVEMENT_ID_WORTH_A_PENNY";
	/// <summary>
	/// The one leaderboard id here; DummyClient keys its in-memory boards by whatever id string it
	/// is passed.
	/// </summary>
	public const string leaderboard_global_ranking = "YOUR_LEADERBOARD_ID";
}
