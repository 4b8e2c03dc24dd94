/// <summary>
/// Plain holder of stat totals; Boss1Control reads DamageBoss as a percent, so 20 multiplies boss
/// damage by 1.2.
/// </summary>
public class ReturnValueGearChar {
	public float Damage;
	public float PerDamage;
	public float PerCrit;
	public float DamageCrit;
	public float DamageCritD;
	public float Healing;
	public float DamageSkill;
	public float DamageAfterSkill;
	public float DamageCombo;
	public float CoolDown;
	public float DamageBoss;
	public float Gold;
	public float Heal;
	public float PerHealth;
	public float Amor;
	public float PerAmor;
	public int TimeBonus;
	public float Exp;
}
