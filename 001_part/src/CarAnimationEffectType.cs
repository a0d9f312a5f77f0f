/// <summary>
/// What CarAnimationManager plays (GarageDataManager.carAnimationEffectType; 0 = nothing).
/// </summary>
public enum CarAnimationEffectType
{
	NONE = 0,
	/// <summary>
	/// The card claimed from an exchange message (GarageDataManager.targetEffectCarNo).
	/// </summary>
	MESSAGE = 1,
}
