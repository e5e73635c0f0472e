/// <summary>
/// 伤害公式系数
/// </summary>
public class HeroDamageDefines
{
	/// <summary>
	/// 伤害等级系数
	/// </summary>
	public static int[] damageLevelAdjust = new int[]{1, 1, 1, 1, 1, 1};
	
    /// <summary>
    /// Same six-entry shape as damageLevelAdjust, with valid indices 0 to 5.
    /// </summary>
    public static int[] fzdamageLevelAdjust = new int[] { 1, 1, 1, 1, 1, 1 };
    public static int[] LjdamageLevelAdjust = new int[] { 1, 1, 1, 1, 1, 1 };

	/// <summary>
	/// 伤害力量系数
	/// </summary>
	public static int[] damagePowerAdjust = new int[]{5, 5, 5, 5, 5, 5};
    /// <summary>
    /// These factors are integers, so any product with them stays a whole number.
    /// </summary>
    public static int[] fzdamagePowerAdjust = new int[] { 5, 5, 5, 5, 5, 5 };
    public static int[] LjdamagePowerAdjust = new int[] { 5, 5, 5, 5, 5, 5 };
}
