namespace WrtSoundEffect
{
	/// <summary>
	/// The UI and race sound effects; each is the clip of the same name under Resources "SoundEffect"
	/// (SoundEffectLoader). A name ending in _LOOP plays until it is stopped.
	/// </summary>
	public enum EffectName
	{
		BASIC,
		TAB,
		LOCK,
		PAY,
		ITEM_BUY,
		ITEM_CANCEL,
		BOX_OBJECT,
		ADD_PARTS,
		DEL_PARTS,
		PARTS_SELL,
		CAR_BUY_LAYACC,
		CAR_BUY_LAYSPR,
		STAR_DUST,
		GET_CREW_CARD,
		GET_CREW_LIGHT,
		CREW_STAT,
		EXP_START,
		EXP_LOOP,
		EXP_END,
		TUNE_LEVELUP,
		TUNE_FINISH,
		SPLIT_FINISH,
		GAS_CHARGE_START,
		GAS_CHARGE_LOOP,
		GAS_CHARGE_END,
		BATTERY_USE,
		RACE_START,
		NITRO_START,
		NITRO_EMPTY,
		RANK_PANEL,
		RECORD_UP,
		SUCCESS_WIN,
		FAIL_LOSE,
		GET_COIN_LOOP,
		DIA_LOOP,
		CHAMPAGNE,
		BADGE_STRIKE,
		BADGE_BROKEN,
	}
}
